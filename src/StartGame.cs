/*
 * Creates the "LureInformation" object from the prefab if none exists yet, and loads the Aquarium
 * level on a left click in the left half of the screen while a collider is under the cursor.
 */
using UnityEngine;


public class StartGame : MonoBehaviour {

	public GameObject LureInfo_prefab;

	void Start () {
		if (GameObject.FindGameObjectWithTag ("LureInformation") == null)
						Instantiate (LureInfo_prefab);
	}

	// Update is called once per frame
	void Update () {

		RaycastHit objInfo = new RaycastHit ();
		Ray mouse_position = Camera.main.ScreenPointToRay (Input.mousePosition);

		if (Physics.Raycast(mouse_position, out objInfo)) {
			
			if (Input.GetMouseButtonDown(0)){
				Vector3 position = Input.mousePosition;
				if(position.x < Screen.width/2)
					Application.LoadLevel ((Level.Aquarium).ToString());
			}
		}

	}
}
