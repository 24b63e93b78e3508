// A console host for the game, not Unity: it does Unity's part with the stand-in in stubs/UnityEngine and no more.
// It holds the scenes as small text maps, builds their objects with the game's real scripts on them,
// runs the frames with typed input and prints the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the scene builders with Engine.scenes, builds each level's objects from a text map and
/// draws the loaded map back as text.
/// </summary>
public static class Szenen {
	// The menu scripts, each put on a new GameObject as a menu button carrying it would be.
	public static Dictionary<string, Action> menue = new Dictionary<string, Action> {
		{ "spielStart", () => new GameObject("spielStart").AddComponent<spielStart>() },
		{ "StartLvl1", () => new GameObject("StartLvl1").AddComponent<StartLvl1>() },
		{ "StartLvl2", () => new GameObject("StartLvl2").AddComponent<StartLvl2>() },
		{ "spielVerlassen", () => new GameObject("spielVerlassen").AddComponent<spielVerlassen>() }
	};

	// The loaded level's map; the cell of 'S' lies at (0, 0).
	static string[] karte;
	/// <summary>
	/// Column and row of 'S' in karte, which Zelle subtracts so that cell lands at the origin; with
	/// several 'S' the last one found wins.
	/// </summary>
	static int startSpalte, startZeile;

	/// <summary>
	/// Level puts Startpunkt at minus each level's Start local position, so Start itself always
	/// sits at the world origin: Lvl1's (-1, 0, 0) puts Startpunkt at (1, 0, 0).
	/// </summary>
	public static void Anmelden() {
		Engine.scenes["Startmenue"] = Startmenue;
		Engine.scenes["Lvl1"] = () => Level(new Vector3(-1, 0, 0),
			"#########",
			"#.......#",
			"#.......#",
			"#S.....Z#",
			"#########");
		Engine.scenes["Lvl2"] = () => Level(new Vector3(1, 3, 0),
			"#########",
			"#.......#",
			"#...F...#",
			"#S..F..Z#",
			"#########");
		Engine.scenes["Lvl3"] = () => Level(new Vector3(-8.787f, 23.41f, 0),
			"#####################",
			"#S..1a.2b.3c.4d.5e.Z#",
			"#####################");
	}

	// High2 and High3 hang under High1, so that StartLvl1's DontDestroyOnLoad keeps all three highscores.
	static void Startmenue() {
		// Returns when High1 survived the last load, so no second set of score fields reading 0 is
		// built.
		if (GameObject.Find("High1") != null) return;
		Transform high1 = Textfeld("High1", "0").transform;
		Textfeld("High2", "0").transform.parent = high1;
		Textfeld("High3", "0").transform.parent = high1;
	}

	// Builds a level from its map; Start's localPosition tells Bewegung the level.
	public static void Level(Vector3 startLokal, params string[] zeilen) {
		karte = zeilen;
		for (int r = 0; r < zeilen.Length; r++) {
			int spalte = zeilen[r].IndexOf('S');
			if (spalte >= 0) {
				startSpalte = spalte;
				startZeile = r;
			}
		}
		// Its children, the 'F' cells, get their world position after parenting, so they still end
		// on their own map cells.
		GameObject nurLiegend = new GameObject("nurLiegend");
		nurLiegend.transform.position = new Vector3(-100, -100, 0);
		GameObject startHalter = new GameObject("Startpunkt");
		startHalter.transform.position = new Vector3(0, 0, 0) - startLokal;
		GameObject start = new GameObject("Start");
		start.transform.parent = startHalter.transform;
		start.transform.localPosition = startLokal;

		for (int r = 0; r < zeilen.Length; r++) {
			for (int s = 0; s < zeilen[r].Length; s++) {
				char z = zeilen[r][s];
				GameObject g = null;
				// Walls get a box but no Rigidbody2D, which makes them static boxes that
				// Engine.Physics pushes the blocks out of.
				if (z == '#') {
					g = new GameObject("Wand");
					g.AddComponent<BoxCollider2D>();
				}
				else if (z == 'Z') {
					g = new GameObject("Ziel");
					g.AddComponent<ZielStein>();
				}
				else if (z == 'F') {
					g = new GameObject("nurLiegendFeld");
					g.transform.parent = nurLiegend.transform;
				}
				else if (z >= '1' && z <= '5') {
					g = new GameObject("Schalter" + z);
					if (z == '1') g.AddComponent<schalterAusloeser>();
					else if (z == '2') g.AddComponent<schalterAusloeser2>();
					else if (z == '3') g.AddComponent<schalterAusleoser3>();
					else if (z == '4') g.AddComponent<schalterAusloeser4>();
					else g.AddComponent<schalterausloeser5>();
				}
				else if (z >= 'a' && z <= 'e') {
					// Maps 'a'..'e' to 1..5; for example, 'c' gives ausgeloester3, the stone of
					// Schalter3. A kinematic body still counts as a static box in Engine.Physics,
					// so a closed stone blocks like a wall until its collider is disabled.
					g = new GameObject("ausgeloester" + (z - 'a' + 1));
					g.AddComponent<Rigidbody2D>().isKinematic = true;
					g.AddComponent<BoxCollider2D>();
					g.AddComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1);
				}
				if (g != null) g.transform.position = Zelle(s, r);
			}
		}

