using UnityEngine;

public class MoveToBag : MonoBehaviour {

	private Transform Bag;
	private Vector3 target_scale;

	// Use this for initialization
	void Start () {
		Bag = GameObject.FindGameObjectWithTag ("Bag").transform;
		// Disabled at start; CatchFish enables it once the fish is bagged.
		enabled = false;
		// The target is 5% of the starting scale.
		target_scale = transform.localScale * 0.05f;
	}
	
	void FixedUpdate () {

		// Set position
		transform.position = Vector3.Lerp (transform.position, Bag.position, 10 * Time.fixedDeltaTime);
	
		// Set scale
		transform.localScale = Vector3.Lerp (transform.localScale, target_scale, 5* Time.deltaTime);


		// Destroy if the object is small enough (has been completely absorbed to the bag)
		float rate = transform.localScale.magnitude / target_scale.magnitude;
		// Lerp never reaches the target, so the object is destroyed within twice it, at about 10%
		// of its starting size.
		if (rate <= 2) 
						Destroy (gameObject); 
	}

}
