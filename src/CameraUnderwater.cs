/*
 * Sets fog and the caustic projector by whether the camera is below the water plane, and caps
 * positions at the water surface.
 */
using UnityEngine;



public class CameraUnderwater : MonoBehaviour {

	public Transform 			WaterPlane;
	public float 				WaterDensity;
	private bool 				IsUnderwater;
	private Color 				Underwater;
	private Color 				Normal;
	private Projector 			CausticProjector;

	// Use this for initialization
	void Start () {

		Normal = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		Underwater = new Color (0.22f, 0.45f, 0.77f, 0.5f);

		RenderSettings.fog = true;
		CausticProjector = GameObject.FindGameObjectWithTag ("CameraProjector").GetComponent<Projector> ();

	}
	
	// Update is called once per frame
	void Update () {
		IsUnderwater = transform.position.y < WaterPlane.position.y;

		if (IsUnderwater) SetUnderwater ();
		else SetNormal ();

	}

	void SetUnderwater(){
		RenderSettings.fogColor = Underwater;
		// WaterDensity is scaled by 0.01, so a value of 50 gives a fog density of 0.5.
		RenderSettings.fogDensity = WaterDensity * 0.01f;
		CausticProjector.enabled = true;
	}

	void SetNormal(){
		RenderSettings.fogColor = Normal;
		RenderSettings.fogDensity = 0.005f;
		CausticProjector.enabled = false;
	}

	/// <summary>
	/// With the plane at y 0, a target at y 3 comes back at y 0; x and z are unchanged.
	/// </summary>
	public Vector3 BeUnderwater (Vector3 target_pos) {
		if (target_pos.y > WaterPlane.position.y)
			target_pos.y = WaterPlane.position.y;

		return target_pos;
	}
}