		// The three block forms: hochkant covers one cell; liegend2's 2x1 box, shifted half a cell
		// right, covers its cell and the one to the right; liegend3 covers its cell and the one
		// above.
		Stein("hochkant", new Vector2(1, 1), new Vector2(0, 0));
		Stein("liegend2", new Vector2(2, 1), new Vector2(0.5f, 0));
		Stein("liegend3", new Vector2(1, 2), new Vector2(0, 0.5f));
		Ansicht("hochkant3d");
		Ansicht("liegend3d");
		new GameObject("Main Camera");
		Textfeld("Zuege", "");
		Textfeld("Zeit", "");
		Startmenue();
		new GameObject("Spiel").AddComponent<Bewegung>();
	}

	/// <summary>
	/// For example, in Lvl1 'S' is at column 1, row 3, so 'Z' at column 7, row 3 gives (6, 0, 0),
	/// and a cell one row higher has y = 1.
	/// </summary>
	static Vector3 Zelle(int spalte, int zeile) { return new Vector3(spalte - startSpalte, startZeile - zeile, 0); }

	static void Stein(string name, Vector2 groesse, Vector2 versatz) {
		GameObject g = new GameObject(name);
		g.AddComponent<Rigidbody2D>();
		BoxCollider2D b = g.AddComponent<BoxCollider2D>();
		b.size = groesse;
		b.offset = versatz;
	}

	static void Ansicht(string name) {
		GameObject g = new GameObject(name);
		for (int i = 0; i < 2; i++) {
			GameObject bild = new GameObject(name + "Bild");
			bild.transform.parent = g.transform;
			bild.AddComponent<SpriteRenderer>();
		}
	}

	static Text Textfeld(string name, string text) {
		Text t = new GameObject(name).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// The map with the block's cells as '@' and opened stones as floor.
	public static string Bild() {
		// A cell becomes '@' when its centre lies strictly inside a block's box: liegend2 at (1,
		// 0) marks x = 1 and x = 2, where |d.x - 0.5| is 0.5, under the half width 1.
		string bild = "";
		for (int r = 0; r < karte.Length; r++) {
			for (int s = 0; s < karte[r].Length; s++) {
				char z = karte[r][s];
				// A stone whose collider is disabled shows as floor; every 'a'..'e' on the map
				// needs its ausgeloester object for Find.
				if (z >= 'a' && z <= 'e' && !GameObject.Find("ausgeloester" + (z - 'a' + 1)).GetComponent<BoxCollider2D>().enabled) z = '.';
				foreach (string name in new string[] { "hochkant", "liegend2", "liegend3" }) {
					BoxCollider2D b = GameObject.Find(name).GetComponent<BoxCollider2D>();
					Vector3 d = Zelle(s, r) - b.transform.position;
					if (Math.Abs(d.x - b.offset.x) < b.size.x / 2 && Math.Abs(d.y - b.offset.y) < b.size.y / 2) z = '@';
				}
				bild += z;
			}
			bild += "\n";
		}
		return bild;
	}
}

public static class Program {
	static string[] tasten = { "Left", "Right", "Up", "Down", "Cancel" };

	public static void Main() {
		Szenen.Anmelden();
		Engine.Load("Startmenue");
		Zeigen();
		Stopwatch uhr = Stopwatch.StartNew();
		string zeile;
		while (Application.isPlaying && (zeile = Console.ReadLine()) != null) {
			zeile = zeile.Trim();
			string taste = null, klick = null;
			// Button names are checked first, then a button label drawn in the last frame, then
			// the menu scripts, which run only in Startmenue.
			if (Array.IndexOf(tasten, zeile) >= 0) taste = zeile;
			else if (Engine.drawn.Contains("[" + zeile + "]")) klick = zeile;
			else if (Application.loadedLevelName == "Startmenue" && Szenen.menue.ContainsKey(zeile)) Szenen.menue[zeile]();
			else {
				Console.WriteLine("Eingabe: Left, Right, Up, Down, Cancel, ein Knopf [..] des Fensters, im Startmenue: " + string.Join(", ", Szenen.menue.Keys));
				// The stopwatch is not restarted here, so time spent on a rejected line is added
				// to the next frame.
				continue;
			}
			Engine.Frame(Sekunden(uhr), taste, klick);
			// The second frame carries no input, so a press or click is seen once; it also starts
			// and draws a scene loaded at the end of the first frame.
			Engine.Frame(Sekunden(uhr), null, null);
			Zeigen();
		}
	}

	static float Sekunden(Stopwatch uhr) {
		float s = (float)uhr.Elapsed.TotalSeconds;
		uhr.Restart();
		return s;
	}

	static void Zeigen() {
		Console.WriteLine("===== " + Application.loadedLevelName);
		if (Application.loadedLevelName != "Startmenue") Console.Write(Szenen.Bild());
		foreach (GameObject g in Engine.objects) {
			Text t = g.GetComponent<Text>();
			if (t != null) Console.WriteLine(g.name + ": " + t.text);
		}
		foreach (string s in Engine.drawn) Console.WriteLine(s);
		if (Application.loadedLevelName == "Startmenue") Console.WriteLine("Menü: " + string.Join(", ", Szenen.menue.Keys));
	}
}
