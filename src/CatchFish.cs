using UnityEngine;

public class CatchFish : MonoBehaviour {
		private LureInfo 			Info;
		private GameController 	gameController;
		public AudioClip 			Catch_Clip;

		// Use this for initialization
		void Start () {
				Info = GameObject.FindGameObjectWithTag ("LureInformation").GetComponent<LureInfo> ();
				gameController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();
		}
	
		void OnCollisionEnter (Collision collision) {
				if (collision.gameObject.tag == "Fish") {
						FishController Fish_controller = collision.gameObject.GetComponent<FishController> ();
					
						// Touching a fish that hunts this lure size ends the round. Smaller or
						// larger fish do nothing on contact.
						if(Info.LureSize >= Fish_controller.min_hunt_size && Info.LureSize <= Fish_controller.max_hunt_size)
							gameController.LostStage(); // you lost
				}


		}


		void OnTriggerEnter(Collider other){
				if(other.tag == "Bubble"){
					Bubble bubble = other.GetComponent<Bubble>(); // Script of the bubble
					GameObject TrappedFish = bubble.GetCatchedFish(); // Get the fish trapped by the bubble

					// The bubble may hold no fish at all.
					if(TrappedFish){
						FishController FishControllerScript = TrappedFish.GetComponent<FishController>(); // fish
					
						// Both checks run again because the bubble may name a fish it never
						// trapped.
						if(Info.LureSize > FishControllerScript.max_hunt_size && FishControllerScript.trapped){ // Check if is greater than required.
							
							Info.Add_ToBag(FishControllerScript.fish_weight, FishControllerScript.fish_type); // add fish to bag
							TrappedFish.transform.parent = transform; // Fish become a child of the lure.
							
							// With its collider off, the bagged fish cannot end the round by
							// contact or trigger again.
							TrappedFish.GetComponent<BoxCollider>().enabled = false; // Disable collider

							TrappedFish.GetComponent<MoveToBag>().enabled = true; // Begin the movement towards the bag
							
							AudioSource.PlayClipAtPoint (Catch_Clip, transform.position, 0.45f); 
						}
					}

				}
		}
}
