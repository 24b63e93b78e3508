using UnityEngine;

public class ZielStein : MonoBehaviour {

	public Vector3 zielposition;
	private GameObject zielStein;

	// Use this for initialization
	void Start () {
		zielposition = GetComponent<Transform> ().position;
	}
	
	// Update is called once per frame
	void Update () {
		 zielStein = GameObject.Find ("hochkant");

		if (zielStein.GetComponent<Transform>().position == zielposition) {
			Debug.Log ("Ziel erreicht");
		}
	}
}
