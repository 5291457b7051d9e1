/*
 * Passes meteors and meteoroid explosions entering this trigger to the parent's WorkerController
 * as threats, and withdraws meteors, but not explosions, when they leave.
 */
using UnityEngine;

public class WorkerRadar : MonoBehaviour
{
	public WorkerController controllerScript;
	
	void Start () {
		controllerScript = transform.parent.GetComponent<WorkerController>();
	}
	
	public void OnTriggerEnter( Collider collider ) {
		if( collider.CompareTag("Meteor") || collider.CompareTag("MeteoroidExplosion") ){ 
			controllerScript.AddThreat(collider.transform);
		}
	}
	
	public void OnTriggerExit( Collider collider ) {
		if( !collider.CompareTag("Meteor") ){ return; }
		controllerScript.RemoveThreat(collider.transform);
	}
}
