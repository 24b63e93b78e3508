// Tests of what a player does: scenes built by the host's own scene code (example/), frames run through the stand-in.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives the real scene code through Engine.Frame with one-second frames and checks
/// positions, Text fields and GUI output.
/// </summary>
public class SpielTests {
	// Loads a scene as the host does, Lvl1 with a map of the test's own if one is given, and runs its first frame.
	static void Laden(string szene, params string[] karte) {
		// Clears even objects kept by DontDestroyOnLoad and resets static values an earlier test
		// may have changed, such as isPlaying after spielVerlassen.
		Engine.objects.Clear();
		Time.timeScale = 1;
		Application.isPlaying = true;
		Szenen.Anmelden();
		// Replaces Lvl1 after Anmelden, so a later LoadLevel of Lvl1 also builds the test's map;
		// Start keeps Lvl1's local position.
		if (karte.Length > 0) Engine.scenes["Lvl1"] = () => Szenen.Level(new Vector3(-1, 0, 0), karte);
		Engine.Load(szene);
		// Runs Start of the scene's scripts; Zeit then shows one second less, such as 119s in
		// Lvl1.
		Engine.Frame(1, null, null);
	}

	// One typed line of the host: a frame with the input, then one without; each frame lasts a second.
	static void Zug(string tasten) {
		foreach (string taste in tasten.Split(' ')) {
			Engine.Frame(1, taste, null);
			Engine.Frame(1, null, null);
		}
	}

	static void Klick(string knopf) {
		// Fails unless the button was drawn in the last frame, as in the host only drawn buttons
		// can be clicked.
		Assert.Contains("[" + knopf + "]", Engine.drawn);
		Engine.Frame(1, null, knopf);
		Engine.Frame(1, null, null);
	}

	static Bewegung Spiel { get { return GameObject.Find("Spiel").GetComponent<Bewegung>(); } }
	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void RollenInJedeRichtung() {
		Laden("Lvl1", "#########", "#.......#", "#.......#", "#.......#", "#....S.Z#", "#########");
		// Each entry gives the key, the block expected to be active and its position; the camera
		// must follow at z -10 and the move counter drop by one from 120.
		string[] zuege = {
			"Left liegend2 -2 0", "Left hochkant -3 0", "Right liegend2 -2 0", "Right hochkant 0 0",
			"Up liegend3 0 1", "Up hochkant 0 3", "Down liegend3 0 1", "Down hochkant 0 0",
			"Right liegend2 1 0", "Up liegend2 1 1", "Down liegend2 1 0", "Left hochkant 0 0",
			"Up liegend3 0 1", "Right liegend3 1 1", "Left liegend3 0 1", "Down hochkant 0 0" };
		int rest = 120;
		foreach (string z in zuege) {
			string[] t = z.Split(' ');
			Zug(t[0]);
			Vector3 p = new Vector3(int.Parse(t[2]), int.Parse(t[3]), 0);
			Assert.Equal(t[1], Spiel.aktuellerStein.name);
			Assert.Equal(p, Position(t[1]));
			Assert.Equal(new Vector3(p.x, p.y, -10), Position("Main Camera"));
			Assert.Equal((--rest).ToString(), Text("Zuege"));
		}
	}

	[Fact]
	public void WandNimmtDenZugZurueck() {
		Laden("Lvl1");
		Zug("Down");
		Assert.Equal(1, Spiel.spielSteinInt);
		Assert.Equal(new Vector3(0, 0, 0), Position("hochkant"));
		Zug("Right Down");
		Assert.Equal(2, Spiel.spielSteinInt);
		Assert.Equal("liegend2", Spiel.aktuellerStein.name);
		Assert.Equal(new Vector3(1, 0, 0), Position("liegend2"));
		// The move into the wall still counts: three keys leave 117 of 120.
		Assert.Equal("117", Text("Zuege"));
	}

	[Fact]
	public void NurLiegendAufZerbrechlichenFeldern() {
		// The 'F' cells at columns 3 and 4 lie at x = 2 and 3; after the second Right the block is
		// expected still lying at (1, 0).
		Laden("Lvl1", "########", "#S.FF.Z#", "########");
		Zug("Right");
		Assert.Equal("liegend2", Spiel.aktuellerStein.name);
		Zug("Right");
		Assert.Equal(2, Spiel.spielSteinInt);
		Assert.Equal("liegend2", Spiel.aktuellerStein.name);
		Assert.Equal(new Vector3(1, 0, 0), Position("liegend2"));
	}

	[Fact]
	public void SchalterOeffnenIhrenStein() {
		Laden("Lvl3");
		// Switch i lies at x = 3i and its stone at 3i + 1: one Right lays the block over 3i - 2
		// and 3i - 1, the next stands it on the switch, which must open stones 1 to i.
		for (int i = 1; i <= 5; i++) {
			Zug("Right");
			Assert.Equal(new Vector3(3 * i - 2, 0, 0), Position(Spiel.aktuellerStein.name));
			Zug("Right");
			for (int k = 1; k <= 5; k++) {
				GameObject stein = GameObject.Find("ausgeloester" + k);
				Assert.Equal(k <= i, !stein.GetComponent<BoxCollider2D>().enabled);
				Assert.Equal(k <= i, stein.GetComponent<SpriteRenderer>().color.Equals(Color.white));
			}
		}
		// After the fifth switch at x = 15, the block lies over 16 and 17, beside Z at 18.
		Zug("Right");
		Assert.Equal("liegend2", Spiel.aktuellerStein.name);
		Assert.Equal(new Vector3(16, 0, 0), Position("liegend2"));
	}

