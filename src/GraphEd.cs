/*
 * Provides the MDI main window of the editor. The File menu opens an empty GraphView child or one
 * loaded from a file picked in a dialog, the Window menu arranges the children and lists them, and
 * a one-second timer keeps the clock panel of the status bar up to date. NombreGraphView numbers
 * the untitled windows and is increased by both New and Load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Editeur_de_Graphes
{
	//Interface d'édition de graphes 
	public class GraphEd : System.Windows.Forms.Form
	{
        // Champs
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem Fichier;
		private System.Windows.Forms.MenuItem Nouveau;
		private System.Windows.Forms.MenuItem Quitter;
		private System.Windows.Forms.MenuItem Fenêtre;
		private System.Windows.Forms.MenuItem MosaiqueV;
		private System.Windows.Forms.MenuItem MosaiqueH;
		private System.Windows.Forms.MenuItem Cascade;
        private int NombreGraphView;
		private System.Windows.Forms.StatusBar Status;
		private System.Windows.Forms.StatusBarPanel Aide;
		private System.Windows.Forms.StatusBarPanel Heure;
		private System.Windows.Forms.Timer Horloge;
		private System.Windows.Forms.MenuItem Charger;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.IContainer components;



		// Constructeur
		public GraphEd ()
		{
            InitializeComponent();
            // Starting at 1 makes the first new window "Graphe 1".
            NombreGraphView = 1;
			// Ajout de la date
			DateTime heureActuelle = DateTime.Now;
			// The clock is filled in here because the timer's first tick only comes one second
			// after start.
			Heure.Text = heureActuelle.ToString("T");
		}


		// Methode automatique
		protected override void Dispose(bool disposing)
		{
			if (disposing )
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Fichier = new System.Windows.Forms.MenuItem();
            this.Nouveau = new System.Windows.Forms.MenuItem();
            this.Quitter = new System.Windows.Forms.MenuItem();
            this.Fenêtre = new System.Windows.Forms.MenuItem();
            this.Cascade = new System.Windows.Forms.MenuItem();
            this.MosaiqueV = new System.Windows.Forms.MenuItem();
            this.MosaiqueH = new System.Windows.Forms.MenuItem();
            this.Status = new System.Windows.Forms.StatusBar();
            this.Aide = new System.Windows.Forms.StatusBarPanel();
            this.Heure = new System.Windows.Forms.StatusBarPanel();
            this.Horloge = new System.Windows.Forms.Timer(this.components);
            this.Charger = new System.Windows.Forms.MenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.Aide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Heure)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Fichier,
            this.Fenêtre});
            // 
            // Fichier
            // 
            this.Fichier.Index = 0;
            this.Fichier.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Nouveau,
            this.Charger,
            this.Quitter});
            this.Fichier.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.Fichier.Text = "Fichier";
            // 
            // Nouveau
            // 
            this.Nouveau.Index = 0;
            this.Nouveau.Text = "Nouveau";
            this.Nouveau.Click += new System.EventHandler(this.Nouveau_Click);
            // 
            // Quitter
            // 
            this.Quitter.Index = 2;
            this.Quitter.MergeOrder = 2;
            this.Quitter.Text = "Quitter";
            this.Quitter.Click += new System.EventHandler(this.Quitter_Click);
            // 
            // Fenêtre
            // 
            this.Fenêtre.Index = 1;
            this.Fenêtre.MdiList = true;
            this.Fenêtre.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Cascade,
            this.MosaiqueV,
            this.MosaiqueH});
            this.Fenêtre.Text = "Fenêtre";
            // 
            // Cascade
            // 
            this.Cascade.Index = 0;
            this.Cascade.Text = "Cascade";
            this.Cascade.Click += new System.EventHandler(this.Cascade_Click);
            // 
            // MosaiqueV
            // 
            this.MosaiqueV.Index = 1;
            this.MosaiqueV.Text = "Mosaïque Verticale";
            this.MosaiqueV.Click += new System.EventHandler(this.MosaiqueV_Click);
            // 
            // MosaiqueH
            // 
            this.MosaiqueH.Index = 2;
            this.MosaiqueH.Text = "Mosaïque Horizontale";
            this.MosaiqueH.Click += new System.EventHandler(this.MosaiqueH_Click);
            // 
            // Status
            // 
            this.Status.Location = new System.Drawing.Point(0, 399);
            this.Status.Name = "Status";
            this.Status.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.Aide,
            this.Heure});
            this.Status.ShowPanels = true;
            this.Status.Size = new System.Drawing.Size(744, 22);
            this.Status.TabIndex = 1;
            // 
            // Aide
            // 
            this.Aide.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.Aide.Width = 648;
            // 
            // Heure
            // 
            this.Heure.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.Heure.Width = 80;
            // 
            // Horloge
            // 
            this.Horloge.Enabled = true;
            this.Horloge.Interval = 1000;
            this.Horloge.Tick += new System.EventHandler(this.Horloge_Tick);
            // 
            // Charger
            // 
            this.Charger.Index = 1;
            this.Charger.Text = "Charger";
            this.Charger.Click += new System.EventHandler(this.Charger_Click);
            // 
            // GraphEd
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(744, 421);
            this.Controls.Add(this.Status);
            this.IsMdiContainer = true;
            this.Menu = this.mainMenu1;
            this.Name = "GraphEd";
            this.Text = "Editeur de Graphes";
            ((System.ComponentModel.ISupportInitialize)(this.Aide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Heure)).EndInit();
            this.ResumeLayout(false);

        }

		// Fonction principal
		[STAThread]
		static void Main() 
		{Application.Run(new GraphEd());}
        

		// Lors du clique sur Nouveau
		private void Nouveau_Click(object sender, System.EventArgs e)
		{
			GraphView fille = new GraphView();
			fille.Show();
			fille.MdiParent = this;
			// The title takes the current count before it is increased. Loading also increases the
			// count, so the numbers of untitled windows can skip.
			fille.Text ="Graphe "+NombreGraphView;

			NombreGraphView +=1;
		}

		// Lors du clique sur Quitter
		private void Quitter_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		// Lors du clique sur Cascade			
		private void Cascade_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.Cascade);			
		}

		// Lors du clique sur Mosaique Verticale
		private void MosaiqueV_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.TileVertical);
		}

		// Lors du clique sur Mosaique Horizontale
		private void MosaiqueH_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.TileHorizontal);
		}

		// Actualisation de l'heure sur la fenetre
		private void Horloge_Tick(object sender, System.EventArgs e)
		{
			DateTime heureActuelle = DateTime.Now;
			// "T" is the long time pattern of the current culture.
			Heure.Text = heureActuelle.ToString("T");
		}

		// Lors du clique sur Charger 
		private void Charger_Click(object sender, System.EventArgs e)
		{
			// If the dialog is cancelled, no window is created.
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Sauvegarde du nom du graphe à charger
				string fileName = openFileDialog1.FileName;

				// Appel d'une GraphView
				GraphView fille = new GraphView();
				fille.Show();
				fille.MdiParent = this;
				// A loaded graph is titled with the full path of its file instead of a number.
				fille.Text = fileName;
				NombreGraphView +=1;

				// Reconstitution du graphe depuis l'xml
				fille.Charger(fileName);
			}
		}
	}
}
