/*
 * Cycles the projector's "_ShadowTex" through frames and, when tagged "CameraProjector", keeps the
 * projector placed relative to the main camera.
 */
using UnityEngine;


public class AnimatedProjector : MonoBehaviour {

	public Texture2D[]	frames;
	public float		fps = 30;

	private int 		 frameIndex;
	private Projector 	 projector;


	void Start () {
	
		projector = GetComponent<Projector> ();
		NextFrame ();
		// With fps 30, both the delay and the interval are about 0.033 s; the call above already
		// shows the first frame.
		InvokeRepeating ("NextFrame", 1/fps, 1/fps);
	}
	
	private void NextFrame () {
		
		projector.material.SetTexture ("_ShadowTex", frames [frameIndex]);
		frameIndex = (frameIndex + 1) % frames.Length;
	}

	private void FixedUpdate()
	{
		Transform Cam = GameObject.FindGameObjectWithTag ("MainCamera").transform;

		if (tag == "CameraProjector") {
						
			if(projector.isOrthoGraphic){
				transform.position  = Cam.position + new Vector3(0,15,0);
				transform.rotation = Quaternion.Euler (90, 0, 0);
			}
			else{
			transform.position = Cam.position - 10 * Cam.forward;
			transform.rotation = Cam.rotation; 

			}

		}

	}
}
