/*
 * Ends the stage through the GameController-tagged object whenever something tagged Lure enters
 * this object's trigger collider.
 */
using UnityEngine;

public class ReelOrigin : MonoBehaviour {

    private GameController gameController;

	// Use this for initialization
	void Start () {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();	
	}
	
	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Lure")
            gameController.EndStage();
    }
}
