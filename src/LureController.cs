using UnityEngine;

public class LureController : MonoBehaviour {

		private Animator anim;
		public float swim_speed;  
		public float rotation_speed;
		public float max_inclination;
		public float fire_rate;		// delay between shootings.
		private float fire;

		//Objects
		public GameObject bubble_prefab;



		// Use this for initialization
		void Start () {
			anim = GetComponent<Animator>(); // Get animation component
			fire = 0;

		}
	
		void FixedUpdate () {
		
			LureMovement ();

			// fire counts down by fixedDeltaTime on every step, so at most one bubble is fired per
			// fire_rate seconds.
			if(Input.GetAxis("Bubble") != 0 && fire <= 0){
				fire = fire_rate;
				// The bubble size comes from the lure collider's diagonal × its z scale / 2.5, and
				// it spawns two bubble sizes ahead.
				float bubble_size = GetComponent<BoxCollider>().size.magnitude * transform.localScale.z / 2.5f;
				Vector3 spawn_shift = transform.forward * bubble_size * 2;
				GameObject newobj = (GameObject) Instantiate (bubble_prefab, transform.position + spawn_shift, transform.rotation);
				newobj.transform.localScale = new Vector3 (1,1,1)* bubble_size;
				// The bubble flies at twice the lure's swim speed.
				newobj.rigidbody.velocity = newobj.transform.forward * (swim_speed * 2); // Set Velocity
			}
			fire -= Time.fixedDeltaTime;
		}




		void LureMovement(){

			// Capture input
			float rotation_speed_x = Input.GetAxis("Horizontal")*rotation_speed; // (Yaw)
			float rotation_speed_y = Input.GetAxis("Vertical")*rotation_speed; // (Pitch)
			float swim_vel = 0;
			// eulerAngles.x runs from 0 to 360, so a pitch above level reads near 360. With
			// max_inclination 45, pitch is allowed from 0 to 45 or from 315 to 360.
			bool can_incline = (transform.eulerAngles.x + rotation_speed_y <= max_inclination || 
								transform.eulerAngles.x + rotation_speed_y >= 360 - max_inclination);


			//Update de movement vectors		
			if (rotation_speed_x != 0)	transform.Rotate (0, rotation_speed_x, 0, Space.World); // Yaw movement
			if (rotation_speed_y != 0 && can_incline) transform.Rotate (rotation_speed_y,0, 0, Space.Self); // Pitch movement


			// Swim function (move forward)
			if (Input.GetAxis("Swim") != 0) {
				anim.SetBool("IsSwimming", true); // Animator set to swim pose.
				swim_vel = swim_speed;
				// Plays only when not already playing, so the sound does not restart on every
				// step.
				if(!audio.isPlaying){
					audio.Play();
				}
			}
			else{
				anim.SetBool("IsSwimming", false); // Animator set to idle pose.
				audio.Stop();
			}

			// With no swim input, velocity becomes zero and the lure stops at once.
			rigidbody.velocity = transform.forward * swim_vel; // Set Velocity
		}
}
