using System;
using System.Collections.Generic;
using UnityEngine;

public enum WorkerType
{
	Cautious,
	Neutral,
	Bold
}

public class WorkerController : MonoBehaviour
{
	
	const int MAX_RESOURCE_DISTANCE = 4;
	const float BASE_WORKER_SPEED = 4.5f;
	const float BASE_WORKER_HEALTH = 10f;
	
	public Transform _transform;
	public List<GameObject> _lstResource;
	public List<Transform> _lstThreat;
	
	public bool _playerSelectedResource;
	
	public bool _working;
	
	public bool _alive;
	
	public int _idxResource;
	
	public float _workerSpeed;
	
	public float _workerHealth;
	
	public float _maxResourceDistMod;
	
	void Awake()
	{
		// Workers persist across level loads and are recycled through the active and available
		// lists.
		DontDestroyOnLoad(gameObject);
		
		_transform = transform;
		_transform.renderer.material.color = Color.green;
		_idxResource = -1;
		_working = false;
		
		_alive = true;
		
		// Speed falls between 4.5 and 5.5 units per second.
		_workerSpeed = BASE_WORKER_SPEED + UnityEngine.Random.value;
		
		_workerHealth = BASE_WORKER_HEALTH;
		// The work reach per worker becomes MAX_RESOURCE_DISTANCE plus 0–1, so between 4 and 5.
		_maxResourceDistMod = UnityEngine.Random.value;
	}
	
	// Use this for initialization
	void Start ()
	{
		GlobalAccessor.Instance.ActiveWorkerList.Add(this.gameObject);
		
		foreach(GameObject go in GlobalAccessor.Instance.ResourceList)
		{
			_lstResource.Add(go);
		}
		
		_lstThreat = new List<Transform>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Workers are dropped when the score table loads.
		if(Application.loadedLevelName == "gameover_menu")
		{
			Destroy( this.gameObject );
		}
		
		if(!_alive) return;
		
		// Health has to go below zero, so exactly 0 still counts as alive.
		if(_workerHealth < 0) { DisableWorker(); return; }
		
		// At most one threat is handled per frame. Every path returns or continues before the list
		// is touched again, so the Remove below is the last list access this frame.
		foreach(Transform t in _lstThreat)
		{
			if (t == null)
			{
				_lstThreat.Remove(t);
				return;
			}
			if(_playerSelectedResource) continue;
			
			int multiplier = 0;
			
			_transform.renderer.material.color = Color.red;
			
			// Workers run away from an explosion's position, but from a meteor's target point.
			if( t.CompareTag("MeteoroidExplosion") )
			{
				if( t.position.x > _transform.position.x ) 
				  multiplier = -1;
				else
				  multiplier = 1;
			}
			else if( t.GetComponent< Meteoroid >().Target.x > _transform.position.x )
			{
				multiplier = -1;
			}else
			{
				multiplier = 1;
			}
			_transform.Translate( _transform.right * Time.deltaTime * _workerSpeed * multiplier );
			
			// A player-selected worker never flees. The continue above skips straight past it.
			return; // Flee! Nothing gets done, if the worker is running away from a threat...
		}
		
		if(!_playerSelectedResource)
		{
			// If a worker has a resource index selected,
			// and that resource is disabled, look for a new one.
			if(_idxResource < 0 || _lstResource[ _idxResource ].CompareTag("DisabledResource"))
			{
				// A negative fPr marks that no candidate has been found yet.
				int idx = -1;
				float fPr = -1.0f;
				
				_transform.renderer.material.color = Color.green;
				for(int i = 0; i < _lstResource.Count; ++i)
				{
					// Disabled and fully repaired resources are never candidates.
					if (_lstResource[i].CompareTag("DisabledResource") ||
						_lstResource[i].GetComponent<Resource>().Health >= _lstResource[i].GetComponent<Resource>().MaxHealth) 
						continue;
					if( _lstResource[i].GetComponent<Resource>().Health < fPr || fPr < 0.0f )
					{
						idx = i;
						fPr = _lstResource[i].GetComponent<Resource>().Health;
					}
				}
				
				// Pick the most damaged resource, or a random one if none needs repair.
				_idxResource = idx >= 0 ? idx : UnityEngine.Random.Range(0, _lstResource.Count);
			}
		}
		
		// If a worker has a resource selected. They can ONLY work on
		// resources that exist.
		if(_idxResource >= 0 && !_lstResource[ _idxResource ].CompareTag("DisabledResource"))
		{
			// Worker has resource, set colour base on player or AI selected.
			if( _playerSelectedResource) _transform.renderer.material.color = Color.magenta;
			  else _transform.renderer.material.color = Color.green;
			
			// If a worker is not already working on a resource, determine
			// if it is close enough, and move towards a resource on screen.
			if( Vector3.Distance(_transform.position, _lstResource[ _idxResource ].transform.position) > MAX_RESOURCE_DISTANCE + _maxResourceDistMod )
			{
				int multiplier = 0;
				if( _lstResource[ _idxResource ].transform.position.x < _transform.position.x )
				{
					multiplier = -1;
				}
				else
				{
					multiplier = 1;
				}
				
				// Move towards the target resource
				_transform.Translate( _transform.right * Time.deltaTime * _workerSpeed * multiplier );
				
			}else if( _lstResource[ _idxResource ].GetComponent<Resource>().Health >= _lstResource[ _idxResource ].GetComponent<Resource>().MaxHealth )
			{
				// If the resource has already hit max health (due to another worker)
				// the worker moves on.
				if(!_playerSelectedResource){
					_working = false;
					_idxResource = -1;
				}
			}else
			{
				// The Worker is doing the maintenence.
				_working = true;
				_transform.renderer.material.color = Color.yellow;
				_lstResource[ _idxResource ].GetComponent<Resource>().Maintain(Time.deltaTime);
			}
		}
	}
	
