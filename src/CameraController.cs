using UnityEngine;

public class CameraController : MonoBehaviour {

	private Transform target;
	public float	 CameraSpeed;
	private float	 back;
	private float	 up;
		

	// Use this for initialization
	void Start () {

		target = GameObject.FindGameObjectWithTag ("Lure").transform;
		// Offsets are read once, from the camera's position relative to the lure along the lure's up
		// and forward axes, times the lure's x scale.
		up = Vector3.Dot (target.up, transform.position - target.position) * target.localScale.x;
		back = Vector3.Dot (target.forward, transform.position - target.position) * target.localScale.x;

	}
	
	void FixedUpdate () {

		// object position
		Vector3 objectPos = target.position + back * target.forward + up * target.up;

		// Adjust Camera to Underwater
		objectPos = gameObject.GetComponent<CameraUnderwater> ().BeUnderwater (objectPos);

		// camera position
		transform.position = Vector3.Lerp (transform.position, objectPos, Time.deltaTime * CameraSpeed);

		// ajustar orientação da camera com respeito ao objeto
		transform.LookAt (target, target.up);
		
	}
}
