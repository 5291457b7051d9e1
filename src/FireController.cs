/*
 * A fire effect that survives scene loads and scales its inner core, outer core and smoke particle
 * sizes and its light intensity by remaining health. While Decay is set, health drops by elapsed
 * seconds each frame. Setting Health rescales the effects at once. The fire destroys itself once
 * health falls below zero or the gameover_menu scene is loaded. Start looks up the four children
 * by name, so fireDecay depends on Start having run first.
 */
using UnityEngine;

public class FireController : MonoBehaviour {
	private const int MAX_HEALTH = 60;
	
	private const float INNER_CORE_MAX_SIZE = 3.0f;
	private const float OUTER_CORE_MAX_SIZE = 2.0f;
	private const float SMOKE_MAX_SIZE = 2.0f;
	private const float LIGHT_MAX_INTENSITY = 1.0f;

	// declare globals
	public Transform _transform;
	public Transform _innerCore;
	public Transform _outerCore;
	public Transform _smoke;
    public Transform _light;
    public float _curHealth;
	
	public bool _decay;
	
	void Awake() {
		DontDestroyOnLoad(gameObject);
		
		_transform = transform;
		
		// Starting at 60, a fire left decaying lasts about sixty seconds.
		_curHealth = MAX_HEALTH;
		_decay = false;
	}
	
	void Start () {
		_innerCore = _transform.FindChild("InnerCore");
		_outerCore = _transform.FindChild("OuterCore");
		_smoke = _transform.FindChild("Smoke");
        _light = _transform.FindChild("FireLight");
    }

	void Update () {
		if (Application.loadedLevelName == "gameover_menu") {
            Destroy(gameObject);
        }
		
		if (_decay) {
			_curHealth -= Time.deltaTime;
			fireDecay(_curHealth);
		}
		
		// The test is strictly below zero, so a health of exactly 0 is kept for another frame.
		if (_curHealth < 0) {
            Destroy(gameObject);
        }
	}
	
	// accessor functions
	public bool Decay {
		get { return _decay; }
		set { _decay = value; }
	}
	
	public float Health {
		get { return _curHealth; }
		set {
			_curHealth = value;
			fireDecay(_curHealth);
		}
	}
	
	void fireDecay(float currentHealth) {
		// For example, health 30 gives 0.5, so the inner core max size is 1.5 and the light
		// intensity is 0.5.
		float _healthPercent = currentHealth / MAX_HEALTH;
	
		// decrease innter fire size as health decreases
		_innerCore.particleEmitter.maxSize = INNER_CORE_MAX_SIZE * _healthPercent;
		
		// decrease ouuter fire size as health decreases
		_outerCore.particleEmitter.maxSize = OUTER_CORE_MAX_SIZE * _healthPercent;
		
		// decrease smoke size as health decreases
		_smoke.particleEmitter.maxSize = SMOKE_MAX_SIZE * _healthPercent;
		
		// decrease light intensity as health decreases
		_light.light.intensity = LIGHT_MAX_INTENSITY * _healthPercent;
	}
}
