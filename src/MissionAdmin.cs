/*
 * Fills a mission panel from the current mission on the "LureInformation" object: one icon per
 * goal fish, a weight goal, and tick or cross materials comparing goals with the lure's catch.
 * OnGame separates the in-level pause panel, which GameController refreshes with
 * UpdateInterface(true), from the end-of-stage screen. Only the end-of-stage screen plays a reward
 * or fail sound and lets Space load the next stage or the credits.
 */
using UnityEngine;

public class MissionAdmin : MonoBehaviour {

	private MissionInfo 		mission_info;
	private LureInfo			lure_info;			
	public  bool				OnGame;			// On Game or not

	private bool				mission_accomplished; // Bool that says if you comply with the goals.
	
	// Goal text indicators
	public TextMesh 			weight_text;	
	public GameObject			TicketWeight_Quad;
	public TextMesh 			acomplished_text;
	
	// Goal visual indicators
	public GameObject [] 		Fish_QuadArray;
	public GameObject [] 		TicketFish_QuadArray;

	// Materials list
	public Material[]			FishAvatars_materials;		// Materials of the Fish Avatars
	public Material				Ticket_material;
	public Material				Cross_material;

	// Audio
	public AudioClip			Reward_Clip;
	public AudioClip			Fail_Clip;


	// Use this for initialization
	void Start () {
		mission_info = GameObject.FindGameObjectWithTag ("LureInformation").GetComponent<MissionInfo> ();
		lure_info = GameObject.FindGameObjectWithTag ("LureInformation").GetComponent<LureInfo> ();
		// In a level the panel first opens without scores, because OnGame true passes false; on
		// the end screen the scores show at once.
		UpdateInterface (!OnGame);

	}


	/// <summary>
	/// Uses fixed slots 0 to 5 of FishAvatars_materials, so that array needs these entries in this
	/// order; any other fish type gives null.
	/// </summary>
	Material getFishMaterial(FishType fish){
		if (fish == FishType.Plankton_A)
						return FishAvatars_materials [0];
		else if (fish == FishType.Plankton_B)
						return FishAvatars_materials [1];
		else if (fish == FishType.Plankton_C)
						return FishAvatars_materials [2];
		else if (fish == FishType.Small_A)
			return FishAvatars_materials [3];
		else if (fish == FishType.Big_A)
			return FishAvatars_materials [4];
		else if (fish == FishType.Shark_A)
			return FishAvatars_materials [5];

		return null;
	}

	public void UpdateInterface(bool show_status){
		// Recomputed on every call, so the sound, the status word and LoadNextLevel all use the
		// latest catch.
		mission_accomplished = mission_info.CurrentMission.MissionAcomplished (lure_info.CollectedWeight(), lure_info.CollectedFish());

		if (!OnGame && mission_accomplished) 
						AudioSource.PlayClipAtPoint (Reward_Clip, GameObject.FindGameObjectWithTag ("MainCamera").transform.position);
		if (!OnGame && !mission_accomplished)
						AudioSource.PlayClipAtPoint (Fail_Clip, GameObject.FindGameObjectWithTag ("MainCamera").transform.position);

		//First hide all texts and fish icons
		TicketWeight_Quad.GetComponent<MeshRenderer> ().enabled = false;
		weight_text.text = " ";
		acomplished_text.text = " ";
		
		// Both quad arrays share one index, so TicketFish_QuadArray must be at least as long as
		// Fish_QuadArray.
		for(int i = 0; i < Fish_QuadArray.Length; i++){
			Fish_QuadArray[i].GetComponent<MeshRenderer> ().enabled = false;
			TicketFish_QuadArray[i].GetComponent<MeshRenderer> ().enabled = false;
		}

		// Then show the goals in the current mission
		
		for(int i = 0; i < mission_info.CurrentMission.goal_fish.Count; i++){
			// Goal i is drawn on quad i, so the number of goal fish must not exceed either quad
			// array's length.
			Fish_QuadArray[i].GetComponent<MeshRenderer> ().enabled = true;	// Show mission fish

			if(show_status)	TicketFish_QuadArray[i].GetComponent<MeshRenderer> ().enabled = true;	// Show scores

			// Set the mission fish
			Fish_QuadArray[i].renderer.material = getFishMaterial(mission_info.CurrentMission.goal_fish[i]);
			
			// Check the scores of the mission fish
			if(mission_info.CurrentMission.goal_accomplished[i])
				TicketFish_QuadArray[i].renderer.material = Ticket_material;
			else
				TicketFish_QuadArray[i].renderer.material = Cross_material;
		}
		
		if(mission_info.CurrentMission.goal_weight > 0){

			// A goal of 2500 shows "2.5Kg" and a goal of 750 shows "750g"; the collected weight
			// below uses the same unit.
			bool gram = mission_info.CurrentMission.goal_weight < 1000;

			if(gram)
				weight_text.text = ((int)mission_info.CurrentMission.goal_weight).ToString () + "g";	// Show Weight Goal Text
			else // In Kg
				weight_text.text = (mission_info.CurrentMission.goal_weight / 1000).ToString ("F1") + "Kg";	// Show Weight Goal Text
			
			if(show_status){

				if(gram) // In grams
					weight_text.text = ((int)lure_info.CollectedWeight()).ToString () + "g / " + ((int)mission_info.CurrentMission.goal_weight).ToString () + "g";	// Show Collected Weight
				else // In Kg
					weight_text.text = (lure_info.CollectedWeight() / 1000).ToString ("F1") + "Kg / " + (mission_info.CurrentMission.goal_weight / 1000).ToString ("F1") + "Kg";	// Show Collected Weight

				TicketWeight_Quad.GetComponent<MeshRenderer> ().enabled = true; // Show Score
			}

			// This tick depends only on the weight reaching the goal, not on mission_accomplished.
			if(lure_info.CollectedWeight() >= mission_info.CurrentMission.goal_weight)
				TicketWeight_Quad.renderer.material = Ticket_material;
			else
				TicketWeight_Quad.renderer.material = Cross_material;
		}
		
		if (show_status) {
						if (mission_accomplished)
								acomplished_text.text = "Acomplished";
						else if (OnGame)
								acomplished_text.text = "Uncomplete";
						else if (!OnGame)
								acomplished_text.text = "Failed";
						
		}

	}

	void Update(){

		// Only the end-of-stage panel reacts to Space here; in a level, GameController uses Space
		// for pausing.
		if (Input.GetKeyUp (KeyCode.Space) && !OnGame)
						LoadNextLevel ();
	}


	void LoadNextLevel(){
		// Defaults to the current mission's stage, so a failed mission is played again.
		string NextLevel = (mission_info.CurrentMission.stage).ToString ();


		
		if (mission_accomplished) {
			// Advances while missionID is below MissionCount; after that, the credits load.
			if(mission_info.CurrentMission.missionID < mission_info.MissionCount){ // Next mission
					mission_info.AdvanceMission(); // Select next missision
					NextLevel = (mission_info.CurrentMission.stage).ToString ();
			}
			else{
				NextLevel = "Credits";
			}
		} 
				
		Application.LoadLevel (NextLevel);



	}

}
