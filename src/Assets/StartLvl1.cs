using UnityEngine;

public class StartLvl1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keep High1 alive across scene loads so that Bewegung.Start can read the stored high
		// score from it.
		Application.LoadLevel ("Lvl1");
		DontDestroyOnLoad (GameObject.Find ("High1"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
