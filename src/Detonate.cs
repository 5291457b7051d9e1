using UnityEngine;

/// <summary>
/// Grows an explosion from the minimum size up to ExplosionSize, then destroys it.
/// </summary>
public class Detonate : MonoBehaviour {
	private const float MAX_EXPLOSION_SIZE = 20.0f;

	// declare globals
	public Transform _transform;
	public Transform _detonationSound;
	public ParticleSystem _detonationParticles;

	public bool _playerOrigin;
	public int _originChain;
	public Vector3 _explosionSize;
	public float _distanceModifier;

	void Awake () {
		_transform = transform;
		_originChain = 0;
	}
	
	void Start () {
		// scale to min size
		_transform.localScale = Vector3.one * GlobalAccessor.Instance.DetonateMinExplosionSize;

		// instantiate sound played on detonaiton
		Instantiate(_detonationSound, _transform.position, Quaternion.identity);
		
		// instantiate particles
		Instantiate(_detonationParticles, _transform.position, Quaternion.identity);
	}
	
	void Update () {
		// ExplosionSize must be set before the first Update, because the growth step divides by
		// it.
		if (_transform.localScale.x > _explosionSize.x) {
            Destroy(gameObject);
        } else {		
			// Have explosion grow slower at close range and faster at a distance. Weee!
			float _explosionStep = (_transform.localScale.x + Time.deltaTime + GlobalAccessor.Instance.DetonateExplosionStepModifier) / _explosionSize.x;

			// Update explosion scale
			_transform.localScale = new Vector3 (_transform.localScale.x + (_explosionStep) * Time.deltaTime,
			                                     _transform.localScale.y + (_explosionStep) * Time.deltaTime,
			                                     _transform.localScale.z + (_explosionStep) * Time.deltaTime);
	
			// explosion light grows as it expands
			_transform.light.range += GlobalAccessor.Instance.DetonateRangeModifier * _explosionStep * Time.deltaTime;
			
			// explosion light intensity increases as it expands
			_transform.light.intensity += GlobalAccessor.Instance.DetonateLightModifier * _explosionStep * Time.deltaTime;
		}
	}

	// Properties
	public float ExplosionSize {
		get { return _explosionSize.x; }
		set { 
			// Sizes above 20 are clamped to 20.
			value = (value < MAX_EXPLOSION_SIZE) ? value : MAX_EXPLOSION_SIZE;
			_explosionSize = Vector3.one * value; }
	}

	public bool PlayerOrigin {
		get { return _playerOrigin; }
		set { _playerOrigin = value; }
	}

	public int OriginChain {
		get { return _originChain; }
		set { _originChain = value; }
	}

	public float DistanceModifier {
		get { return _distanceModifier; }
		set { _distanceModifier = value; }
	}
}
