using System;
using System.Collections.Generic;
using UnityEngine;

public class Resource : MonoBehaviour {
	public Transform firePrefab;
	public Transform _transform;
	public Transform hitSound;
	
	public float _curHealth;
	public float _maxHealth;
	
	public List<Transform> _lstFire;
	public bool _primaryResource;
	
	void Awake()
	{
		// Survives level loads; Update destroys it once gameover_menu is loaded, and ExitToMain
		// destroys it on exit.
		DontDestroyOnLoad(gameObject);
		_transform = transform;
	}
	
	// Use this for initialization
	void Start ()
	{
		_curHealth = GlobalAccessor.Instance.ResourceMaxHealth;
		_maxHealth = _curHealth;
		_lstFire = new List<Transform>();
		if(CompareTag("PrimaryResource"))
			_primaryResource = true;
	}
	
	public float Health
	{
		get {return _curHealth;}
		set {_curHealth = value;}
	}
	
	public float MaxHealth
	{
		get {return _maxHealth;}
		set {_maxHealth = value;}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Application.loadedLevelName == "gameover_menu")
		{
			// Destroy this object if the round restarts.
			Destroy(gameObject);
		}
		if(_lstFire.Count > 0)
		{
			for(int i = 0; i < _lstFire.Count; i++)
			{
				// Destroyed fires compare equal to null in Unity and are dropped from the list
				// here.
				if(_lstFire[i] == null)
				{
					_lstFire.RemoveAt(i--);
				}
			}
			// Damage does not scale with fire count: any number above zero costs
			// ResourceFireDamModifier per second.
			_curHealth -= Time.deltaTime * GlobalAccessor.Instance.ResourceFireDamModifier;
		}
		if(_curHealth < 0)
		{
			// Check if we are destroyed and then remove the object and set a fire over the area.
			if(CompareTag("Resource") || CompareTag("PrimaryResource"))
			{
				collapse();
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.CompareTag("Meteor"))
		{
			_curHealth -= collision.collider.gameObject.GetComponent<Meteoroid>().Speed * GlobalAccessor.Instance.ResourceSpeedDamModifier;
			SetFire(collision.contacts[0].point);
			Instantiate(hitSound, _transform.position, Quaternion.identity);
		}
		else if(collision.collider.CompareTag("MeteoroidExplosion"))
		{
			_curHealth -= collision.collider.gameObject.GetComponent<Detonate>().ExplosionSize * GlobalAccessor.Instance.ResourceDetDamModifier;
			SetFire(collision.contacts[0].point);
			Transform newHitSound = Instantiate(hitSound, _transform.position, Quaternion.identity) as Transform;
			// Starts the clip partway and at half pitch so explosion hits sound different from
			// direct meteor hits.
			newHitSound.GetComponent<AudioSource>().timeSamples = 20000;
			newHitSound.GetComponent<AudioSource>().pitch = 0.5f;
		}
	}
	
	private void SetFire(Vector3 pos)
	{
		// Caps the fires per resource; hits beyond the cap still deal damage.
		if(_lstFire.Count < GlobalAccessor.Instance.ResourceMaxFires)
		{
			pos.z = GlobalAccessor.Instance.Floor.position.z;
			_lstFire.Add(Instantiate(firePrefab, pos, Quaternion.identity) as Transform);
		}
	}
	
	private void collapse()
	{
		// We need a reference to the floor point so we can place our fires on the floor.
		Transform flr = GlobalAccessor.Instance.Floor;
		
		// Game Over man! Game Over!
		if(_primaryResource)
		{
			// Throw up Game Over
			Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new Color(0, 0, 0, 1), 4); // 4 = delayTime
			// Delay matches the 4 second fade above.
			Invoke("DoGameOver", 4.0f);
		}
	
		// Hide the mesh so the resource does not draw on the screen anymore.
		renderer.enabled = false;
		// Disable the collider so the resource does not interfere with incoming objects.
		collider.enabled = false;
		// Since the resource does not need to be collided with or anything we'll just destroy
		// all related physics components to it.
		Destroy(rigidbody);
		
		// Health stays below zero, so retagging is what stops Update from calling collapse again.
		tag = "DisabledResource";
		
		foreach(Transform fire in _lstFire)
		{
			// Set the position at the floor's height for all the fires.
			fire.position = new Vector3(fire.position.x, flr.position.y + flr.localScale.y / 2, fire.position.z);
			// Make the fires decay.
			fire.GetComponent<FireController>().Decay = true;
		}
		
		// When a resource is destroyed several things happen.
		// 1. The player's cannon loses power cause of a reduction in the player's power supply.
		// 2. Explosion radius is reduced because of less power being sent to the cannon.
		// 3. More time needs to pass in order for the player to fire as the flow of power is interupted.
		GlobalAccessor.Instance.PlayerMissileSpeedModifier -= (4.0f - GlobalAccessor.Instance.PlayerMissileSpeedModifier) * 0.20f;
		if(GlobalAccessor.Instance.PlayerMissileSpeedModifier < 1.0f)
			GlobalAccessor.Instance.PlayerMissileSpeedModifier = 1.0f;
		
		// A modifier of 2.0 becomes 1.95, never below 1.
		GlobalAccessor.Instance.PlayerDetSizeModifier -= (2.5f - GlobalAccessor.Instance.PlayerDetSizeModifier) * 0.10f;
		if(GlobalAccessor.Instance.PlayerDetSizeModifier < 1.0f)
			GlobalAccessor.Instance.PlayerDetSizeModifier = 1.0f;
		
		// Fire delay grows toward a cap of 1: 0.5 becomes 0.5735, lengthening the player's reload.
		GlobalAccessor.Instance.PlayerFireDelayModifier += ((GlobalAccessor.Instance.PlayerFireDelayModifier - 0.01f) * 0.15f);
		if(GlobalAccessor.Instance.PlayerFireDelayModifier > 1.0f)
			GlobalAccessor.Instance.PlayerFireDelayModifier = 1.0f;
	}
	
	/// <summary>
	/// Fires are worked on one at a time from the front; health is repaired only once no fires
	/// remain.
	/// </summary>
	public void Maintain(float fixAmount)
	{
		if(_lstFire.Count > 0)
		{
			// No fires to work on.
			if(_lstFire[0] == null)
				return;
			Transform fire = _lstFire[0];
			fire.GetComponent<FireController>().Health -= fixAmount;
			if(fire.GetComponent<FireController>().Health < 0)
				_lstFire.Remove(fire);
		}
		else
		{
			_curHealth += fixAmount;
		}
	}
	
	private void DoGameOver(){
		Application.LoadLevel("gameover_menu");
	}
}