	void OnTriggerEnter( Collider other ) {
		
		if(other.CompareTag("Meteor"))
		  _workerHealth -= other.gameObject.GetComponent<Meteoroid>().Speed * GlobalAccessor.Instance.ResourceSpeedDamModifier;
		else if(other.CompareTag("MeteoroidExplosion"))
		  _workerHealth -= other.gameObject.GetComponent<Detonate>().ExplosionSize * GlobalAccessor.Instance.ResourceDetDamModifier;
	}
	
	public float WorkerHealth{
		get{ return _workerHealth; }
		set{ _workerHealth = value; }
	}
	
	public void DisableWorker()
	{
		// Health and speed are reset for reuse. The random speed bonus is lost until Awake runs
		// again.
		_workerHealth = BASE_WORKER_HEALTH;
		_workerSpeed = BASE_WORKER_SPEED;
		_alive = false;
		collider.enabled = false;
		renderer.enabled = false;
		// The worker moves from the active list to the available pool. EnableWorker reverses this.
		GlobalAccessor.Instance.ActiveWorkerList.Remove( this.gameObject );
		GlobalAccessor.Instance.AvailableWorkerList.Add( this.gameObject );
	}
	
	public void EnableWorker()
	{
		_alive = true;
		_playerSelectedResource = false;
		_idxResource = -1;
		collider.enabled = true;
		renderer.enabled = true;
		// The worker respawns at a random x across the floor's width, centred on the floor
		// position.
		_transform.position = new Vector3( (GlobalAccessor.Instance.Floor.position.x - GlobalAccessor.Instance.Floor.localScale.x/2.0f + (UnityEngine.Random.value*GlobalAccessor.Instance.Floor.localScale.x))
										  ,_transform.position.y
										  ,_transform.position.z);
		GlobalAccessor.Instance.AvailableWorkerList.Remove( this.gameObject );
		GlobalAccessor.Instance.ActiveWorkerList.Add( this.gameObject );
	}
	
	public void SetResourceIndexObject(GameObject go){
	
		// Clicking the current resource again first turns the AI pick into a player pick, then a
		// further click releases it.
		if(_idxResource >= 0 && _lstResource[ _idxResource ] == go)
		{
			if(_playerSelectedResource) {
				_idxResource = -1;
				_playerSelectedResource = false;
				_working = false;
			}else{
				_playerSelectedResource = true;
			}
		}else
		{
			// If go is not in the list, nothing changes.
			for(int i = 0; i < _lstResource.Count; ++i)
			{
				if( _lstResource[i] == go)
				{
					_playerSelectedResource = true;
					_idxResource = i;
					return;
				}
			}
		}
	}
	
	public int ResourceIndex{
		get{ return _idxResource; }
		set{ 
			_idxResource = value; 
			// Clearing the index also releases the player's selection.
			if(_idxResource == -1)
				_playerSelectedResource = false;
		}
	}
	
	public void AddThreat(Transform threat) {
		_lstThreat.Add(threat);
	}
	
	public void RemoveThreat(Transform threat) {
		_lstThreat.Remove(threat);
	}
}
