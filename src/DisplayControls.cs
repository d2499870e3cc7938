/*
 * Slides the Instructions object 15 units down into view, and back up again, on each left click in
 * the right half of the screen while any collider is under the cursor.
 */
using UnityEngine;

public class DisplayControls : MonoBehaviour {
	private bool displayed;
	public GameObject Instructions;
	private Vector3 UndisplayPos;
	private Vector3 DisplayPos;
	private Vector3 TargetPos;
	// Use this for initialization
	void Start () {
		displayed = false;
		UndisplayPos = Instructions.transform.position;
		DisplayPos = UndisplayPos - Vector3.up * 15;
		TargetPos = UndisplayPos;
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit infoMouse = new RaycastHit();
		Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// A Lerp with factor 3*deltaTime only eases toward the target, so the snap below ends the
		// slide once it is within 0.05 units.
		Instructions.transform.position = Vector3.Lerp (Instructions.transform.position, TargetPos, 3 * Time.deltaTime);
		if(Vector3.Distance(Instructions.transform.position, TargetPos) <= 0.05){
			Instructions.transform.position = TargetPos;
		}
		
		
		// Only needs some collider under the cursor; the hit itself is not used.
		if(Physics.Raycast(mouseRay, out infoMouse)){
			if(Input.GetMouseButtonDown(0)){
				Vector3 mousePosition = Input.mousePosition;
				if (mousePosition.x > Screen.width / 2){
					Display_Instructions();
				}
			}
		}
		
	}
	
	void Display_Instructions(){
		if(!displayed){
			displayed = true;
			TargetPos = DisplayPos;
		}
		else{
			displayed = false;
			TargetPos = UndisplayPos;
		}
	}
}
