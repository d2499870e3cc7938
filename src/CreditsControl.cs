using UnityEngine;

public class CreditsControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.anyKey) {
						GameObject Objeto = GameObject.FindGameObjectWithTag ("LureInformation");
						// The lure object is destroyed so that StartGame creates a fresh one.
						Destroy (Objeto);
						Application.LoadLevel ("StartScene");
				} 
	}
}
