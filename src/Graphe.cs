using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Editeur_de_Graphes
{
	public class Graphe
	{
		// Champs 
		private ArrayList _noeuds;
		private ArrayList _aretes;
		// Permet le traçage d'une arete entre deux noeuds
		public Noeud _tempNoeud;
		/// <summary>
		/// Afficher reads this edge whenever _tracage is true, so it must be set before
		/// setTracage(true).
		/// </summary>
		public Arete _tempArete;

		public	bool _tracage;

		// Constructeurs
		public	Graphe()
		{
			_noeuds = new ArrayList();
			_aretes = new ArrayList();
			_tracage = false;
		}
		public	Graphe(ArrayList noeuds, ArrayList aretes)
		{
			_noeuds = noeuds;
			_aretes = aretes;
			_tracage = false;
		}

		// Méthode pour sortie ou non du mode d'ajout d'une arete
		public	void setTracage(bool temp)
		{ _tracage = temp; }

		// Ajouté un noeud au graphe
		public	void AjoutNoeud(int centreX, int centreY, Size taille, Color couleur, bool connec)
		{
			_noeuds.Add(new Noeud(centreX,centreY,taille,couleur,connec));
		}

		// Supprimer le noeud n (ainsi que les aretes en ayant un bout dessus)
		public	void SupprimerNoeud(Noeud n)
		{
			int i = 0;
			if(n.GetConnection() == true)
			{
				// The index only moves on when nothing is removed, because RemoveAt shifts the
				// next edge into slot i.
				while(i!=_aretes.Count)
				{

					Arete laRete = (Arete)_aretes[i];
					if((n == laRete.GetNoeud1() || n == laRete.GetNoeud2()))
					{ 
						_aretes.RemoveAt(i);
					}
					else
					{ i+=1; }
				}
			}
			_noeuds.Remove(n);
		}

		// Ajout d'une arete au graphe
		public	void AjoutArete(Noeud n1, Noeud n2, int epaisseur, Color couleur)
		{
			_aretes.Add(new Arete(n1,n2,epaisseur,couleur));
		}

		// Suppression d'une arete du graphe 
		public	void SupprimerArete(Arete a)
		{
			_aretes.Remove(a);
		}

		// Suppression de tout les noeuds et aretes du graphe
		public	void DeleteAll()
		{
			_aretes.Clear();
			_noeuds.Clear();
		}

		// Renvoi le noeud à l'endroit où l'on a cliquée
		public	Noeud Contient(int posX, int posY)
		{
			// The first node in list order that contains the point is returned; null when none
			// does.
			foreach(Noeud n in _noeuds)
			{
				if(n.Contient(posX,posY))
					return n;
			}
			return null;
		}

		// Renvoi le noeud qui n'est pas exclus à l'endroit où l'on a cliquée 
		public Noeud NContient(int posX, int posY, Noeud exclus)
		{
			foreach(Noeud n in _noeuds)
			{
				if(n.Contient(posX,posY) && n!=exclus)
					return n;
			}
			return null;
		}

		// Renvoi l'arete à l'endroit où l'on a cliquée 
		public	Arete AContient(int posX, int posY)
		{
			foreach(Arete a in _aretes)
			{
				if(a.TestBrensenham(posX,posY))
					return a;
			}
			return null;
		}

		// Affiche tout les aretes et noeuds d'un graphe
		public	void Afficher(PaintEventArgs e)
		{
			// Edges are painted before nodes so node shapes cover the edge ends.
			foreach(Arete a in _aretes)
			{ a.Afficher(e); }
			foreach(Noeud n in _noeuds)
			{ n.Afficher(e); }
			if (_tracage)
			{ _tempArete.pointilles(e); _tracage = false; }
		}

		// Methode pour le changement de couleur d'un noeud 
		public	void RecoloreNoeud(Noeud n,Color c)
		{
			// Removing then adding moves the node to the end of the list, so it is painted after
			// the others.
			_noeuds.Remove(n);
			n.Recolore(c);
			_noeuds.Add(n);
		}

		// Enregistrement d'un graphe 
        public 	void Enregistrer(string name)
        {
            XmlDocument doc = new XmlDocument();
            //Ajout du descripteur xml
            doc.AppendChild(doc.CreateProcessingInstruction("xml","version='1.0'"));
            //Ajout du contenu
            doc.AppendChild(this.ToXml(doc));
            //Sauvegarde du fichier
            doc.Save(name);
        }

        // Charge un graphe depuis un fichier en  xml
        public	void FromXml(XmlDocument doc)
        {
        	// Declaration de variables utilitaires permettant de remplir les informations de noeud et d'arete
        	int centreX=0, centreY=0, epaisseur = 0;
			// These values carry over between elements: a node or edge missing a child element
			// reuses the previous one's value.
			Size taille = new Size(0,0);
			Color couleur = Color.Black;
			bool connec = false;
			// When no centre matches, the end keeps the previous edge's node or this blank
			// placeholder.
			Noeud n1 = new Noeud(), n2 = new Noeud(); // Noeuds temporaires permettant de connaitre les extrémités de l'arete

			// Lecture de chaque node
        	XmlNode root = doc.LastChild;
			foreach (XmlNode node in root.ChildNodes)
			{
				switch(node.Name)
				{
					// Récuperation des informations sur les noeuds
					case "Noeuds":
					foreach (XmlNode noeud in node.ChildNodes)
					{	
						foreach(XmlNode info in noeud.ChildNodes)
						{
							switch(info.Name)
							{
								case "Centre":
									string strTemp = info.FirstChild.Value;
									string[] temp = strTemp.Split(' ');
									centreX = int.Parse(temp[0]);
									centreY = int.Parse(temp[1]);
									break;
								case "Taille":
									strTemp = info.FirstChild.Value;
									string[] temp2 = strTemp.Split(' ');
									taille = new Size(int.Parse(temp2[0]),int.Parse(temp2[1]));
									break;
								case "Couleur":
									strTemp = info.FirstChild.Value;
									string[] temp3 = strTemp.Split(' ');
									// Each component must lie in 0 to 255, otherwise
									// Color.FromArgb throws.
									couleur = Color.FromArgb(int.Parse(temp3[0]),int.Parse(temp3[1]),int.Parse(temp3[2]));
									break;
								case "Connection":
									strTemp = info.FirstChild.Value;
									if(strTemp=="False")
										connec = false;
									else
										connec = true;
									break;
							}
						}
						AjoutNoeud(centreX,centreY,taille,couleur,connec);
					}
					break;
	
					// Récuperation des informations sur les aretes
					case "Aretes":
					// Edge ends are looked up in _noeuds, so the Noeuds element must come before
					// Aretes, as ToXml writes them.
					foreach(XmlNode arete in node.ChildNodes)
					{
						foreach (XmlNode info in arete.ChildNodes)
						{
							switch(info.Name)
							{
								case "N1":
									string strTemp = info.FirstChild.Value;
									string[] temp = strTemp.Split(' ');
									foreach(Noeud nTemp in _noeuds)
									{
										// Convert.ToInt16 throws for coordinates outside -32768 to
										// 32767.
										if(nTemp.GetCentre().X == Convert.ToInt16(temp[0]))
											if(nTemp.GetCentre().Y == Convert.ToInt16(temp[1]))
											{
												n1 = nTemp;
												break;
											}
									}
									break;
								case "N2":
									strTemp = info.FirstChild.Value;
									string[] temp2 = strTemp.Split(' ');
									foreach(Noeud nTemp in _noeuds)
									{
										if(nTemp.GetCentre().X == Convert.ToInt16(temp2[0]))
											if(nTemp.GetCentre().Y == Convert.ToInt16(temp2[1]))
											{
												n2 = nTemp;
												break;
											}
									}
									break;
								case "Epaisseur":
									epaisseur = int.Parse(info.FirstChild.Value);
									break;
								case "Couleur":
									strTemp = info.FirstChild.Value;
									string[] temp4 = strTemp.Split(' ');
									couleur = Color.FromArgb(int.Parse(temp4[0]),int.Parse(temp4[1]),int.Parse(temp4[2]));
									break;
							}
						}
						AjoutArete(n1,n2,epaisseur,couleur);
					}
					break;
				}
			}
        }
                
        // Renvoi le graphe en xml
        public	XmlNode ToXml(XmlDocument doc)
        {
        	// Racine
			XmlNode root = doc.CreateElement("Graphe");

			// Une racine pour chaque listes de noeuds et d'aretes
			XmlNode noeuds = doc.CreateElement("Noeuds");
			foreach(Noeud n in _noeuds)
			{ noeuds.AppendChild(n.ToXml(doc)); }
			root.AppendChild(noeuds);

			XmlNode aretes = doc.CreateElement("Aretes");
			foreach(Arete a in _aretes)
			{ aretes.AppendChild(a.ToXml(doc)); }
			root.AppendChild(aretes);
			
			return root;
        }
	}
}
