/*
 * Drives the main MDI window through its menus and checks what a user sees: the title, the top
 * menus, the clock in the status bar, new graph windows, loading a file, quitting and window
 * tiling. Menu items are found and clicked by their text through Outils.Cliquer.
 * Outils.AvecDialogue closes any modal box with OK and reports whether one opened, which the load
 * tests use to tell a clean load from an error message.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Editeur_de_Graphes.Tests
{
	// Les tâches de la fenêtre principale (../shared/jobs.md, 1 à 5).
	public class GraphEdTests
	{
		[Fact]
		public void Demarrage_MenusEtHeureRafraichieParHorloge()
		{
			using (var f = new GraphEd())
			{
				f.Show();
				Assert.Equal("Editeur de Graphes", f.Text);
				Assert.Equal(new[] { "Fichier", "Fenêtre" }, f.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				StatusBarPanel heure = f.Controls.OfType<StatusBar>().Single().Panels[1];
				// Panel 1 must hold a time that parses and lies within two seconds of now.
				Assert.True(Math.Abs((DateTime.Parse(heure.Text) - DateTime.Now).TotalSeconds) < 2);
				// Blanking the panel and pumping messages for up to three seconds shows that a
				// timer rewrites it, not just a single write at start-up.
				heure.Text = "";
				DateTime fin = DateTime.Now.AddSeconds(3);
				while (heure.Text == "" && DateTime.Now < fin)
					Application.DoEvents();
				Assert.NotEqual("", heure.Text);
			}
		}

		[Fact]
		public void Nouveau_OuvreGraphe1PuisGraphe2()
		{
			using (GraphEd f = DeuxGraphes())
			{
				// Sorting keeps the check independent of the order in which MdiChildren lists the
				// windows.
				Assert.Equal(new[] { "Graphe 1", "Graphe 2" }, f.MdiChildren.Select(c => c.Text).OrderBy(t => t));
				Assert.All(f.MdiChildren, c => Assert.IsType<GraphView>(c));
			}
		}

		[Fact]
		public void Charger_AfficheLesNoeudsEtAretesDuFichier()
		{
			string fichier = Path.GetTempFileName();
			File.WriteAllText(fichier, "<?xml version='1.0'?><Graphe><Noeuds>"
				+ "<Noeud><Centre>10 20</Centre><Taille>8 6</Taille><Couleur>1 2 3</Couleur><Connection>True</Connection></Noeud>"
				+ "<Noeud><Centre>30 40</Centre><Taille>8 6</Taille><Couleur>4 5 6</Couleur><Connection>True</Connection></Noeud>"
				+ "</Noeuds><Aretes><Arete><N1>30 40</N1><N2>10 20</N2><Epaisseur>3</Epaisseur><Couleur>7 8 9</Couleur></Arete></Aretes></Graphe>");
			using (var vue = new Vue())
			{
				// False means no modal box opened, so the file loaded without an error message.
				Assert.False(Outils.AvecDialogue(() => vue.Charger(fichier)));
				// Each node's fields come back in the order Centre, Taille, Couleur, Connection,
				// with the values the file gave.
				Assert.Equal(new[] { "10 20", "8 6", "1 2 3", "True", "30 40", "8 6", "4 5 6", "True" }, vue.Lire("Noeuds/Noeud/*"));
				Assert.Equal(new[] { "30 40", "10 20", "3", "7 8 9" }, vue.Lire("Aretes/Arete/*"));
			}
		}

		[Fact]
		public void Charger_FichierQuiNestPasDuXml_MontreLErreur()
		{
			string fichier = Path.GetTempFileName();
			File.WriteAllText(fichier, "pas un graphe");
			using (var vue = new Vue())
			{
				// Text that is not XML makes the view open a box, and no node is left behind.
				Assert.True(Outils.AvecDialogue(() => vue.Charger(fichier)));
				Assert.Empty(vue.Lire("Noeuds/Noeud"));
			}
		}

		[Fact]
		public void Quitter_TermineLeProgramme()
		{
			var f = new GraphEd();
			bool bloque = false;
			using (var secours = new Timer { Interval = 5000 })
			{
				// If Quitter does not end the message loop, this five-second timer closes the form
				// and records the hang, so Application.Run still returns.
				secours.Tick += (s, e) => { bloque = true; f.Close(); };
				f.Shown += (s, e) => { secours.Start(); Outils.Cliquer(f.Menu, "Quitter"); };
				Application.Run(f);
			}
			Assert.False(bloque);
		}

		[Fact]
		public void Fenetre_DisposeLesGraphes()
		{
			using (GraphEd f = DeuxGraphes())
			{
				Form a = f.MdiChildren[0], b = f.MdiChildren[1];
				Outils.Cliquer(f.Menu, "Mosaïque Verticale");
				// Vertical tiling puts the two graphs side by side: same top, different left.
				Assert.True(a.Top == b.Top && a.Left != b.Left);
				Outils.Cliquer(f.Menu, "Mosaïque Horizontale");
				Assert.True(a.Left == b.Left && a.Top != b.Top);
				Outils.Cliquer(f.Menu, "Cascade");
				// Cascade offsets both coordinates of the second window.
				Assert.True(a.Left != b.Left && a.Top != b.Top);
			}
		}

		// La fenêtre principale avec deux graphes ouverts par Fichier > Nouveau.
		static GraphEd DeuxGraphes()
		{
			var f = new GraphEd();
			f.Show();
			// Each Nouveau click opens one more graph window, Graphe 1 and then Graphe 2.
			Outils.Cliquer(f.Menu, "Nouveau");
			Outils.Cliquer(f.Menu, "Nouveau");
			return f;
		}
	}
}
