using System.Collections.Generic;
using UnityEngine;


public class LureInfo : MonoBehaviour {

		public LureType type;
		public float 	LureSize; 

		private GameController 	gameController;
		private float 			weight_collected;
		private List<FishType> 	Fish_Collected; // Fish caught in the current round.

		// Use this for initialization
		void Start () {
				// Survives scene loads, so the lure type and bag carry from a level into
				// LevelManager.
				DontDestroyOnLoad (this); // This object will exist in all levels
		}

		public void StartFishing(){
			// Get the script gameController in order to display some informations on the screen (GUI).
			gameController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();

			AutoSet ();	// Set Lure Specs
			ResetCollectedFish();	// Adjust weight and fish collected.
		}

		void AutoSet(){ // Set specifications according to the type of the Lure.
				// Any other type leaves LureSize unchanged.
				if (type == LureType.Worm) LureSize=1f; 
				if (type == LureType.Fish) LureSize=3f;
				if (type == LureType.Penguin) LureSize=5f;
		}

		public float CollectedWeight(){ // get Collected Weight
				return weight_collected;
		}

		public List<FishType> CollectedFish(){ // get fish collected
				// Returns the live list, so callers see later additions.
				return Fish_Collected;
		}

		public void ResetCollectedFish(){  // reset collected weight and fish
				weight_collected = 0;
				// A new list rather than a cleared one, so lists handed out earlier keep their old
				// contents.
				Fish_Collected = new List<FishType>();
		}

		public void Add_ToBag(float fish_weight, FishType fish_type){ // add weight and fish to the currrent bag.
				// Adds whatever value is passed; CatchFish passes fish_weight.
				weight_collected += fish_weight;
				Fish_Collected.Add (fish_type);
				// StartFishing must have run in this scene so that gameController is set.
				gameController.DisplayBag (weight_collected);
		}


}
