using UnityEngine;

public class spielStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This scene only redirects: Lvl3 loads as soon as this object starts.
		Application.LoadLevel ("Lvl3");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
