using UnityEngine;

public class Options : MonoBehaviour
{
	public const float BUTTON_WIDTH = 200.0f;
	public const float BUTTON_HEIGHT = 20.0f;
	
	public float buttonBaseX;
	public float buttonBaseY;
	
	public float BGMSliderValue;
	public float SoundSliderValue;
	
	public int buttonPos;
	
	void Start()
	{
		// Initialize starting button positions.
		buttonBaseX = Screen.width / 2 - 100.0f - BUTTON_HEIGHT;
		buttonBaseY = Screen.height / 2 - 80.0f;
		// Sliders use a 0 to 10 scale over the 0 to 1 volume, so a volume of 0.6 shows as 6.
		BGMSliderValue = GameObject.Find("BGMusic").audio.volume * 10;
		SoundSliderValue = AudioListener.volume * 10;
		
		// Seed the stored volumes so the change checks in OnGUI do not fire on the first paused
		// frame.
		GlobalAccessor.Instance.CurrentMusicVolume = BGMSliderValue / 10.0f;
		GlobalAccessor.Instance.CurrentGameVolume = SoundSliderValue / 10.0f;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))	// Check if the player wants to pause or unpause.
			DoPause();
	}
	
	void OnGUI ()
	{
		if(GlobalAccessor.Instance.GamePaused)
		{
			GameObject bgMusic = GameObject.Find("BGMusic");
			// Re-read every frame while paused, so volume changes made elsewhere show on the
			// sliders.
			BGMSliderValue = bgMusic.audio.volume * 10;
			SoundSliderValue = AudioListener.volume * 10;
			
			GUI.skin = Resources.Load("MeteoroidSkin") as GUISkin;
			
			GUI.Box(new Rect(0.0f, 0.0f, Screen.width, Screen.height), "");
			// Height uses buttonPos as it was left by the previous frame's layout below; on the
			// very first frame it is 0.
			GUI.Box(new Rect(buttonBaseX-10.0f, buttonBaseY-30, BUTTON_WIDTH + 20.0f, BUTTON_HEIGHT * buttonPos + 40.0f), "");
			
			// BGM Mixer Control
			buttonPos = 2;
			if(GUI.Button(new Rect(buttonBaseX, buttonBaseY - BUTTON_HEIGHT, BUTTON_WIDTH / 2.5f, BUTTON_HEIGHT * buttonPos), "Music Mute"))
			{
				if(!GlobalAccessor.Instance.MusicMuted)
				{
					GlobalAccessor.Instance.CurrentMusicVolume = bgMusic.audio.volume;
					GlobalAccessor.Instance.MusicMuted = true;
					// The zeroed slider is what silences the music: the change check below applies
					// it to the AudioSource.
					BGMSliderValue = 0;
				}
				else
				{
					bgMusic.audio.volume = GlobalAccessor.Instance.CurrentMusicVolume;
					GlobalAccessor.Instance.MusicMuted = false;
					BGMSliderValue = bgMusic.audio.volume * 10;
				}
			}
			
			GUI.Box(new Rect(buttonBaseX + BUTTON_WIDTH / 2.5f + 4.0f, buttonBaseY-BUTTON_HEIGHT, BUTTON_WIDTH * 0.6f, BUTTON_HEIGHT * buttonPos), "Music Volume:");
			BGMSliderValue = GUI.HorizontalSlider(new Rect(buttonBaseX+BUTTON_WIDTH / 2.5f + 8.0f, buttonBaseY, BUTTON_WIDTH * 0.5f, BUTTON_HEIGHT), BGMSliderValue, 0.0f, 10.0f);
			
			// Check to see if the BGM Slider has been changed
			if(BGMSliderValue/10 != GlobalAccessor.Instance.CurrentMusicVolume)
			{
				bgMusic.audio.volume = BGMSliderValue/10;
				// While muted the stored volume is kept for the unmute to restore.
				if(!GlobalAccessor.Instance.MusicMuted)
					GlobalAccessor.Instance.CurrentMusicVolume = bgMusic.audio.volume;
			}
			
			// Sound Mixer Control
			if(GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT, BUTTON_WIDTH / 2.5f, BUTTON_HEIGHT * buttonPos), "Game Mute"))
			{
				if(!GlobalAccessor.Instance.GameVolMuted)
				{
					GlobalAccessor.Instance.CurrentGameVolume = AudioListener.volume;
					GlobalAccessor.Instance.GameVolMuted = true;
					SoundSliderValue = 0;
				}
				else
				{
					AudioListener.volume = GlobalAccessor.Instance.CurrentGameVolume;
					GlobalAccessor.Instance.GameVolMuted = false;
					SoundSliderValue = AudioListener.volume * 10;
				}
			}
			
			GUI.Box(new Rect(buttonBaseX + BUTTON_WIDTH / 2.5f + 4.0f, buttonBaseY + BUTTON_HEIGHT, BUTTON_WIDTH * 0.6f, BUTTON_HEIGHT * buttonPos), "Game Volume:");
			// Post-increment: this row uses buttonPos 2, and the rows below start from 3.
			SoundSliderValue = GUI.HorizontalSlider(new Rect(buttonBaseX+BUTTON_WIDTH / 2.5f + 8.0f, buttonBaseY + BUTTON_HEIGHT * buttonPos++, BUTTON_WIDTH * 0.5f, BUTTON_HEIGHT), SoundSliderValue, 0.0f, 10.0f);
			
			// Check to see if the Sound Slider has been changed
			if(SoundSliderValue/10 != GlobalAccessor.Instance.CurrentGameVolume)
			{
				AudioListener.volume = SoundSliderValue/10;
				if(!GlobalAccessor.Instance.GameVolMuted)
					GlobalAccessor.Instance.CurrentGameVolume = AudioListener.volume;
			}					
			
			// Do Screenshot Toggle
			if(GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT * buttonPos++, BUTTON_WIDTH, BUTTON_HEIGHT), "Screenshots " + (GlobalAccessor.Instance.EnableScreenshot ? "Enabled" : "Disabled")))
			{
				GlobalAccessor.Instance.EnableScreenshot = !GlobalAccessor.Instance.EnableScreenshot;
			}
			// Skips a row to leave a gap before the next button.
			buttonPos++;
			
			// Button for loading the host browser
			if(GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT * buttonPos++, BUTTON_WIDTH, BUTTON_HEIGHT), GlobalAccessor.Instance.LoadHostString))
			{
				Application.OpenURL(GlobalAccessor.Instance.HostURL);
			}
			buttonPos++;
			
			// Button for unpausing the game.
			if(GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT * buttonPos++, BUTTON_WIDTH, BUTTON_HEIGHT), "Return"))
			{
				DoPause();			
			}
			
			// Only do this option if the game is installed.
			if(!Application.isWebPlayer)
			{
				// Exit Button to main menu.
				if(Application.loadedLevelName != "start_menu")
				{	
					if(GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT * buttonPos++, BUTTON_WIDTH, BUTTON_HEIGHT), "Exit to Main Menu"))
					{
						// Guard keeps a second click during the fade from starting another fade
						// and another ExitToMain.
						if(!GlobalAccessor.Instance.Fading){
							// Unpause first: Invoke runs on scaled time, so with Time.timeScale at
							// 0 ExitToMain would never be called.
							DoPause();
							Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new Color(0, 0, 0, 1), 3); // 2nd param = delayTime
							// Delay matches the 3 second fade passed above.
							Invoke("ExitToMain", 3.0f); // Just to make sure we switch to the new level after we fade back out.
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Toggles pause; timeScale 0 stops every deltaTime-driven timer and AudioListener.pause holds
	/// all playing sounds.
	/// </summary>
	public void DoPause()
	{
		if(GlobalAccessor.Instance.GamePaused)
		{
			// Do Unpause stuff.
			GlobalAccessor.Instance.GamePaused = false;
			// The system cursor stays hidden only in the game level, where PlayerController draws
			// its own.
			if(Application.loadedLevelName == "game_standalone")
				Screen.showCursor= false;
			Time.timeScale = 1.0f;
			AudioListener.pause = false;
		}
		else
		{
			// Do Pause stuff.
			GlobalAccessor.Instance.GamePaused = true;
			Time.timeScale = 0.0f;
			AudioListener.pause = true;
		}
	}
	
	/// <summary>
	/// Resources call DontDestroyOnLoad and would otherwise survive the load; the other tagged
	/// objects and the GlobalAccessor object are removed before start_menu loads.
	/// </summary>
	public void ExitToMain()
	{
		Screen.showCursor = true;
		// Clean up before moving to new level.
		GameObject[] objList = GameObject.FindGameObjectsWithTag("Worker");
		foreach (GameObject obj in objList){
			Destroy(obj);
		}
		objList = GameObject.FindGameObjectsWithTag("Resource");
		foreach (GameObject obj in objList){
			Destroy(obj);
		}
		objList = GameObject.FindGameObjectsWithTag("Fire");
		foreach (GameObject obj in objList){
			Destroy(obj);
		}
		Destroy(GameObject.FindGameObjectWithTag("PrimaryResource"));
		Destroy(GlobalAccessor.Instance.gameObject);
		Destroy(GameObject.Find("_SceneContainer"));
		Application.LoadLevel("start_menu");
	}
}
