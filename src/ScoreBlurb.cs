/*
 * Shows a score label that drifts downward and destroys its own object after half a second; the
 * Text setter relies on the transform cached in Awake.
 */
using UnityEngine;

public class ScoreBlurb : MonoBehaviour {

	private const float EXIST_TIME = .5f;
	private const float SCREEN_FLOAT_DISTANCE = .1f;
	
	public Transform _transform;
	public float _timer;
	
	void Awake ()
	{
		// Get the transform
		_transform = transform;	
	}
	
	void Update ()
	{
		_timer += Time.deltaTime;
		_transform.position = _transform.position + Vector3.down * SCREEN_FLOAT_DISTANCE * Time.deltaTime;
		// Over the 0.5 s lifetime the label falls about 0.05 units in total.
		if (_timer > EXIST_TIME) Destroy (gameObject);
		
	}
	
	public string Text {
		set {
			_transform.guiText.text = value;
		}
	}
}
