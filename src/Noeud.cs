using System.Xml;
using System.Drawing;
using System.Windows.Forms;


namespace Editeur_de_Graphes{
	/// <summary>
	/// Classe correspondant à un noeud d'un graphe.
	/// </summary>
	public class Noeud{

		/// <summary>
		/// Centre of the node in client coordinates. Drawing and hit testing both measure from this
		/// point.
		/// </summary>
		private Point _centre;
		private Size _taille;
		private Color _couleur;
		private bool _connection;


		/// <summary>
		/// Crée un noeud.
		/// </summary>
		/// <param name="centreX">X du centre.</param>
		/// <param name="centreY">Y du centre.</param>
		/// <param name="taille">Taille du noeud.</param>
		/// <param name="couleur">Couleur du noeud.</param>
		/// <param name="connec">true si le noeud est connecté à une arête, false sinon.</param>
		public Noeud(int centreX, int centreY, Size taille, Color couleur, bool connec){
			_centre = new Point(centreX, centreY);
			_taille = taille;
			_couleur = couleur;
			_connection = connec;
		}


		/// <summary>
		/// Crée un noeud vide.
		/// </summary>
		public Noeud(){
		}

		
		/// <summary>
		/// Déplace le noeud selon les coordonnées.
		/// </summary>
		/// <param name="posX">Nouvelle position X.</param>
		/// <param name="posY">Nouvelle position Y.</param>
		public void Deplacer(int posX, int posY){
			_centre.X = posX; _centre.Y = posY;
		}


		/// <summary>
		/// Permet de vérifier si le point passé en paramètre appartient au noeud.
		/// </summary>
		/// <param name="posX">X du point.</param>
		/// <param name="posY">Y du point.</param>
		public bool Contient(int posX, int posY){
			// The hit test compares the squared distance to Width*Width/2, using integer division.
			// For Width 10 that is 100/2 = 50, so the click counts up to about 7.07 pixels from
			// the centre, a little beyond the drawn radius of 5. Only the width is used.
			return ((_centre.X-posX)*(_centre.X-posX) + (_centre.Y-posY)*(_centre.Y-posY)) < (_taille.Width*_taille.Width/2);
		}


		/// <summary>
		/// Renvoie les coordonnées du point en forme de Point.
		/// </summary>
		/// <returns>Un Point de coordonnées égales à celles du noeud.</returns>
		public Point GetCentre(){
			return _centre;
		}


		/// <summary>
		/// Renvoie la couleur du noeud.
		/// </summary>
		public Color GetCouleur(){
			return _couleur;
		}


		/// <summary>
		/// Renvoie si le noeud est connecté à une arête.
		/// </summary>
		public bool GetConnection(){
			return _connection;
		}


		/// <summary>
		/// Fixe le booléen de connection.
		/// </summary>
		/// <param name="etat">true si le noeud est connecté à une arête, false sinon.</param>
		public void SetConnection(bool etat){
			_connection = etat;
		}


		/// <summary>
		/// Recolore le noeud sélectionné.
		/// </summary>
		/// <param name="couleur">La couleur sélectionnée par l'utilisateur.</param>
		public void Recolore(Color couleur){
			_couleur = couleur;
		}


		/// <summary>
		/// Méthode appelée par les graphes pour afficher le noeud.
		/// </summary>
		/// <param name="e">Graphique.</param>
		public void Afficher(PaintEventArgs e){
			// FillEllipse takes the top-left corner, so half the size is subtracted from the
			// centre. A 10x10 node at (50,50) fills the box from (45,45).
			SolidBrush mybrush = new SolidBrush(_couleur);
			e.Graphics.FillEllipse(mybrush, _centre.X-_taille.Width/2, _centre.Y-_taille.Height/2, _taille.Width, _taille.Height);
			mybrush.Dispose();
		}


		/// <summary>
		/// Permet de créer un noeud xml. Utile pour la sauvegarde des graphes.
		/// </summary>
		/// <param name="doc">Document xml.</param>
		public XmlNode ToXml(XmlDocument doc){
			XmlNode noeud = doc.CreateElement("Noeud");

			XmlNode centre = doc.CreateElement("Centre");
			// Coordinates are written as "X Y", separated by one space, and the reading side must
			// split them the same way.
			centre.AppendChild(doc.CreateTextNode(_centre.X.ToString() + " " + _centre.Y.ToString()));
			noeud.AppendChild(centre);

			XmlNode taille = doc.CreateElement("Taille");
			taille.AppendChild(doc.CreateTextNode(_taille.Width.ToString() + " " + _taille.Height.ToString()));
			noeud.AppendChild(taille);

			XmlNode couleur = doc.CreateElement("Couleur");
			// Only the R, G and B channels are written as "R G B", so the alpha channel is not
			// saved.
			couleur.AppendChild(doc.CreateTextNode(_couleur.R.ToString() + " " + _couleur.G.ToString() + " " + _couleur.B.ToString()));
			noeud.AppendChild(couleur);

			XmlNode connection = doc.CreateElement("Connection");
			// bool.ToString writes "True" or "False".
			connection.AppendChild(doc.CreateTextNode(_connection.ToString()));
			noeud.AppendChild(connection);

			return noeud;
		}


	}// Fin classe noeud.
}
