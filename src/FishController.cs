using UnityEngine;


public class FishController : MonoBehaviour {

		private GameObject 				Lure;
		private LureInfo 				Info;
		private FishBehaviour			behaviour;
		private float 					move;
		private Vector3 				center_position;


		public FishType                 fish_type;
		public float					fish_weight;
		public float 					fish_size;
		public float 					max_hunt_size;   // Max fish size that can be hunted.
		public float 					min_hunt_size;	 // Min fish size that can be hunted.
		public float 					swim_speed;
		public float 					boost_speed;
		public float 					rotation_speed; // Rate of rotation
		public float 					vision_angle;	// Angle of vision
		public float 					vision_range;  // Distance of vision
		public float 					swim_range;     // Radius of rotation


		public bool					    trapped;

		// Use this for initialization
		void Start () {
			Lure = GameObject.FindGameObjectWithTag ("Lure");
		Info = GameObject.FindGameObjectWithTag ("LureInformation").GetComponent<LureInfo> ();
			behaviour = FishBehaviour.Ignore;
			trapped = false;
			Set_CenterPosition (); 
		}
	
		void FixedUpdate () {
		
				// A trapped fish stops moving and skips the behaviour checks until its bubble sets
				// trapped back to false.
				if (!trapped) {
			
						Check_LurePosition();

						if(behaviour == FishBehaviour.Hunt)	HuntLure ();

						if(behaviour == FishBehaviour.Escape)	EscapeLure ();
			
						if(behaviour == FishBehaviour.Ignore)	SwimAround ();
			
						// Velocity is set, not added, on every step along the current facing.
						rigidbody.velocity = transform.forward * move; // Set Velocity

				} else  {
						rigidbody.velocity = transform.forward * 0; // Set Velocity
						Rotate_Trapped();

				}
		}

		void Set_CenterPosition(){
			// The circle's center lies swim_range units to the fish's right at the moment of the
			// call.
			center_position = transform.position + transform.right * swim_range; // Center of the circunference that the enemy will follow.
		}

		/// <summary>
		/// The checks run in order and the later ones win, so the Ignore test overrides Hunt or
		/// Escape. Seeing the lure only starts a chase or flight. The fish lets go only at 2 ×
		/// vision_range or when the lure is below min_hunt_size: with vision_range 10, it sees at
		/// 10 and lets go at 20.
		/// </summary>
		void Check_LurePosition(){

			bool IsIn_VisionRange;

			Vector3 Distance_vec = Lure.transform.position - transform.position;
			// Angle runs from 0 to 180 degrees, so vision_angle is half the width of the view
			// cone.
			float Angle = Vector3.Angle (transform.forward, Distance_vec);
			float Distance = Vector3.Magnitude (Distance_vec);

			// Check if the Lure is in vision range
			if (Angle <= vision_angle && Distance <= vision_range)
					IsIn_VisionRange = true;
			else 
					IsIn_VisionRange = false;

		
			// Check if enemy is in hunt mode
			if (IsIn_VisionRange && Info.LureSize >= min_hunt_size && Info.LureSize <= max_hunt_size) {
									// Set Hunt Mode

									behaviour = FishBehaviour.Hunt;
						} 
		
			// Check if enemy is on escape mode
			if (IsIn_VisionRange && Info.LureSize > max_hunt_size ) {
									// Set Escape Mode

									behaviour = FishBehaviour.Escape;
						}
		
		
			// Check if enemy is on try free position
			if ((Distance >= 2 * vision_range) || Info.LureSize < min_hunt_size){
				// Reset Center Position based on the current orientation.
				if (behaviour != FishBehaviour.Ignore)
					Set_CenterPosition ();
				
				// The center is reset only when leaving Hunt or Escape, so a circling fish keeps
				// its circle.
				behaviour = FishBehaviour.Ignore;
			}

		}
		
		// AI Behaviour - Enemy will follow the player using autopilot	
		void HuntLure(){
			Vector3 Direction = Lure.transform.position - transform.position;
			Quaternion dir_target = Quaternion.LookRotation (Direction, Vector3.up);
			// Each step turns by the fraction rotation_speed × deltaTime of the remaining angle.
			transform.rotation = Quaternion.Slerp (transform.rotation, dir_target, rotation_speed * Time.deltaTime);
			move = boost_speed;
		}

		// AI Behaviour - Same as Player, but in the opposite direction.
		void EscapeLure(){
			Vector3 Direction = transform.position - Lure.transform.position;
			Quaternion dir_target = Quaternion.LookRotation (Direction, Vector3.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, dir_target, rotation_speed * Time.deltaTime);
			move = boost_speed;
		}
		
		// AI Behaviour - Circular movement.
		void SwimAround(){
			// Crossing up with the direction to the center gives a horizontal tangent. Negating it
			// makes the starting heading, with the center to the right, equal to the fish's
			// current forward.
			Vector3 Direction = (-Vector3.Cross (Vector3.up, center_position - transform.position));
			Quaternion dir_target = Quaternion.LookRotation (Direction, Vector3.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, dir_target, rotation_speed * Time.deltaTime);
			move = swim_speed;
		}

		// Turns in place about the world vertical axis, rotation_speed degrees each step.
		void Rotate_Trapped(){
			transform.Rotate (0, rotation_speed, 0, Space.World);
		}
}
