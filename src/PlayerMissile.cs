using UnityEngine;

public class PlayerMissile : MonoBehaviour {

	// Transform for the explosion prefab
	public Transform explosionPrefab;
	
	// Launch Particles
	public Transform launchParticles;
	
	// The transform of this object
	public Transform _transform;
	
	public Vector3 _target;
	
	public float _speedModifier;
	public float _detSizeModifier;
	
	// _destroying the missile
	public bool _destroying;
	
	void Awake ()
	{
		// Get the transform
		_transform = transform;	
	}
	
	void Start () 
	{
		// Get the speed and size from the global script
		_speedModifier = GlobalAccessor.Instance.PlayerMissileSpeedModifier;
		_detSizeModifier = GlobalAccessor.Instance.PlayerDetSizeModifier;
		
		// Create Launch Particles
		Instantiate (launchParticles);
	}
	
	void Update () 
	{	
		if (_destroying) // If in _destroying, just hide existence
		{
			// Hide the visibility of the missile
			_transform.GetComponent<MeshRenderer>().enabled = false;
		}
		else 
		{
			// The missile only climbs; once it is at or above the target height it detonates, so a
			// target below the launch point bursts on the first frame.
			if (_transform.position.y < _target.y)
			{
				transform.LookAt(_target);
				_transform.Translate(_transform.forward * Time.deltaTime * GlobalAccessor.Instance.PlayerMissileBaseSpeed * _speedModifier, Space.World);
			}
			else
			{
				// Snap to the target position
				_transform.position = _target;
				
				// Instantiate an explosion at the current position
				Transform explosion = Instantiate (explosionPrefab, _transform.position, Quaternion.identity) as Transform;
				explosion.tag = "PlayerExplosion";
				
				// Set the explosion size from the base size and the detonation size modifier
				explosion.GetComponent<Detonate>().ExplosionSize = GlobalAccessor.Instance.PlayerMissileBaseSize * _detSizeModifier;
				
				// Let the explosion know where it comes from
				explosion.GetComponent<Detonate>().PlayerOrigin = true;
				
				// The flag stops a second explosion on later frames; the object stays hidden for
				// half a second before removal.
				_destroying = true;
				Invoke ("Destroying", 0.5f);
			}
			
		}
		
	}
		
	public Vector3 Target {
		set {
			_target = value;
			
			// Pitch falls with distance and is clamped to 0.45–1: 100 units gives 0.6, and 137.5
			// units or more gives 0.45.
			float pitch = 1f - Vector3.Distance(_transform.position, _target) * .004f;
			if( pitch < .45f )
				pitch = .45f;
			
			if( pitch > 1.0f )
				pitch = 1.0f;
			
			GetComponent<AudioSource>().pitch = pitch;
		}
	}
	
	public float SpeedModifier {
		set {
			_speedModifier = value;
		}
	}
	
	public float DetSizeModifier {
		set {
			_detSizeModifier = value;
		}
	}
	
	// Destroy self
	public void Destroying ()
	{
		Destroy(_transform.gameObject);
	}

}
