/*
 * Plays the AudioSource after a delay that grows with camera distance, then destroys its object
 * about a second later.
 */
using UnityEngine;

public class DetonationSound : MonoBehaviour {
	// declare globals
	public Transform _transform;
	public float _soundDelay;
	public float _timer;
	public bool _playSound = true;
	
	void Start () {
		_transform = transform;
		
		float _soundDistance = Vector3.Distance (_transform.position, Camera.mainCamera.transform.position);
		// The value counts up to 1 before the sound plays. At distance 220 it starts at 0.5,
		// giving about half a second of wait; at 110 or closer it plays at once.
		_soundDelay = 110.0f / _soundDistance;
	}
	
	void Update () {
		if (_soundDelay < 1) {
			_soundDelay += Time.deltaTime;
		} else {
            if (_playSound) {
                _transform.GetComponent<AudioSource>().Play();

				_playSound = false;
			}

			_timer += Time.deltaTime;
		}
		
		if (_timer > 1.0f) {
            Destroy(gameObject);
        }
	}
}