	[Fact]
	public void ZielGewinntUndHaeltDenHighscore() {
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Laden("Startmenue");
		Szenen.menue["StartLvl1"]();
		// The first frame runs the menu script and loads the level it asks for at the frame's end;
		// the second starts that level.
		Engine.Frame(1, null, null);
		Engine.Frame(1, null, null);
		Zug("Right Right Right Right");
		Assert.Contains("== Gewonnen ==", Engine.drawn);
		// Score is seconds times moves left: two one-second frames per key leave 119 - 8 = 111 s,
		// and four moves leave 116, giving 12876.
		Assert.Contains("Score: " + 111 * 116, Engine.drawn);
		Assert.Contains("Ziel erreicht", log.ToString());
		Klick("Hauptmenü");
		Assert.Equal("Startmenue", Application.loadedLevelName);
		Assert.Equal("12876", Text("High1"));
		Szenen.menue["StartLvl1"]();
		Engine.Frame(1, null, null);
		Engine.Frame(1, null, null);
		Zug("Down Right Right Right Right");
		// Down into the wall costs a move, so 110 s times 115 moves stays below the kept
		// highscore.
		Assert.Contains("Score: " + 110 * 115 + " Highscore: 12876", Engine.drawn);
		Assert.Equal("12876", Text("High1"));
		Klick("neu Starten");
		Assert.Equal("120", Text("Zuege"));
		Zug("Right Right Right Right");
		Klick("Level 2");
		Assert.Equal("Lvl2", Application.loadedLevelName);
		Zug("Up Right Right Right Right Right Right Down");
		Klick("neu Starten");
		Zug("Down Up Right Right Right Right Right Right Down");
		Assert.Contains("Score: " + 102 * 191 + " Highscore: " + 104 * 192, Engine.drawn);
		Assert.Equal((104 * 192).ToString(), Text("High2"));
		Klick("Level 3");
		Assert.Equal("Lvl3", Application.loadedLevelName);
		Zug("Right Right Right Right Right Right Right Right Right Right Right Right");
		Klick("neu Starten");
		Zug("Down Right Right Right Right Right Right Right Right Right Right Right Right");
		Assert.Contains("Score: " + 154 * 387 + " Highscore: " + 156 * 388, Engine.drawn);
		Assert.Equal((156 * 388).ToString(), Text("High3"));
	}

	[Fact]
	public void PauseHaeltUhrUndZuege() {
		Laden("Lvl1");
		Zug("Cancel");
		Assert.Contains("== Pause ==", Engine.drawn);
		Zug("Right");
		Assert.Equal("119s", Text("Zeit"));
		Assert.Equal("hochkant", Spiel.aktuellerStein.name);
		Zug("Cancel");
		Assert.DoesNotContain("== Pause ==", Engine.drawn);
		Zug("Right");
		Assert.Equal("liegend2", Spiel.aktuellerStein.name);
		Assert.Equal("116s", Text("Zeit"));
	}

	[Fact]
	public void SpielEndetOhneZuegeOderZeit() {
		Laden("Lvl1");
		// 120 Down presses against the wall use every move; the last frame has no input.
		for (int i = 0; i <= 120; i++) Engine.Frame(0.1f, i < 120 ? "Down" : null, null);
		Assert.Contains("== Game Over! ==", Engine.drawn);
		Klick("neu Starten");
		Assert.Equal("120", Text("Zuege"));
		Assert.DoesNotContain("== Game Over! ==", Engine.drawn);
		// One frame longer than the level's time ends the game by the clock alone.
		Engine.Frame(121, null, null);
		Assert.Contains("== Game Over! ==", Engine.drawn);
		Zug("Right");
		Assert.Equal("hochkant", Spiel.aktuellerStein.name);
		Klick("Hauptmenü");
		Assert.Equal("Startmenue", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Lvl1", "120", "119s")]
	[InlineData("Lvl2", "200", "119s")]
	[InlineData("Lvl3", "400", "179s")]
	public void LevelBudgetNachStartposition(string szene, string zuege, string zeit) {
		Laden(szene);
		Assert.Equal(zuege, Text("Zuege"));
		Assert.Equal(zeit, Text("Zeit"));
	}

	[Theory]
	[InlineData("spielStart", "Lvl3", "0", true)]
	[InlineData("StartLvl1", "Lvl1", "77", true)]
	[InlineData("StartLvl2", "Lvl2", "0", true)]
	[InlineData("spielVerlassen", "Startmenue", "77", false)]
	public void Hauptmenue(string skript, string szene, string high1, bool laeuft) {
		Laden("Startmenue");
		// A changed High1 shows which menu scripts keep it: a rebuilt one reads 0 again.
		GameObject.Find("High1").GetComponent<Text>().text = "77";
		Szenen.menue[skript]();
		Engine.Frame(1, null, null);
		Engine.Frame(1, null, null);
		Assert.Equal(szene, Application.loadedLevelName);
		Assert.Equal(high1, Text("High1"));
		Assert.Equal(laeuft, Application.isPlaying);
	}
}
