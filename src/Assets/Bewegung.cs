/*
 * Drives a block-rolling puzzle in which one piece appears as one of three objects: standing
 * "hochkant", or lying "liegend2" or "liegend3". Each arrow key parks the current object at (-50,
 * 0) and places another one next to the old cell. Start reads the stored highscores from UI texts,
 * detects the level from the Start marker and sets the moves and time. Update then syncs sprites
 * and camera, counts down time, checks the goal, undoes blocked moves and calls Bewegen. OnGUI
 * draws the win, pause and game-over windows, whose buttons load scenes.
 */
using UnityEngine;
using UnityEngine.UI;


public class Bewegung : MonoBehaviour {

	/// <summary>
	/// Which object is the active piece: 1 standing (hochkant), 2 liegend2 (reached from standing
	/// by Left or Right), 3 liegend3 (reached by Up or Down); Update picks the visible sprite set
	/// from it.
	/// </summary>
	public int spielSteinInt;
	/// <summary>
	/// altspielSteinInt and alteposition hold the state and position from just before the last
	/// move, so a blocked move can be undone by restoring them.
	/// </summary>
	public int altspielSteinInt;
	public Vector2 alteposition;
	/// <summary>
	/// Position of the Start marker, where the standing piece is placed in Start.
	/// </summary>
	public Vector2 p;
	/// <summary>
	/// Where the last move put the new current piece; if its Rigidbody2D is later found anywhere
	/// else, Update treats the move as blocked and rolls it back.
	/// </summary>
	public Vector2 neuePosition;

	private GameObject auswahl;
	private GameObject blocker;

	private GameObject hochkant3d;
	private GameObject liegend3d;
	private SpriteRenderer[] hochkantSprites;
	private SpriteRenderer[] liegendSprites;

	/// <summary>
	/// Object that was current before the last move; the rollback puts it back at alteposition.
	/// When a lying piece only slides, this is the same object as the current one.
	/// </summary>
	public GameObject vorherigerStein;
	public GameObject hochkantStein;
	private GameObject spiel2;
	public bool wand;
	public bool newHighscore;
 

	private int lvl;

	private bool quitRequested;
	private bool pEscape;
	private bool zielErreicht;
	/// <summary>
	/// 250 by 100 pixels, centred horizontally, with its top 25 pixels above the screen's middle;
	/// all three windows use it.
	/// </summary>
	private Rect _quitWindowRect = new Rect(Screen.width/2-125, Screen.height/2-25, 250, 100);

	private Button btHauptmenu;
	


	/// <summary>
	/// Remaining moves and seconds; Start replaces both per level, so 100/100 remains only when the
	/// level is not recognised.
	/// </summary>
	private int spielZuege = 100;
	private float timeLeft = 100.0f;

	/// <summary>
	/// Best score per level, read from and written back to the UI texts High1 to High3.
	/// </summary>
	public int highscore1;
	public int highscore2;
	public int highscore3;
	public int score;


	/// <summary>
	/// The object currently in play; the camera follows it and the wall and goal checks test it.
	/// </summary>
	public GameObject aktuellerStein {
		get;
		set;
	}

	/// <summary>
	/// Score is remaining whole seconds times remaining moves, e.g. 80.4 s and 95 moves give 80 *
	/// 95 = 7600. Only a score strictly above the level's stored best replaces it and rewrites its
	/// text. Runs on every GUI pass of the win window, while timeScale is 0 and timeLeft no longer
	/// changes.
	/// </summary>
	private void HighscoreBerechnen ()
	{
		score = Mathf.RoundToInt(timeLeft) * spielZuege;
		if (lvl == 1) {
			if (score > highscore1) {
				newHighscore = true;
				highscore1 = score;
				GameObject.Find("High1").GetComponent<Text>().text = highscore1.ToString ();
			}
			
		}
		else if (lvl == 2) {
			if (score > highscore2) {
				newHighscore = true;
				highscore2 = score;
				GameObject.Find("High2").GetComponent<Text>().text = highscore2.ToString ();
			}
					
		}
		else if (lvl == 3) {
			if (score > highscore3) {
				newHighscore = true;
				highscore3 = score;
				GameObject.Find("High3").GetComponent<Text>().text = highscore3.ToString ();
			}
			
		}
	}

