using UnityEngine;


public class Bubble : MonoBehaviour {
		private LureInfo 			Info;
		public float 				DistanceTime;  // Time of movement while the bubble is not in contact with a fish
		public float				CaptureTime; // Time that the bubble has to trap a fish (trapping time)
		public AudioClip 			BubblePop_Clip; // Sound of the bubble popping.

		private float 				start_time;
		private Vector3 			start_pos;
		private bool				fish_trapped;
		private GameObject			Fish_Object;
		private FishController 		trapped_controller;


		void Awake () {
				Info = GameObject.FindGameObjectWithTag ("LureInformation").GetComponent<LureInfo> ();
				// Both timers share start_time. DistanceTime counts from spawn while the bubble is
				// free, and CaptureTime counts from the moment of capture.
				start_time = Time.fixedTime;
				fish_trapped = false;
				trapped_controller = null;
				Fish_Object = null;
		}

		void FixedUpdate () {
		
				// Keeps the bubble centered on the fish it is parented to.
				if (fish_trapped)
						transform.localPosition = Vector3.zero;

				if (!fish_trapped && Time.fixedTime - start_time > DistanceTime) // Bubble is not anymore contact with a fish
						PopBubble();
				
				
				if (fish_trapped && Time.fixedTime - start_time > CaptureTime) //Bubble trapping a fish for a long time.
						PopBubble();
		}

		void PopBubble(){ // Destroy bubble and releases the fish if it was trapped.
				AudioSource.PlayClipAtPoint (BubblePop_Clip, transform.position, 0.6f); // Bubble Pop

				// Popping frees the fish so it moves again.
				if(fish_trapped)
						trapped_controller.trapped = false;
		
				Destroy (gameObject);

		}

		public GameObject GetCatchedFish(){ // Send to another object the fish that the bubble has trapped.
				return Fish_Object;
		}


		void OnTriggerEnter(Collider other){
				// A bubble holds at most one fish; later contacts are ignored.
				if (other.gameObject.tag == "Fish" && !fish_trapped){	// If the collider is a fish.
						// Set even when the checks below fail, so CatchFish re-checks trapped
						// before bagging.
						Fish_Object = other.gameObject;
						trapped_controller = Fish_Object.GetComponent<FishController>();

						// Only fish whose max_hunt_size is below the lure size can be trapped, and
						// never one already held by another bubble.
						if (Info.LureSize > trapped_controller.max_hunt_size && !trapped_controller.trapped){	// fish not trapped, and big enough to be eaten by the lure.
								
								fish_trapped = true;
								start_time = Time.fixedTime;
								trapped_controller.trapped = true;		// Fish trapped.
					
								transform.position = Fish_Object.transform.position;	// Set Bubble position
								// The bubble size comes from the fish collider's diagonal × the
								// fish's z scale / 1.5.
								float bubble_size = Fish_Object.GetComponent<BoxCollider> ().size.magnitude * 
													other.transform.localScale.z / 1.5f;	// Adjust the collider size to fit the fish size
								transform.localScale = new Vector3 (1,1,1)* bubble_size;
								// As a child of the fish, the bubble follows it and goes with it
								// when the fish is destroyed.
								transform.parent = Fish_Object.transform;	// Set Bubble as child of Fish's transform 

								rigidbody.velocity = transform.forward * 0; // Set Velocity
						}
				}
		}
}
