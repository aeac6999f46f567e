/*
 * Represents an edge that holds references to two Noeud objects, plus a pen width and a colour. It
 * draws itself as a solid or dashed line between the two node centres. It hit-tests a click by
 * walking the segment pixel by pixel with Bresenham integer stepping, and it writes itself to XML.
 * Because only the node references are stored, each paint uses the nodes' current centres.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;

namespace Editeur_de_Graphes
{
	public class Arete
	{
		private Noeud _n1, _n2;
		private	int _epaisseur;
		private Color _couleur;

		// Constructeur
		public Arete(Noeud n1, Noeud n2, int epaisseur, Color couleur) 
		{
			// Marking both ends as connected tells Graphe.SupprimerNoeud that it must scan the
			// edge list when one of these nodes is deleted.
			_n1 = n1;_n1.SetConnection(true);
			_n2 = n2;_n2.SetConnection(true);
			_epaisseur = epaisseur;
			_couleur = couleur;
		}

		// Affiche l'arête
		public void Afficher(PaintEventArgs e) 
		{
			Point center1 = _n1.GetCentre();
			Point center2 = _n2.GetCentre();

			Pen lePen = new Pen(_couleur);
			lePen.Width = _epaisseur;
			e.Graphics.DrawLine(lePen, center1, center2);
			lePen.Dispose();
		}

		public Noeud GetNoeud1()
		{ return _n1; }
		public Noeud GetNoeud2()
		{ return _n2; }

		public void Recolore(Color couleur)
		{ _couleur = couleur; }
		public Color GetCouleur()
		{ return _couleur; }

		public void pointilles(PaintEventArgs e) 
		{
			Point center1 = _n1.GetCentre();
			Point center2 = _n2.GetCentre();

			Pen lePen = new Pen(_couleur);
			// Same as Afficher, but dashed: dashes and gaps are each twice the pen width, since
			// GDI+ scales the pattern by width.
			lePen.DashPattern = new float[]{2,2};
			lePen.Width = _epaisseur;
			e.Graphics.DrawLine(lePen, center1, center2);
			lePen.Dispose();
		}

		// Méthode de Brensenham permettant de savoir si la souris a cliquée sur l'arête
		public bool TestBrensenham(int eX, int eY)
		{
			int dx, dy, d, x1, y1, n1x, n1y, n2x, n2y, e1, e2, dxy2,dxy2_2x1;
			n1x = _n1.GetCentre().X;
			n1y = _n1.GetCentre().Y;
			n2x = _n2.GetCentre().X;
			n2y = _n2.GetCentre().Y;
								
			// e1 and e2 hold the step direction on each axis, and dx and dy become absolute
			// lengths. When both are zero, the first loop exits at once, so a zero-length edge
			// never matches.
			dx = n2x - n1x;
			dy = n2y - n1y;

			if (dx > 0)
				e1 = 1;
			else
			{
				e1 = - 1;
				dx *= -1;
			}															
			if (dy > 0)
				e2 = 1;
			else
			{
				e2 = - 1;
				dy *= -1;
			}
		
			// Steps along the longer axis. Example from (0,0) to (10,4): d starts at -2, then goes
			// to 6, then to -6 with y=1. The pixels visited are (0,0),(1,0),(2,1)…
			if (dx >= dy)
			{
				d = 2*dy - dx;
				dxy2 = 2*dy;
				dxy2_2x1 = 2*(dy-dx);
			
				y1 = n1y;
				x1 = n1x;

				while(x1 != n2x)
				{
					// A hit needs the exact column and a y within half the width plus 2 pixels.
					// Clicks inside either end node are rejected, so the node is picked instead.
					if(x1==eX && (y1<eY+_epaisseur/2+2 && y1>eY-_epaisseur/2-2 && _n1.Contient(eX,eY)==false && _n2.Contient(eX,eY)==false))
						return true;
					if(d <=0)
						d=d+dxy2;
					else 
					{
						d=d+dxy2_2x1;
						y1 = y1 + e2;
					}

					x1 = x1 + e1;
				}				
			}
			else if ( dx < dy)
			{
				d = 2 * dx - dy;
				dxy2 = 2*dx;
				dxy2_2x1 = 2*(dx - dy);
			
				x1 = n1x;
				y1 = n1y;

				while( y1 != n2y )
				{
					if(x1 > eX - _epaisseur/2-2 && x1 < eX + _epaisseur/2+2 && y1==eY && (_n1.Contient(eX,eY)==false && _n2.Contient(eX,eY)==false))
						return true;
					if ( d <= 0)
						d = d + dxy2;
					else 
					{
						d = d + dxy2_2x1;
						x1 = x1 + e1;
					}

					y1 = y1 + e2;
				}
			}
			return false;
		}


		// Renvoi l'Arete sous forme XML
		public XmlNode ToXml(XmlDocument doc)
		{
			XmlNode root = doc.CreateElement("Arete");

			// Les noeuds de l'arete
			XmlNode noeud1 = doc.CreateElement("N1");
			// Endpoints are saved as centre coordinates "X Y", and Graphe.FromXml finds the nodes
			// again by matching centres.
			noeud1.AppendChild(doc.CreateTextNode(_n1.GetCentre().X.ToString()+" "+_n1.GetCentre().Y.ToString()));
			root.AppendChild(noeud1);
			XmlNode noeud2 = doc.CreateElement("N2");
			noeud2.AppendChild(doc.CreateTextNode(_n2.GetCentre().X.ToString()+" "+_n2.GetCentre().Y.ToString()));
			root.AppendChild(noeud2);

			// L'epaisseur de l'arete
			XmlNode epaisseur = doc.CreateElement("Epaisseur");
			epaisseur.AppendChild(doc.CreateTextNode(_epaisseur.ToString()));
			root.AppendChild(epaisseur);

			// La couleur de l'arete
			XmlNode couleur = doc.CreateElement("Couleur");
			// Only R, G and B are written, so alpha is not saved.
			couleur.AppendChild(doc.CreateTextNode(_couleur.R.ToString()+" "+_couleur.G.ToString()+" "+_couleur.B.ToString()));
			root.AppendChild(couleur);

			return root;
		}
	}
}