	/// <summary>
	/// Counts down by the scaled frame time, so it stands still while timeScale is 0; dropping
	/// below zero raises game over.
	/// </summary>
	private void TimeLeft()
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft < 0.0f) {
			quitRequested = true;
		}

	}


	public GameObject hochKantStein {
		get { return hochkantStein; }
		set { hochkantStein = value; }
	}

	/// <summary>
	/// Setting timeScale to 0 freezes the countdown while the win or pause window is open; the
	/// game-over window leaves timeScale as it is.
	/// </summary>
	private void OnGUI()
	{
		if (zielErreicht){
			Time.timeScale = 0;
			GUI.Window ( 1, _quitWindowRect, WinWindowFunction, "Gewonnen");
		}

		if (pEscape){
			Time.timeScale = 0;
			GUI.Window ( 1, _quitWindowRect, QuitWindowFunction, "Pause");
			
		}

		if (quitRequested){

			GUI.Window ( 1, _quitWindowRect, QuitWindowFunction, "Game Over!");
			
		}
	}

	/// <summary>
	/// Used by both pause and game over: restart reloads the current level's scene (no button
	/// effect if lvl is not 1 to 3), and main menu loads Startmenue.
	/// </summary>
	private void QuitWindowFunction(int id)
		{
			if (GUI.Button (new Rect (10, 30, 100, 30), "neu Starten")) {
			if (lvl==1){
				Application.LoadLevel("Lvl1");
				}
			else if (lvl==2){
				Application.LoadLevel("Lvl2");
				}
			else if (lvl==3){
				Application.LoadLevel("Lvl3");
				}
			}
		
			if (GUI.Button (new Rect (120, 30, 100, 30), "Hauptmenü")) {
				Application.LoadLevel("Startmenue");
			}

		}

	/// <summary>
	/// Once newHighscore is set it stays true, so later passes show only the score; otherwise the
	/// label adds the stored best. Levels 1 and 2 also offer a button for the next level.
	/// </summary>
	private void WinWindowFunction(int id)
		{
		HighscoreBerechnen();
		
		if (newHighscore) {
			Debug.Log("hallo");
			GUI.Label(new Rect(10, 80, 200, 30),"Score: " + score);
			
			}
		else if (lvl==1){
			GUI.Label(new Rect(10, 80, 200, 30),"Score: " + score + " Highscore: "+highscore1);
			GameObject.Find("High1").GetComponent<Text>().text = highscore1.ToString ();
			}

		else if (lvl==2){
			GUI.Label(new Rect(10, 80, 200, 30),"Score: " + score + " Highscore: "+highscore2);
			GameObject.Find("High2").GetComponent<Text>().text = highscore2.ToString ();
			}

		else if (lvl==3){
			GUI.Label(new Rect(10, 80, 200, 30),"Score: " + score + " Highscore: "+highscore3);
			GameObject.Find("High3").GetComponent<Text>().text = highscore3.ToString ();
			}


		if (GUI.Button (new Rect (10, 20, 100, 30), "neu Starten")) {
			if (lvl==1){
				Application.LoadLevel("Lvl1");
				}
			else if (lvl==2){
				Application.LoadLevel("Lvl2");
				}
			else if (lvl==3){
				Application.LoadLevel("Lvl3");
				}
			}

		
		if (GUI.Button (new Rect (120, 20, 100, 30), "Hauptmenü")) {
			Application.LoadLevel("Startmenue");
		}

		if (lvl==1){
			if (GUI.Button (new Rect (60, 50, 100, 30), "Level 2")) {
				Application.LoadLevel("Lvl2");
			}
		}


		if (lvl==2){
			if (GUI.Button (new Rect (60, 50, 100, 30), "Level 3")) {
				Application.LoadLevel("Lvl3");
			}
		}
		
	}


	/// <summary>
	/// Start overrides this whenever the Start marker matches one of the three known positions.
	/// </summary>
	public void SetLvl(int level){
		lvl = level;
	}
	
	
	/// <summary>
	/// int.Parse throws unless each High text holds a plain integer.
	/// </summary>
	void Start () {
		highscore1 = int.Parse(GameObject.Find("High1").GetComponent<Text>().text);
		highscore2 = int.Parse(GameObject.Find("High2").GetComponent<Text>().text);
		highscore3 = int.Parse(GameObject.Find("High3").GetComponent<Text>().text);
		newHighscore = false;
		hochkant3d = GameObject.Find ("hochkant3d");
		liegend3d = GameObject.Find ("liegend3d");
		hochkantSprites = hochkant3d.GetComponentsInChildren<SpriteRenderer> (); 
		liegendSprites = liegend3d.GetComponentsInChildren<SpriteRenderer> (); 
		
		// Starts with the standing sprite set shown; both parents need at least two
		// SpriteRenderers among their children, or the indexing fails.
		for (int i=0; i<2;i++){
			hochkantSprites [i].enabled = true;
			liegendSprites [i].enabled = false;
		}

		pEscape = false;
		quitRequested = false;
		hochkantStein = GameObject.Find ("hochkant");
		wand = false;
		spielSteinInt = 1;
		// The lying pieces start parked at (-50, 0), off the board, so only the standing piece is
		// in play.
		GameObject.Find ("liegend3").GetComponent<Transform> ().position = new Vector2 (-50, 0);
		GameObject.Find ("liegend2").GetComponent<Transform> ().position = new Vector2 (-50, 0);

		// Startposition damit Spielsteine nicht schon auf Startpunkt liegen
		p = GameObject.Find("Start").GetComponent<Transform>().position;
		GameObject.Find("hochkant").GetComponent<Transform> ().position = new Vector2 (p.x, p.y);
		aktuellerStein = GameObject.Find ("hochkant");
		neuePosition = GameObject.Find ("hochkant").GetComponent<Rigidbody2D> ().position;

		// The level is known only from the exact local position of the Start marker; any other
		// position leaves lvl as it was and keeps the 100/100 defaults.
		if (GameObject.Find("Start").GetComponent<Transform>().localPosition == new Vector3(-1f, 0f, 0f)){
			lvl=1;
		}
		else if (GameObject.Find("Start").GetComponent<Transform>().localPosition == new Vector3(1f, 3f, 0f)){
			lvl=2;
		}
		else if (GameObject.Find("Start").GetComponent<Transform>().localPosition == new Vector3(-8.787f, 23.41f, 0f)){
			lvl=3;
		}

		// Moves and seconds per level: 120/120, 200/120 and 400/180.
		if (lvl == 1) {
			spielZuege = 120;
			timeLeft = 120.0f;
		}

		else if (lvl == 2) {
			spielZuege = 200;
			timeLeft = 120.0f;
		}

		else if (lvl == 3){
			spielZuege = 400;
			timeLeft = 180.0f;
		}
		 
	}
	
	// Update is called once per frame
	void Update () {
		// Every frame shows either the standing or the lying sprite set, matching spielSteinInt.
		if (spielSteinInt == 1) {
			for (int i=0; i<2;i++){
				hochkantSprites [i].enabled = true;
				liegendSprites [i].enabled = false;
			}
		}

		if (spielSteinInt != 1) {
			for (int i=0; i<2;i++){
				hochkantSprites [i].enabled = false;
				liegendSprites [i].enabled = true;
			}
		}

		// Running out of moves ends the game and freezes time; Bewegen also refuses input once
		// spielZuege is below 1.
		if (spielZuege < 1) {
			quitRequested = true;
			Time.timeScale = 0;
		}

		
		// Camera follows the current piece, 10 units behind it on z.
		GameObject.Find ("Main Camera").GetComponent<Transform> ().position = new Vector3 (aktuellerStein.GetComponent<Transform>().position.x, aktuellerStein.GetComponent<Transform>().position.y, aktuellerStein.GetComponent<Transform>().position.z-10);
	

		// Escape toggles pause; in the frame it is pressed, the rest of the update, including
		// movement, is skipped.
		if (Input.GetButtonDown ("Cancel")) {
			pEscape = !pEscape;
			
			if (Time.timeScale == 1) {
				Time.timeScale = 0;
			}
			else {
				Time.timeScale = 1;
			}
		}
		else {
			GameObject.Find ("Zuege").GetComponent<Text> ().text = spielZuege.ToString ();
			TimeLeft ();
			if (timeLeft > 0.0f) {
				GameObject.Find ("Zeit").GetComponent<Text> ().text = Mathf.RoundToInt (timeLeft)+"s";
			}

			// Only the standing piece wins: the goal counts when hochkant sits exactly on Ziel.
			if (hochkantStein.GetComponent<Transform>().position == GameObject.Find ("Ziel").GetComponent<Transform> ().position) {
				zielErreicht = true;

			}
			// Wenn man an die Wand fährt geht der Stein 1 zurück
			if (aktuellerStein.GetComponent<Rigidbody2D> ().position != neuePosition) {
				// Rollback restores the old state, parks the current object, puts the previous one
				// back at alteposition, makes it current, then rounds all three pieces to
				// whole-number positions. Example: standing at (5,5), Left puts liegend2 at (3,5);
				// if it is pushed off (3,5), hochkant returns to (5,5).
				wand=true;
				spielSteinInt = altspielSteinInt;		
				aktuellerStein.GetComponent<Rigidbody2D> ().position = new Vector2 (-50, 0);
				vorherigerStein.GetComponent<Rigidbody2D> ().position = alteposition;
				aktuellerStein = vorherigerStein;
				PositionAnpassen (GameObject.Find ("hochkant"));
				PositionAnpassen (GameObject.Find ("liegend2"));
				PositionAnpassen (GameObject.Find ("liegend3"));
			}

			// Wenn der hochkant stein auf einen liegenden stehen bleiben muss geht der aktuelle stein zurück
			if (aktuellerStein == this.hochkantStein) {
				// GetComponentsInChildren also returns nurLiegend's own transform; if the standing
				// piece shares a position with any of them, the same rollback as for walls runs.
				foreach (Transform t in GameObject.Find("nurLiegend").GetComponentsInChildren<Transform>()) {
					if (t.position == aktuellerStein.GetComponent<Transform>().position) {
						spielSteinInt = altspielSteinInt;
						aktuellerStein.GetComponent<Rigidbody2D>().position = new Vector2(-50, 0);
						vorherigerStein.GetComponent<Rigidbody2D>().position = alteposition;
						aktuellerStein = vorherigerStein;
						PositionAnpassen(GameObject.Find ("hochkant"));
						PositionAnpassen(GameObject.Find ("liegend2"));
						PositionAnpassen(GameObject.Find ("liegend3"));
						
					}
				}
			}
			wand=false;
			Bewegen ();
		}
	}

	/// <summary>
	/// Each arrow press costs one move, even if Update rolls it back later. A move saves
	/// altspielSteinInt and alteposition, moves objects by Transform, records neuePosition from the
	/// new piece and sets aktuellerStein and vorherigerStein for a possible rollback. While play
	/// continues, timeScale is set back to 1.
	/// </summary>
	void Bewegen(){
			if (!pEscape && spielZuege > 0 && !zielErreicht && !quitRequested) {
				Time.timeScale = 1;
				
				if (Input.GetButtonDown ("Left")) {
					spielZuege--;

					//spielSteinInt == 1 (hochkant)
					if (spielSteinInt == 1) {
						altspielSteinInt = 1;
						alteposition = GameObject.Find ("hochkant").GetComponent<Transform> ().position;
						GameObject.Find ("hochkant").GetComponent<Transform> ().position = new Vector2 (-50, 0);
						GameObject.Find ("liegend2").GetComponent<Transform> ().position = new Vector2 (alteposition.x - 2, alteposition.y);
						neuePosition = GameObject.Find ("liegend2").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("liegend2");
						vorherigerStein = GameObject.Find ("hochkant");
					}

					//spielSteinInt == 2 (liegend2)
					if (spielSteinInt == 2) {
						altspielSteinInt = 2;
						alteposition = GameObject.Find ("liegend2").GetComponent<Transform> ().position;
						GameObject.Find ("liegend2").GetComponent<Transform> ().position = new Vector2 (-50, 0);
						GameObject.Find ("hochkant").GetComponent<Transform> ().position = new Vector2 (alteposition.x - 1, alteposition.y);
						neuePosition = GameObject.Find ("hochkant").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("hochkant");
						vorherigerStein = GameObject.Find ("liegend2");
					}

					//spielSteinInt == 3 (liegend3)
					if (spielSteinInt == 3) {
						// liegend3 only slides one cell left and stays current, so spielSteinInt
						// stays 3.
						altspielSteinInt = 3;
						alteposition = GameObject.Find ("liegend3").GetComponent<Transform> ().position;
						GameObject.Find ("liegend3").GetComponent<Transform> ().position = new Vector2 (alteposition.x - 1, alteposition.y);
						neuePosition = GameObject.Find ("liegend3").GetComponent<Transform> ().position;
						aktuellerStein = GameObject.Find ("liegend3");
						vorherigerStein = GameObject.Find ("liegend3");
					}

					// The state changes only after the three blocks, so just one of them runs per
					// press.
					if (spielSteinInt == 1) {
						spielSteinInt = 2;
					}
					else if (spielSteinInt == 2) {
						spielSteinInt = 1;
					}
				}

				if (Input.GetButtonDown ("Up")) {
					spielZuege--;

					//spielSteinInt == 1 (hochkant)
					if (spielSteinInt == 1) {
						altspielSteinInt = 1;
						alteposition = GameObject.Find ("hochkant").GetComponent<Transform> ().position;
						GameObject.Find ("hochkant").GetComponent<Transform> ().position = new Vector2 (-50, 0);
						GameObject.Find ("liegend3").GetComponent<Transform> ().position = new Vector2 (alteposition.x, alteposition.y + 1);
						neuePosition = GameObject.Find ("liegend3").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("liegend3");
						vorherigerStein = GameObject.Find ("hochkant");
					}

					//spielSteinInt == 2 (liegend2)
					if (spielSteinInt == 2) {
						altspielSteinInt = 2;
						alteposition = GameObject.Find ("liegend2").GetComponent<Transform> ().position;
						GameObject.Find ("liegend2").GetComponent<Transform> ().position = new Vector2 (alteposition.x, alteposition.y + 1);
						neuePosition = GameObject.Find ("liegend2").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("liegend2");
						vorherigerStein = GameObject.Find ("liegend2");
					}

					//spielSteinInt == 3 (liegend3)
					if (spielSteinInt == 3) {
						altspielSteinInt = 3;
						alteposition = GameObject.Find ("liegend3").GetComponent<Transform> ().position;
						GameObject.Find ("liegend3").GetComponent<Transform> ().position = new Vector2 (-50, 0);
						GameObject.Find ("hochkant").GetComponent<Transform> ().position = new Vector2 (alteposition.x, alteposition.y + 2);
						neuePosition = GameObject.Find ("hochkant").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("hochkant");
						vorherigerStein = GameObject.Find ("liegend3");
					}

					if (spielSteinInt == 1 && !wand) {
						spielSteinInt = 3;
					}
					else if (spielSteinInt == 3 && !wand) {
						spielSteinInt = 1;
					}
				}

				if (Input.GetButtonDown ("Down")) {
					spielZuege--;

					//spielSteinInt == 1 (hochkant)
					if (spielSteinInt == 1) {
						altspielSteinInt = 1;
						alteposition = GameObject.Find ("hochkant").GetComponent<Transform> ().position;
						GameObject.Find ("hochkant").GetComponent<Transform> ().position = new Vector2 (-50, 0);
						GameObject.Find ("liegend3").GetComponent<Transform> ().position = new Vector2 (alteposition.x, alteposition.y - 2);
						neuePosition = GameObject.Find ("liegend3").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("liegend3");
						vorherigerStein = GameObject.Find ("hochkant");
					}

					//spielSteinInt == 2 (liegend2)
					if (spielSteinInt == 2) {
						altspielSteinInt = 2;
						alteposition = GameObject.Find ("liegend2").GetComponent<Transform> ().position;
						GameObject.Find ("liegend2").GetComponent<Transform> ().position = new Vector2 (alteposition.x, alteposition.y - 1);
						neuePosition = GameObject.Find ("liegend2").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("liegend2");
						vorherigerStein = GameObject.Find ("liegend2");
					}

					//spielSteinInt == 3 (liegend3)
					if (spielSteinInt == 3) {
						altspielSteinInt = 3;
						alteposition = GameObject.Find ("liegend3").GetComponent<Transform> ().position;
						GameObject.Find ("liegend3").GetComponent<Transform> ().position = new Vector2 (-50, 0);
						GameObject.Find ("hochkant").GetComponent<Transform> ().position = new Vector2 (alteposition.x, alteposition.y - 1);
						neuePosition = GameObject.Find ("hochkant").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("hochkant");
						vorherigerStein = GameObject.Find ("liegend3");
					}

					if (spielSteinInt == 1 && !wand) {
						spielSteinInt = 3;
					}
					else if (spielSteinInt == 3 && !wand) {
						spielSteinInt = 1;
					}
				}

				if (Input.GetButtonDown ("Right")) {
					spielZuege--;

					//spielSteinInt == 1 (hochkant)
					if (spielSteinInt == 1) {
						altspielSteinInt = 1;
						alteposition = GameObject.Find ("hochkant").GetComponent<Transform> ().position;
						GameObject.Find ("hochkant").GetComponent<Transform> ().position = new Vector2 (-50, 0);
						GameObject.Find ("liegend2").GetComponent<Transform> ().position = new Vector2 (alteposition.x + 1, alteposition.y);
						neuePosition = GameObject.Find ("liegend2").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("liegend2");
						vorherigerStein = GameObject.Find ("hochkant");
					}

					//spielSteinInt == 2 (liegend2)
					if (spielSteinInt == 2) {
						altspielSteinInt = 2;
						alteposition = GameObject.Find ("liegend2").GetComponent<Transform> ().position;
						GameObject.Find ("liegend2").GetComponent<Transform> ().position = new Vector2 (-50, 0);
						GameObject.Find ("hochkant").GetComponent<Transform> ().position = new Vector2 (alteposition.x + 2, alteposition.y);
						neuePosition = GameObject.Find ("hochkant").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("hochkant");
						vorherigerStein = GameObject.Find ("liegend2");
					}

					//spielSteinInt == 3 (liegend3)
					if (spielSteinInt == 3) {
						altspielSteinInt = 3;
						alteposition = GameObject.Find ("liegend3").GetComponent<Transform> ().position;
						GameObject.Find ("liegend3").GetComponent<Transform> ().position = new Vector2 (alteposition.x + 1, alteposition.y);
						neuePosition = GameObject.Find ("liegend3").GetComponent<Rigidbody2D> ().position;
						aktuellerStein = GameObject.Find ("liegend3");
						vorherigerStein = GameObject.Find ("liegend3");
					}

					if (spielSteinInt == 1 && !wand) {
						spielSteinInt = 2;
					}
					else if (spielSteinInt == 2 && !wand) {
						spielSteinInt = 1;
					}
				}
			}
		}

		/// <summary>
		/// Rounds the Rigidbody2D position to whole numbers and writes it to the Transform,
		/// snapping a piece back onto the grid after a rollback; a parked piece stays at (-50, 0).
		/// </summary>
		void PositionAnpassen(GameObject anzupassen){
			int x, y;

			x = Mathf.RoundToInt (anzupassen.GetComponent<Rigidbody2D> ().position.x);
			y = Mathf.RoundToInt (anzupassen.GetComponent<Rigidbody2D> ().position.y);

			anzupassen.GetComponent<Transform> ().position = new Vector2 (x, y);
		}
	}
