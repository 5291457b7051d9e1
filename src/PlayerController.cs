using UnityEngine;

/// <summary>
/// Mouse aiming: a wall hit fires a missile at the hit point, a resource hit sends every active
/// worker to it.
/// </summary>
public class PlayerController : MonoBehaviour
{
	private enum CursorStates{
		Ready,
		Disabled,
		Resource
	}
	
    public int _cursorSizeX = 15;
    public int _cursorSizeY = 15;
    public Transform _transform;
    public Transform prefabMissile;

    public Texture2D cursorReadyTexture;
    public Texture2D cursorChargingTexture;
    public Texture2D cursorResourceTexture;
    public Texture2D cursorNullTexture;   

    public AudioClip TriggerReadySound;    // Normal sound effect used to signal ability recharge.
    public AudioClip TriggerShotSound;

    public Vector3 _launchPos;
    public float _fireTimer;

    public bool _fireDelay;

    private CursorStates _cursorCurState;
    private GameObject _hitCollider;	
		
    // Use this for initialization
    void Awake()
    {
        _transform = transform;
        _launchPos = _transform.position;
        _cursorCurState = CursorStates.Ready;
    }

    void Start()
	{
		Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new Color(0, 0, 0, 0), 2);
		Screen.showCursor = false;
	}
	
    // Update is called once per frame
    void Update()
    {
		// Returning here freezes the fire timer and keeps the last cursor state while paused.
		if(GlobalAccessor.Instance.GamePaused)
		{
			return;
		}
		
        // Timer needs to be checked even if the player is not hovering over a valid target.
        if (_fireDelay)
        {
            // Ready fires once, the frame the countdown drops below zero; a base rate of 2 with
            // modifier 0.5 gives about one second.
            if (_fireTimer < 0)
            {
                _fireDelay = false;
                PlaySound(TriggerReadySound);
            }
            else
            {
                _fireTimer -= Time.deltaTime;
            }
        }

        Vector3 mousePos = Input.mousePosition;
        Ray ray = Camera.main.ScreenPointToRay(mousePos);
        RaycastHit hit = new RaycastHit();


        // Nothing within 1000 units under the mouse disables the cursor.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            _hitCollider = hit.collider.gameObject;
            if (_hitCollider.CompareTag("Wall"))
            {
                _cursorCurState = CursorStates.Ready;

                // We have a valid spot targeted and the player is pressing the fire button.
                if (Input.GetButtonDown("Fire1"))
                {
                    // Fire delay was set by the player firing recently and the cannon has not recovered yet.
                    if (_fireDelay)
                    {
                        return;
                    }
                    _fireDelay = true;
                    // Resource collapses raise PlayerFireDelayModifier, lengthening this delay.
                    _fireTimer = GlobalAccessor.Instance.PlayerMissileBaseFireRate * GlobalAccessor.Instance.PlayerFireDelayModifier;
                    PlaySound(TriggerShotSound);
                    Transform newMissile = Instantiate(prefabMissile, _launchPos, Quaternion.identity) as Transform;
                    newMissile.GetComponent<PlayerMissile>().Target = hit.point;
                }
            }
			else if(_hitCollider.CompareTag("Resource") || _hitCollider.CompareTag("PrimaryResource"))
			{
				_cursorCurState = CursorStates.Resource;
				if (Input.GetButtonDown("Fire1"))
				{
                    foreach (GameObject worker in GlobalAccessor.Instance.ActiveWorkerList)
                    {
                        // Every active worker gets the same target.
                        worker.GetComponent<WorkerController>().SetResourceIndexObject(_hitCollider);
                    }	
				}
			}
        }
        else
        {
            _cursorCurState = CursorStates.Disabled;
        }
    }

    void OnGUI()
    {
        Texture2D textureObj;
        if (_cursorCurState == CursorStates.Ready)
        {
            // Timer is still going so we still need to charge the cursor
            if (!_fireDelay)
            {
                textureObj = cursorReadyTexture;
            }
            else
            {
                textureObj = cursorChargingTexture;
            }
        }
        else if (_cursorCurState == CursorStates.Disabled)
        {
            textureObj = cursorNullTexture;
        }
        else if (_cursorCurState == CursorStates.Resource)
        {
            textureObj = cursorResourceTexture;
        }
        else
        {
            textureObj = cursorNullTexture;
        }
        // GUI y runs top-down while mouse y runs bottom-up, hence Screen.height - y; 15/2 is
        // integer 7.
        GUI.DrawTexture(new Rect(Input.mousePosition.x - _cursorSizeX/2, Screen.height - Input.mousePosition.y - _cursorSizeY/2, _cursorSizeX, _cursorSizeY), textureObj);
    }

    // This is used so we can adjust the volume and the pitch of the sound effects.
    private void PlaySound(AudioClip sound)
    {
		// A separate object per sound lets volume and pitch be set per clip; it is destroyed 0.1
		// seconds after the clip ends.
		GameObject soundObj = new GameObject("soundObj");
		soundObj.AddComponent("AudioSource");
		AudioSource audioSource = soundObj.GetComponent<AudioSource>();
		
        audioSource.clip = sound;
        audioSource.volume = 1.50f;
        audioSource.pitch = 1.0f;
        // Parented so the sound follows the player.
        soundObj.transform.parent = _transform;
        soundObj.transform.position = _transform.position;
        audioSource.Play();
        Destroy(soundObj, sound.length + 0.1f);
    }
}
