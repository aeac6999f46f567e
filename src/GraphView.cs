/*
 * Shows a Graphe in a Windows Forms window and edits it with the mouse and the menus. A left click
 * selects the edge or node under the cursor, or adds a node on empty space. Holding the left
 * button from a selected node builds a temporary node and edge that follow the cursor, and
 * releasing on another node adds a real edge. A right-button drag moves a node, and it goes back
 * to its old centre if dropped where NContient finds a node. The selection fields are shared by
 * the mouse handlers and the menu commands, and saving goes through _nom_courant.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Editeur_de_Graphes{ 
   /// <summary> 
   /// Fenêtre d'affichage et d'édition d'un graphe. 
   /// </summary> 
   public class GraphView : System.Windows.Forms.Form{ 
	   	private System.Windows.Forms.MainMenu mainMenu1; 
      	private System.Windows.Forms.MenuItem Fichier; 
      	private System.Windows.Forms.MenuItem Fermer; 
      
        /// <summary> 
        /// Variable nécessaire au concepteur. 
        /// </summary> 
        private System.ComponentModel.Container components = null; 
      
        //Graphe affiché.
		private Graphe _graphe;

		/// <summary>
		/// Colour given to nodes created from now on; existing nodes keep theirs.
		/// </summary>
		private Color _couleur_noeuds;
		private Color _couleur_noeud_selectionne;
		/// <summary>
		/// Colour the selected node had before it was highlighted, put back when that selection
		/// ends.
		/// </summary>
		private Color _ancienne_couleur_noeud_selectionne;
		private Color _couleur_aretes;
		private int _epaisseur_aretes;

		/// <summary>
		/// Size of new nodes. Noeud.Contient hits when squared distance &lt; Width*Width/2, so with
		/// width 10 the limit is 100/2 = 50, a radius of about 7 pixels.
		/// </summary>
		private Size _taille_noeuds;

		/// <summary>
		/// Node picked by the last press; during a right-button drag it is the node being moved.
		/// </summary>
		private Noeud _noeud_selectionne;
		/// <summary>
		/// Centre before a right-button drag, used to put the node back if the drop is refused.
		/// </summary>
		private Point _ancienne_position;
		
		private Arete _arete_selectionne;
		private Color _couleur_arete_selectionne;
		private Color _ancienne_couleur_arete_selectionne;

		private MenuItem Enregistrer;
		private MenuItem EnregistrerSous;
		private MenuItem Options;
		private MenuItem SupprNoeud;
		private MenuItem SupprArete;
		/// <summary>
		/// True from a right-button press on a node until release; while true, MouseMove moves
		/// _noeud_selectionne.
		/// </summary>
		private bool _deplacement_en_cours;
		private MenuItem ModifCouleur;
		private MenuItem CouleurNoeud;
		private MenuItem CouleurArete;
		private ColorDialog colorDialog1;
		private SaveFileDialog saveFileDialog1;
		private MenuItem SupprimerTout;

		//Nom de sauvegarde du graphe
		private string _nom_courant = "";

		/// <summary>
		/// Constructeur : fenêtre d'un graphe vide.
		/// </summary>
		public GraphView(){
			InitializeComponent();
			_graphe = new Graphe();
			_taille_noeuds = new Size(10, 10);
			_couleur_noeuds = Color.Blue;
			_couleur_aretes = Color.Black;
			_couleur_noeud_selectionne = Color.Red;
			_couleur_arete_selectionne = Color.Red;
			_epaisseur_aretes = 2;
		}

        /// <summary> 
        /// Nettoyage des ressources utilisées. 
        /// </summary> 
        protected override void Dispose( bool disposing ){ 
            if( disposing ){ 
                if(components != null){ 
                    components.Dispose(); 
                } 
            } 
            base.Dispose( disposing ); 
        } 

        #region Code généré par le Concepteur Windows Form 
        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code. 
        /// </summary> 
        private void InitializeComponent()
		{ 
			this.mainMenu1 = new System.Windows.Forms.MainMenu(); 
			this.Fichier = new System.Windows.Forms.MenuItem(); 
			this.Enregistrer = new System.Windows.Forms.MenuItem(); 
			this.EnregistrerSous = new System.Windows.Forms.MenuItem(); 
			this.Fermer = new System.Windows.Forms.MenuItem(); 
			this.Options = new System.Windows.Forms.MenuItem(); 
			this.SupprNoeud = new System.Windows.Forms.MenuItem(); 
			this.SupprArete = new System.Windows.Forms.MenuItem(); 
			this.CouleurNoeud = new System.Windows.Forms.MenuItem(); 
			this.CouleurArete = new System.Windows.Forms.MenuItem(); 
			this.ModifCouleur = new System.Windows.Forms.MenuItem(); 
			this.colorDialog1 = new System.Windows.Forms.ColorDialog(); 
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog(); 
			this.SupprimerTout = new System.Windows.Forms.MenuItem(); 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { 
                                                                                       this.Fichier, 
                                                                                       this.Options}); 
			// 
			// Fichier 
			// 
			this.Fichier.Index = 0; 
			this.Fichier.MergeType = System.Windows.Forms.MenuMerge.MergeItems; 
			this.Fichier.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { 
                                                                                    this.Enregistrer, 
                                                                                    this.EnregistrerSous, 
                                                                                    this.Fermer}); 
			this.Fichier.Text = "Fichier"; 
			// 
			// Enregistrer 
			// 
			this.Enregistrer.Index = 0; 
			this.Enregistrer.Text = "Enregistrer"; 
			this.Enregistrer.Click += new System.EventHandler(this.Enregistrer_Click); 
			// 
			// EnregistrerSous 
			// 
			this.EnregistrerSous.Index = 1; 
			this.EnregistrerSous.Text = "Enregistrer sous"; 
			this.EnregistrerSous.Click += new System.EventHandler(this.EnregistrerSous_Click); 
			// 
			// Fermer 
			// 
			this.Fermer.Index = 2; 
			this.Fermer.MergeOrder = 1; 
			this.Fermer.Text = "Fermer"; 
			this.Fermer.Click += new System.EventHandler(this.Fermer_Click); 
			// 
			// Options 
			// 
			this.Options.Index = 1; 
			this.Options.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { 
                                                                                    this.SupprNoeud, 
                                                                                    this.SupprArete, 
                                                                                    this.SupprimerTout, 
                                                                                    this.CouleurNoeud, 
                                                                                    this.CouleurArete, 
                                                                                    this.ModifCouleur}); 
			this.Options.Text = "Options"; 
			// 
			// SupprNoeud 
			// 
			this.SupprNoeud.Index = 0; 
			this.SupprNoeud.Shortcut = System.Windows.Forms.Shortcut.Del; 
			this.SupprNoeud.Text = "Supprimer point"; 
			this.SupprNoeud.Click += new System.EventHandler(this.SupprNoeud_Click); 
			// 
			// SupprArete 
			// 
			this.SupprArete.Index = 1; 
			this.SupprArete.Text = "Supprimer arête"; 
			this.SupprArete.Click += new System.EventHandler(this.SupprArete_Click); 
			// 
			// CouleurNoeud 
			// 
			this.CouleurNoeud.Index = 3; 
			this.CouleurNoeud.Text = "Couleur des points"; 
			this.CouleurNoeud.Click += new System.EventHandler(this.CouleurNoeud_Click); 
			// 
			// CouleurArete 
			// 
			this.CouleurArete.Index = 4; 
			this.CouleurArete.Text = "Couleur des arêtes"; 
			this.CouleurArete.Click += new System.EventHandler(this.CouleurArete_Click); 
			// 
			// ModifCouleur 
			// 
			this.ModifCouleur.Index = 5; 
			this.ModifCouleur.Text = "Modifier couleur point"; 
			this.ModifCouleur.Click += new System.EventHandler(this.ModifCouleur_Click); 
			// 
			// SupprimerTout 
			// 
			this.SupprimerTout.Index = 2; 
			this.SupprimerTout.Text = "Supprimer tout"; 
			this.SupprimerTout.Click += new System.EventHandler(this.SupprimerTout_Click); 
			// 
			// GraphView 
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13); 
			this.ClientSize = new System.Drawing.Size(720, 345); 
			this.Menu = this.mainMenu1; 
			this.Name = "GraphView"; 
			this.Text = "GraphView"; 
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GraphView_MouseDown); 
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GraphView_MouseUp); 
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphView_MouseMove); 

		} 
		#endregion 
      
        /// <summary> 
        /// Méthode appelée quand il faut réafficher la fenêtre. 
        /// </summary> 
		protected override void OnPaint(PaintEventArgs e){
			base.OnPaint(e);
			// Each Refresh ends here, so every change on screen is drawn by the graph itself.
			_graphe.Afficher(e);
		}


		/// <summary>
		/// Méthode appelée à la fermeture de la fenêtre.
		/// </summary>
		private void Fermer_Click(object sender, EventArgs e){
			this.Close();
		}


		/// <summary>
		/// Méthode appelée lors d'un clic souris.
		/// </summary>
		private void GraphView_MouseDown(object sender, MouseEventArgs e){
			// The old highlights and selections are removed before any new hit test, so at most one
			// node and one edge are selected and show the selection colour.
			if (_noeud_selectionne != null){
				_noeud_selectionne.Recolore(_ancienne_couleur_noeud_selectionne);
				_noeud_selectionne = null;
			}
			
			if (_arete_selectionne != null){
				_arete_selectionne.Recolore(_ancienne_couleur_arete_selectionne);
				_arete_selectionne = null;
			}

			if (e.Button == MouseButtons.Left){
				// Edges are tested before nodes, so a point on both an edge and a node selects the
				// edge.
				_arete_selectionne = _graphe.AContient(e.X, e.Y);
				
				if (_arete_selectionne != null){
					_ancienne_couleur_arete_selectionne = _arete_selectionne.GetCouleur();
					_arete_selectionne.Recolore(_couleur_arete_selectionne);
				}

				else{
					_noeud_selectionne = _graphe.Contient(e.X, e.Y);
					
					if (_noeud_selectionne == null){
						// A click on empty space only adds a node and selects nothing.
						_graphe.AjoutNoeud(e.X, e.Y, _taille_noeuds, _couleur_noeuds, false);
					}

					else{
						_ancienne_couleur_noeud_selectionne = _noeud_selectionne.GetCouleur();
						_noeud_selectionne.Recolore(_couleur_noeud_selectionne);
					}
				}
				this.Refresh();
			}

			else if (e.Button == MouseButtons.Right){
				// A right press selects without highlighting and without saving the old colour, so
				// the node keeps its colour while it moves.
				_noeud_selectionne = _graphe.Contient(e.X, e.Y);
				
				if (_noeud_selectionne != null){
					_deplacement_en_cours = true;
					_ancienne_position.X = _noeud_selectionne.GetCentre().X;
					_ancienne_position.Y = _noeud_selectionne.GetCentre().Y;
				}
			}	
		}


		/// <summary>
		/// Méthode appelée quand la souris est en mouvement.
		/// </summary>
		private void GraphView_MouseMove(object sender, MouseEventArgs e){
			// The centre follows the pointer exactly, with no offset from where the node was
			// grabbed.
			if (_deplacement_en_cours){
				_noeud_selectionne.Deplacer(e.X, e.Y);
			}
			// While the left button is held after selecting a node, each move replaces the
			// temporary node at the cursor and the temporary edge from the selection, then turns
			// on setTracage so they can be drawn.
			if (_noeud_selectionne != null && e.Button == MouseButtons.Left){
				_graphe._tempNoeud = new Noeud(e.X, e.Y, _taille_noeuds, _couleur_noeuds, false);
				_graphe._tempArete = new Arete(_noeud_selectionne, _graphe._tempNoeud, _epaisseur_aretes, _couleur_aretes);
				_graphe.setTracage(true);
			}
			this.Refresh();
		}


		/// <summary>
		/// Méthode appelée quand le bouton de la souris est relâché.
		/// </summary>
		private void GraphView_MouseUp(object sender, MouseEventArgs e){
			Noeud tempNoeud;
			
			if (_deplacement_en_cours == true){
				// A node found at the drop point makes the move roll back to the saved centre;
				// otherwise the node stays at the release point.
				tempNoeud = _graphe.NContient(e.X, e.Y, _noeud_selectionne);
				
				if (tempNoeud != null){
					_noeud_selectionne.Deplacer(_ancienne_position.X, _ancienne_position.Y);
				}
				
				else{
					_noeud_selectionne.Deplacer(e.X, e.Y);
				}
				_deplacement_en_cours = false;
				// Clearing the selection ends the drag; the node was never recoloured, so nothing
				// is restored.
				_noeud_selectionne = null;
			}

			else{
				tempNoeud = _graphe.Contient(e.X, e.Y);
				
				// An edge is added only when press and release fall on two different nodes;
				// otherwise the selection stays so the Delete and colour menus can act on it.
				if (_noeud_selectionne != null && tempNoeud != null && (_noeud_selectionne != tempNoeud)){
					_graphe.AjoutArete(_noeud_selectionne, tempNoeud, _epaisseur_aretes, _couleur_aretes);
					_noeud_selectionne.Recolore(_ancienne_couleur_noeud_selectionne);
					_noeud_selectionne = null;
				}
			}
			this.Refresh();
		}


		/// <summary>
		/// Méthode appelée pour supprimer un noeud.
		/// </summary>
		private void SupprNoeud_Click(object sender, EventArgs e){
			// Also reached by the Del shortcut; does nothing when no node is selected.
			if (_noeud_selectionne != null){
				_graphe.SupprimerNoeud(_noeud_selectionne);
				this.Refresh();
			}
		}


		/// <summary>
		/// Méthode appelée pour supprimer une arête.
		/// </summary>
		private void SupprArete_Click(object sender, EventArgs e){
			if (_arete_selectionne != null){
				_graphe.SupprimerArete(_arete_selectionne);
				this.Refresh();
			}
		}


		/// <summary>
		/// Méthode pour choisir la couleur des noeuds.
		/// </summary>
		private void CouleurNoeud_Click(object sender, EventArgs e){
			// The colour changes only when the dialog is closed with OK.
			if (colorDialog1.ShowDialog() == DialogResult.OK){
				_couleur_noeuds = colorDialog1.Color;
			}
			this.Refresh();
		}


		/// <summary>
		/// Méthode pour choisir la couleur des arêtes.
		/// </summary>
		private void CouleurArete_Click(object sender, EventArgs e){
			// Only edges created after this use the new colour.
			if (colorDialog1.ShowDialog() == DialogResult.OK){
				_couleur_aretes = colorDialog1.Color;
			}
			this.Refresh();
		}


		/// <summary>
		/// Méthode pour modifier la couleur d'un noeud.
		/// </summary>
		private void ModifCouleur_Click(object sender, EventArgs e){
			if (_noeud_selectionne != null){
				if (colorDialog1.ShowDialog() == DialogResult.OK){
					// The selection is cleared so the next MouseDown does not restore the saved
					// highlight colour over the colour just chosen.
					_graphe.RecoloreNoeud(_noeud_selectionne, colorDialog1.Color);
					_noeud_selectionne = null;
				}
				this.Refresh();
			}
		}


		/// <summary>
		/// Méthode pour enregistrer le graphe sous le nom donné par l'utilisateur.
		/// </summary>
		private void EnregistrerSous_Click(object sender, EventArgs e){
			if (saveFileDialog1.ShowDialog() == DialogResult.OK){
				string filename = saveFileDialog1.FileName;
				// Only the exact lowercase ending counts: "graphe" becomes "graphe.xml", and
				// "g.XML" becomes "g.XML.xml".
				if (!filename.EndsWith(".xml")){
					filename += ".xml";
				}
				_nom_courant = filename;
				// With the name now set, Enregistrer_Click writes the file instead of coming back
				// here.
				Enregistrer_Click(sender, e);
			}
		}


		/// <summary>
		/// Méthode appelée pour enregistrer un graphe.
		/// </summary>
		private void Enregistrer_Click(object sender, EventArgs e){
			if (_nom_courant != ""){
				_graphe.Enregistrer(_nom_courant);
			}

			else{
				// With no name yet, Save opens the save dialog; cancelling it leaves the name
				// empty and saves nothing.
				EnregistrerSous_Click(sender, e);
			}
		}


		/// <summary>
		/// Méthode permettant de charger un graphe dans un fichier.
		/// </summary>
		public void Charger(String name){
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities named in the file are not fetched while
			// loading.
			doc.XmlResolver = null;
			try{
				doc.Load(name);
				_graphe.FromXml(doc);
			}

			catch(Exception exc){
				// Any load or parse error is shown as a message; the window is still repainted.
				MessageBox.Show(exc.Message);
			}
			this.Refresh();
		}


		/// <summary>
		/// Méthode appelée pour supprimer tout les noeuds et arêtes du graphe.
		/// </summary>
		private void SupprimerTout_Click(object sender, EventArgs e){
			// Empties the graph but keeps the current colours and save name.
			_graphe.DeleteAll();
			this.Refresh();
		}


	}
}
