using UnityEngine;

public class GameController : MonoBehaviour {
	public GUIText 								BagText;	// Informs the weight of current collected fish.
	private LureInfo 							Info;		// Fishing lure Info
	private GameObject							Mission_Info;	// Mission Information
	public GameObject							Fish_prefab;	// Lure prefab
	public GameObject							Worm_prefab;	// Lure prefab
	public GameObject							Penguin_prefab;	// Lure prefab

	private bool								OnPause;


	/// <summary>
	/// Runs in Awake so that LureSize and the lure object exist before any Start in the scene looks
	/// them up.
	/// </summary>
	void Awake(){
			Info = GameObject.FindGameObjectWithTag ("LureInformation").GetComponent<LureInfo> ();

			// Stablish the Type of the Lure according to the current level.
			string currlevel = Application.loadedLevelName;
			// The scene name decides the lure type. A scene not listed here keeps the type from
			// the previous level.
			if (currlevel == (Level.Aquarium).ToString ()) Info.type = LureType.Worm;
			if (currlevel == (Level.Lake).ToString ()) Info.type = LureType.Fish;
			if (currlevel == (Level.OceanPit).ToString ()) Info.type = LureType.Penguin;

			// This also empties the bag, so every level starts with nothing collected.
			Info.StartFishing (); // Set tool

			// Instantiate the proper Lure in the Environment.
			if (Info.type == LureType.Worm) Instantiate (Worm_prefab);
			if (Info.type == LureType.Fish) Instantiate (Fish_prefab);
			if (Info.type == LureType.Penguin) Instantiate (Penguin_prefab);
	}

	// Use this for initialization
	void Start () {

		Mission_Info = GameObject.FindGameObjectWithTag ("MissionDisplayer");
		BagText.text = string.Empty;  // Initial text
		// OnPause only tracks whether the mission panel is shown; time is not stopped here.
		OnPause = true;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyUp (KeyCode.Space) || Input.GetKeyUp(KeyCode.P)) {
			if (OnPause){
				OnPause = false;
				MeshRenderer[] ChildrenRenderers = Mission_Info.GetComponentsInChildren<MeshRenderer>();
				foreach(MeshRenderer renderer in ChildrenRenderers){
					renderer.enabled = false;
				}
				Mission_Info.GetComponent<MeshRenderer>().enabled = false;
				// Returning keeps the block below from seeing the same key release and reopening
				// the panel at once.
				return;
			}
		}	

		if (Input.GetKeyUp (KeyCode.Space) || Input.GetKeyUp(KeyCode.P)) {
			if (!OnPause){
				OnPause = true;
				MeshRenderer[] ChildrenRenderers = Mission_Info.GetComponentsInChildren<MeshRenderer>();
				foreach(MeshRenderer renderer in ChildrenRenderers){
					renderer.enabled = true;
				}
				Mission_Info.GetComponent<MeshRenderer>().enabled = true;
				// Reopening refreshes the panel with current progress and shows the ticks.
				Mission_Info.GetComponent<MissionAdmin> ().UpdateInterface (true);
			}
		}

	}

	// Game Admin

	public void EndStage(){ // This method the way out of the level.
		// The bag is kept, so the result screen can judge what was collected.
		Application.LoadLevel ((Level.LevelManager).ToString ());
	}

	public void LostStage(){ // The player lost the round
				Info.ResetCollectedFish ();
				// The bag is emptied first, so the result screen counts nothing collected.
				Application.LoadLevel ((Level.LevelManager).ToString ());
	}

	public void DisplayBag(float weight){ // Display the current collected weight on the screen
				// Uses the same split as the mission panel: whole grams under 1000, otherwise
				// kilograms with one decimal.
				if (weight < 1000)
						BagText.text = ((int)weight).ToString () + " g";
				else
						BagText.text = (weight/1000).ToString ("F1") + " Kg";
		}
	
}
