/*
 * Each frame compares the position of "hochkant" with this object's position from Start; when they
 * are equal, "ausgeloester4" is put to sleep, its box collider is switched off and it is coloured
 * white.
 */
using UnityEngine;

public class schalterAusloeser4 : MonoBehaviour {

	public Vector3 ausloeserPos;
	private GameObject spielStein;
	private GameObject ausloeseStein;
	// Use this for initialization
	void Start () {
		ausloeserPos = GetComponent<Transform> ().position;
	}
	
	// Update is called once per frame
	void Update () {
		 spielStein = GameObject.Find ("hochkant");

		if (spielStein.GetComponent<Transform>().position == ausloeserPos) {
			ausloeseStein = GameObject.Find ("ausgeloester4");
			ausloeseStein.GetComponent<Rigidbody2D>().Sleep();
			ausloeseStein.GetComponent<BoxCollider2D>().enabled = false; 
			ausloeseStein.GetComponent<SpriteRenderer> ().color = Color.white;
		}


	
	}
}
