using UnityEngine;

public class ZielStein : MonoBehaviour {

	public Vector3 zielposition;
	private GameObject spielStein;

	// Use this for initialization
	void Start () {
		zielposition = GetComponent<Transform> ().position;
	}
	
	// Update is called once per frame
	void Update () {
		 spielStein = GameObject.Find ("hochkant");

		// Only the upright piece is checked, and the message is logged every frame it stays here.
		if (spielStein.GetComponent<Transform>().position == zielposition) {
			Debug.Log ("Ziel erreicht");
		}
	}
}
