using UnityEngine;

public class Music : MonoBehaviour
{
	public AudioClip interimMusic;
	public AudioClip primaryMusic;
	public string curLevelName;
	
	void Awake()
	{
		// Copy the initial clip to time with the menu.
		audio.clip = interimMusic;
		audio.Play();
	}
	
	// Use this for initialization
	void Start ()
	{
		curLevelName = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Muted music stays silent through a fade.
		if(GlobalAccessor.Instance.Fading && !GlobalAccessor.Instance.MusicMuted){
			// A non-positive timer scales by 1 + timer, so -0.25 plays at 75% of the music volume;
			// a positive timer scales directly.
			if(GlobalAccessor.Instance.FadingTimer <= 0)
				audio.volume = GlobalAccessor.Instance.CurrentMusicVolume * (1 + GlobalAccessor.Instance.FadingTimer);
			else
				audio.volume = GlobalAccessor.Instance.CurrentMusicVolume * GlobalAccessor.Instance.FadingTimer;
		}	
		else if(curLevelName != Application.loadedLevelName)
		{
			// Any other level name keeps the current clip but still restarts it silent.
			if(Application.loadedLevelName == "start_menu" || Application.loadedLevelName == "interim_menu" || Application.loadedLevelName == "gameover_menu")
			{
				// Copy the initial clip to time with the menu.
				audio.clip = interimMusic;
			}			
			else if(Application.loadedLevelName == "game_standalone")
			{
				audio.clip = primaryMusic;
			}
			
			// Starts silent; the fading branch above raises the volume while a fade runs.
			audio.volume = 0.0f;
			audio.Play();
			curLevelName = Application.loadedLevelName;
		}
	}
}
