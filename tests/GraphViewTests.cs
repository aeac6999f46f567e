/*
 * Drives one graph window through Vue, which raises mouse events directly and clicks menu items by
 * text, then checks the graph by reading the XML that its Graphe produces, with paths such as
 * Noeuds/Noeud/Centre. A left click on empty space adds a node, a left drag from node to node adds
 * an edge and a right drag moves a node. Clicking a node or an edge selects it and changes its
 * stored colour until the next click, and the menu actions work on that selection. The last test
 * calls the edge hit test Graphe.AContient directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Editeur_de_Graphes.Tests
{
	// Les tâches de la fenêtre de graphe (../shared/jobs.md, 6 à 16) et les règles sur lesquelles elles reposent.
	public class GraphViewTests
	{
		const MouseButtons Gauche = MouseButtons.Left, Droit = MouseButtons.Right;

		[Fact]
		public void ClicSurLeVide_AjouteUnNoeud()
		{
			using (var vue = new Vue())
			{
				vue.Clic(50, 60);
				Assert.Equal(new[] { "50 60" }, vue.Lire("Noeuds/Noeud/Centre"));
				// A new node gets a size of 10 by 10 wherever it is placed.
				Assert.Equal(new[] { "10 10" }, vue.Lire("Noeuds/Noeud/Taille"));
			}
		}

		[Fact]
		public void GlisserDUnNoeudAUnAutre_AjouteUneArete()
		{
			using (var vue = new Vue())
			{
				vue.Clic(50, 50);
				vue.Clic(150, 50);
				string couleur = vue.Lire("Noeuds/Noeud/Couleur")[1];
				vue.Bas(Gauche, 50, 50);
				// Pressing on a node selects it, which shows up as a change in its stored colour.
				Assert.NotEqual(couleur, vue.Lire("Noeuds/Noeud/Couleur")[0]);
				// L'arête en pointillés suit le curseur.
				vue.Bouge(Gauche, 120, 50);
				// Enumerable.Range(60, 50) scans x from 60 to 109 on row 50, between the start
				// node and the cursor at 120, for a black pixel of the preview line drawn into
				// Image.
				Assert.Contains(Color.Black.ToArgb(), Enumerable.Range(60, 50).Select(x => vue.Image.GetPixel(x, 50).ToArgb()));
				vue.Haut(Gauche, 150, 50);
				// The union path returns N1 and then N2 in document order, so the edge runs from
				// the pressed node to the released one.
				Assert.Equal(new[] { "50 50", "150 50" }, vue.Lire("Aretes/Arete/N1 | Aretes/Arete/N2"));
				// Releasing restores the start node's colour, so both nodes match the colour of
				// the untouched one again.
				Assert.Equal(new[] { couleur, couleur }, vue.Lire("Noeuds/Noeud/Couleur"));
				// Le noeud de départ n'est plus choisi : Supprimer point n'ôte rien.
				vue.Choisir("Supprimer point");
				Assert.Equal(2, vue.Lire("Noeuds/Noeud").Length);
			}
		}

		[Fact]
		public void ClicSurUneArete_LaSelectionneJusquAuClicSuivant()
		{
			using (var vue = Deux())
			{
				string couleur = vue.Lire("Aretes/Arete/Couleur")[0];
				vue.Clic(50, 50);
				// The point (100, 50) lies on the edge, halfway between the two nodes.
				vue.Clic(100, 50);
				Assert.NotEqual(couleur, vue.Lire("Aretes/Arete/Couleur")[0]);
				// Le noeud choisi avant l'arête ne l'est plus.
				vue.Choisir("Supprimer point");
				Assert.Equal(2, vue.Lire("Noeuds/Noeud").Length);
				// This click on empty space adds a node and also ends the edge selection, which
				// restores the edge's colour.
				vue.Clic(100, 200);
				Assert.Equal(couleur, vue.Lire("Aretes/Arete/Couleur")[0]);
			}
		}

		[Fact]
		public void GlisserDroit_DeplaceLeNoeudSaufSurUnAutre()
		{
			using (var vue = Deux())
			{
				vue.Souris(Droit, 50, 50, 70, 90, 80, 120);
				Assert.Equal(new[] { "80 120", "150 50" }, vue.Lire("Noeuds/Noeud/Centre"));
				// The drop lands on the node at (150, 50) and is refused, so the moved node stays
				// at (80, 120).
				vue.Souris(Droit, 80, 120, 150, 50);
				Assert.Equal(new[] { "80 120", "150 50" }, vue.Lire("Noeuds/Noeud/Centre"));
			}
		}

		[Fact]
		public void SupprimerPoint_OteLeNoeudEtSeulementSesAretes()
		{
			using (var vue = Deux())
			{
				// A third node at (100, 150), joined to both others, gives three edges, two of
				// which touch (50, 50).
				vue.Clic(100, 150);
				vue.Souris(Gauche, 50, 50, 100, 150);
				vue.Souris(Gauche, 150, 50, 100, 150);
				vue.Clic(50, 50);
				vue.Choisir("Supprimer point");
				Assert.Equal(new[] { "150 50", "100 150" }, vue.Lire("Noeuds/Noeud/Centre"));
				// Only the edge between the two surviving nodes remains.
				Assert.Equal(new[] { "150 50", "100 150" }, vue.Lire("Aretes/Arete/N1 | Aretes/Arete/N2"));
			}
		}

		[Fact]
		public void SupprimerArete_OteLAreteSelectionnee()
		{
			using (var vue = Deux())
			{
				// Un clic droit ôte le choix de l'arête avec sa couleur.
				vue.Clic(100, 50);
				// A right click on empty space adds no node, as the final count of two shows.
				vue.Souris(Droit, 100, 200);
				vue.Choisir("Supprimer arête");
				// With nothing selected, Supprimer arête leaves the edge in place.
				Assert.Single(vue.Lire("Aretes/Arete"));
				vue.Clic(100, 50);
				vue.Choisir("Supprimer arête");
				Assert.Empty(vue.Lire("Aretes/Arete"));
				Assert.Equal(2, vue.Lire("Noeuds/Noeud").Length);
			}
		}

		[Fact]
		public void SupprimerTout_VideLeGraphe()
		{
			using (var vue = Deux())
			{
				vue.Choisir("Supprimer tout");
				Assert.Empty(vue.Lire("*/*"));
			}
		}

		[Fact]
		public void CouleursDesPointsEtDesAretes_ServentAuxSuivants()
		{
			using (var vue = new Vue())
			{
				ColorDialog dialogue = vue.Champ<ColorDialog>("colorDialog1");
				dialogue.Color = Color.Green;
				// AvecDialogue closes the colour box with OK, so the colour preset on colorDialog1
				// becomes the choice: Green reads back as 0 128 0 and Olive as 128 128 0.
				Outils.AvecDialogue(() => vue.Choisir("Couleur des points"));
				dialogue.Color = Color.Olive;
				Outils.AvecDialogue(() => vue.Choisir("Couleur des arêtes"));
				vue.Clic(50, 50);
				vue.Clic(150, 50);
				vue.Souris(Gauche, 50, 50, 150, 50);
				Assert.Equal(new[] { "0 128 0", "0 128 0" }, vue.Lire("Noeuds/Noeud/Couleur"));
				Assert.Equal(new[] { "128 128 0" }, vue.Lire("Aretes/Arete/Couleur"));
			}
		}

		[Fact]
		public void ModifierCouleurPoint_RecoloreLeNoeudSelectionne()
		{
			using (var vue = Deux())
			{
				vue.Clic(50, 50);
				vue.Champ<ColorDialog>("colorDialog1").Color = Color.Green;
				Assert.True(Outils.AvecDialogue(() => vue.Choisir("Modifier couleur point")));
				// Clicking empty space ends the selection, so the stored colour is the new one and
				// not the highlight.
				vue.Clic(100, 200);
				Assert.Equal(new[] { "0 128 0" }, vue.Lire("Noeuds/Noeud[Centre='50 50']/Couleur"));
			}
		}

		[Fact]
		public void Enregistrer_EcritUnXmlQueChargerRelit()
		{
			// La boîte d'enregistrement ne se clique pas ici : le graphe reçoit le nom qu'elle donnerait.
			string fichier = Path.GetTempFileName();
			using (var vue = Deux())
			{
				// With _nom_courant set, Enregistrer writes to that file without opening a save
				// box, as the false result of AvecDialogue confirms.
				typeof(GraphView).GetField("_nom_courant", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(vue, fichier);
				Assert.False(Outils.AvecDialogue(() => vue.Choisir("Enregistrer")));
				using (var copie = new Vue())
				{
					Assert.False(Outils.AvecDialogue(() => copie.Charger(fichier)));
					Assert.Equal(vue.Lire("*/*/*"), copie.Lire("*/*/*"));
				}
			}
		}

		[Fact]
		public void Fermer_FermeLaFenetre()
		{
			var vue = new Vue();
			vue.Choisir("Fermer");
			Assert.True(vue.IsDisposed);
		}

		[Fact]
		public void AContient_TouchePresDeLaLigneMaisPasDansUnNoeud()
		{
			var g = new Graphe();
			Noeud a = new Noeud(50, 50, new Size(10, 10), Color.Blue, false);
			Noeud b = new Noeud(150, 60, new Size(10, 10), Color.Blue, false);
			Noeud c = new Noeud(60, 150, new Size(10, 10), Color.Blue, false);
			// Une arête plutôt horizontale, l'autre plutôt verticale et tracée vers le haut.
			g.AjoutArete(a, b, 2, Color.Black);
			g.AjoutArete(c, a, 2, Color.Black);
			// The edge from a to b crosses y = 55 at x = 100, so a point one pixel below it hits
			// and a point five pixels below misses. Noeud1 and Noeud2 keep the order that
			// AjoutArete received.
			Assert.Same(b, g.AContient(100, 56).GetNoeud2());
			Assert.Null(g.AContient(100, 60));
			// The edge from c to a crosses x = 55 at y = 100, so a point on the line hits and a
			// point five pixels to its right misses.
			Assert.Same(c, g.AContient(55, 100).GetNoeud1());
			Assert.Null(g.AContient(60, 100));
			// The point (53, 51) lies almost on the line from a, but within a's 10 by 10 size
			// around (50, 50), so no edge is returned.
			Assert.Null(g.AContient(53, 51));
		}

		// Deux noeuds, (50,50) et (150,50), reliés par une arête.
		static Vue Deux()
		{
			var vue = new Vue();
			vue.Clic(50, 50);
			vue.Clic(150, 50);
			// A left drag between the two node centres adds the edge, with (50, 50) as N1.
			vue.Souris(Gauche, 50, 50, 150, 50);
			return vue;
		}
	}
}
