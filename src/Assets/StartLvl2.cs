using UnityEngine;

public class StartLvl2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This scene only redirects: Lvl2 loads as soon as this object starts.
		Application.LoadLevel ("Lvl2");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
