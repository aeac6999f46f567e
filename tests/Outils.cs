using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Editeur_de_Graphes.Tests
{
	// Fenêtre de graphe ouverte comme le fait Nouveau_Click ; le test y lève les évènements souris.
	public class Vue : GraphView
	{
		public Vue()
		{ Show(); }

		// Image du dernier affichage de la fenêtre, dessinée par son propre OnPaint.
		public Bitmap Image;

		protected override void OnPaint(PaintEventArgs e)
		{
			Image = new Bitmap(ClientSize.Width, ClientSize.Height);
			using (Graphics g = Graphics.FromImage(Image))
				base.OnPaint(new PaintEventArgs(g, ClientRectangle));
		}

		public void Bas(MouseButtons bouton, int x, int y)
		{ OnMouseDown(new MouseEventArgs(bouton, 1, x, y, 0)); }

		public void Bouge(MouseButtons bouton, int x, int y)
		{ OnMouseMove(new MouseEventArgs(bouton, 0, x, y, 0)); }

		public void Haut(MouseButtons bouton, int x, int y)
		{ OnMouseUp(new MouseEventArgs(bouton, 1, x, y, 0)); }

		// Appui au premier point, déplacement aux suivants, relâchement au dernier.
		public void Souris(MouseButtons bouton, params int[] points)
		{
			int n = points.Length;
			Bas(bouton, points[0], points[1]);
			for (int i = 2; i < n; i += 2)
				Bouge(bouton, points[i], points[i + 1]);
			Haut(bouton, points[n - 2], points[n - 1]);
		}

		public void Clic(int x, int y)
		{ Souris(MouseButtons.Left, x, y); }

		public void Choisir(string texte)
		{ Outils.Cliquer(Menu, texte); }

		public T Champ<T>(string nom)
		{ return (T)typeof(GraphView).GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); }

		// Textes du graphe affiché au chemin donné, par exemple "Noeuds/Noeud/Centre".
		public string[] Lire(string chemin)
		{ return Champ<Graphe>("_graphe").ToXml(new XmlDocument()).SelectNodes(chemin).Cast<XmlNode>().Select(n => n.InnerText).ToArray(); }
	}

	public static class Outils
	{
		// Clique l'article de menu qui porte ce texte.
		public static void Cliquer(Menu menu, string texte)
		{ Trouve(menu, texte).PerformClick(); }

		static MenuItem Trouve(Menu menu, string texte)
		{
			foreach (MenuItem article in menu.MenuItems)
			{
				MenuItem trouve = article.Text == texte ? article : Trouve(article, texte);
				if (trouve != null)
					return trouve;
			}
			return null;
		}

		// Lance l'action et ferme par OK chaque boîte de dialogue modale qu'elle ouvre ; dit s'il y en a eu une.
		public static bool AvecDialogue(Action action)
		{
			bool ouverte = false;
			using (var minuterie = new Timer { Interval = 100 })
			{
				minuterie.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{ ouverte = true; f.DialogResult = DialogResult.OK; }
				};
				minuterie.Start();
				action();
			}
			return ouverte;
		}
	}
}
