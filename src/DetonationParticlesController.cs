using UnityEngine;

public class DetonationParticlesController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Particle speed scales with the stage, for example 9 at stage 3.
		gameObject.GetComponent<ParticleSystem>().startSpeed	= 3 * GlobalAccessor.Instance.CurrentStage;
	}
	
	// Update is called once per frame
	void Update () {
        // The object is removed once its particle system stops playing.
        if (! particleSystem.isPlaying) {
            Destroy(gameObject);
        }
	}
}
