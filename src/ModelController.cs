/*
 * Spins a target object around its Y axis while the left mouse button is held; Update must run
 * each frame, and Reset zeroes the rotation.
 */
using UnityEngine;

public class ModelController
{
	public GameObject target;
	private float modelY;
	
	public ModelController (GameObject go)
	{
		target = go;
	}
	
	public void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			modelY = Input.mousePosition.x;
		}
		else if (Input.GetMouseButton(0))
		{	
			// Example: moving 40 pixels right since the last frame adds 20 degrees of yaw.
			float deltaX = Input.mousePosition.x - modelY;
			modelY = Input.mousePosition.x;
			
			target.transform.localEulerAngles =  new Vector3(0.0f, target.transform.localEulerAngles.y + deltaX * 0.5f, 0.0f);
		}
	}
	
	public void Reset()
	{
		target.transform.localEulerAngles = Vector3.zero;
	}
}
