/*
 * Orbits the camera around the object tagged Player, with mouse movement turning it, the scroll
 * wheel changing its distance and the middle mouse button re-aiming it. LateUpdate finds the
 * target and adds mouse deltas to the yaw x and pitch y. ResetCam places the camera behind the
 * target and reads x and y back from where the camera then looks. On the first Start the private
 * target is still unset, so ResetCam returns early.
 */
using UnityEngine;

[AddComponentMenu("RaldeBex.com/3rd Person Camera")]
public class CharacterCamera : MonoBehaviour {
	// target transform
	Transform target;
	
	float	x;
	float	y;
	
	// camera speed
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	
	public float yOffset = -1.0f;
		
	public float zOffset	= 10.0f;
	public float zOffsetMax = 20.0f;
	public float scrollModifier = 2.0f;
	
	void Start () 
	{
		ResetCam();
	}

	void LateUpdate () 
	{
		if(target)	// if target is defined re-asign variables
		{
			x += Input.GetAxis ("Mouse X")	* xSpeed * 0.02f;
			y -= Input.GetAxis ("Mouse Y")	* ySpeed * 0.02f;
			
			Quaternion	rotation	= Quaternion.Euler (y, x, 0);
			
			// The offset is rotated to follow the orbit: with zOffset 10 and no rotation, the
			// camera sits 10 units toward -z from the target.
			Vector3		position	= ((rotation * (new Vector3 (0.0f, 0.0f, -zOffset))) + target.position);

			transform.rotation	= rotation;		
			transform.position	= position;
		}
		else
		{
			// find the player to track
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}
		
		// orbit zooming functionality
		if (Input.GetAxis ("Mouse ScrollWheel") != 0) {
			zOffset -= Input.GetAxis ("Mouse ScrollWheel") * scrollModifier;
			
			// Keeps the distance within 1 to zOffsetMax. For example, a scroll of 0.1 with
			// scrollModifier 2 moves the camera 0.2 closer.
			if (zOffset < 1) {
				zOffset = 1;
			} else if (zOffset > zOffsetMax) {
				zOffset = zOffsetMax;
			}
		}
		
		if (Input.GetMouseButton (2)) {
			ResetCam ();
		}
	}
	
	void ResetCam(){
		if (!target) {
			return;
		}
		
		transform.position = new Vector3 (target.position.x, target.position.y+yOffset, target.position.z+-zOffset);
		transform.LookAt (target);
		
		Vector3	angles	= transform.eulerAngles;
		// The euler y value is the yaw and x is the pitch, matching Quaternion.Euler(y, x, 0) in
		// LateUpdate.
		x	= angles.y;
		y	= angles.x;
	}
}
