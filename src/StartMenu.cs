/*
 * Gates startup on the build type and the host page, then fades in from black and draws a centered
 * menu column with link buttons above it. Play and Hi Scores fade the screen to black over three
 * seconds and invoke their scene loaders after the same delay, so the new scene loads once the
 * overlay is opaque. DoStartGame hides non-primary resources and disables every active worker
 * before it loads the next scene.
 */
using System;
using UnityEngine;

public class StartMenu : MonoBehaviour
{
	public Transform bgMusic;
	public Texture background;
	public Texture twitterButton;
	public Texture facebookButton;
	public Texture etpgamesButton;
	public const float BUTTON_WIDTH = 200.0f;
	public const float BUTTON_HEIGHT = 20.0f;

	
	public float buttonBaseX;
	public float buttonBaseY;
	public int buttonPos;
	
	void Awake()
	{
		bool canLoad = false;
		
		// Release builds outside the editor pass only when domain checking is off or, in the web
		// player, when the page URL starts with one of the listed host domains; any other release
		// build leaves canLoad false.
		if (Debug.isDebugBuild || Application.isEditor || !GlobalAccessor.Instance.CheckDomain)
		{
			canLoad = true;
		}
		else if (Application.isWebPlayer)
		{
			for (int i = 0; i < GlobalAccessor.Instance.HostDomain.Length; ++i) {
				if (Application.absoluteURL.StartsWith( GlobalAccessor.Instance.HostDomain[i] ) ) {
					canLoad = true;
				}
			}
		}
		
		if (!canLoad)
		{
			// probably some site pirating the game
			Application.OpenURL(GlobalAccessor.Instance.HostURL);
			Application.Quit();
		}
	}
	
	void Start()
	{
		GlobalAccessor.Instance.Start();
		
		// Subtracting half the 200-unit button width centers the column horizontally.
		buttonBaseX = Screen.width/2 - 100.0f;
		buttonBaseY = Screen.height/2 - 40.0f;
		
		// Starting fully opaque makes the first frames black before the three-second fade to
		// clear.
		Camera.mainCamera.GetComponent<ScreenFade>().SetScreenOverlayColor(new Color(0,0,0,1));
		Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new Color(0,0,0,0), 3.0f);
	}
	
	void OnGUI()
	{
		if(GlobalAccessor.Instance.GamePaused) return;
		
		GUI.skin = Resources.Load("MeteoroidSkin") as GUISkin;
		
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");
		
		
		if (GUI.Button(new Rect(buttonBaseX, buttonBaseY - BUTTON_HEIGHT - 10.0f, BUTTON_WIDTH / 3.0f, BUTTON_HEIGHT), twitterButton))
		  Application.OpenURL( "https://twitter.com/etpgames" );
		if (GUI.Button(new Rect(buttonBaseX + BUTTON_WIDTH / 3.0f, buttonBaseY - BUTTON_HEIGHT - 10.0f, BUTTON_WIDTH / 3.0f, BUTTON_HEIGHT), facebookButton))
		  Application.OpenURL( "http://www.facebook.com/pages/SYNETOR-Games/000000000000000" );
		if (GUI.Button(new Rect(buttonBaseX + (BUTTON_WIDTH / 3.0f)*2.0f, buttonBaseY - BUTTON_HEIGHT - 10.0f, BUTTON_WIDTH / 3.0f, BUTTON_HEIGHT), etpgamesButton))
		  Application.OpenURL( "http://www.etpgames.example/" );
		
		// The frame's height comes from the row count buttonPos reached on the previous pass, e.g.
		// seven rows give 7*20+10 = 150 units outside the web player.
		GUI.Box(new Rect(buttonBaseX - 5.0f, buttonBaseY - 5.0f, BUTTON_WIDTH + 10.0f, ((BUTTON_HEIGHT) * (buttonPos) + 10.0f)), "");
		
		buttonPos = 0;
		// Post-increment puts the title at row 0, Play at row 1, and so on down the column.
		GUI.Box(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT*(buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Meteoroids!");
		if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT*(buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Play"))
		{
			GetComponent<ScreenFade>().StartFade(new Color(0,0,0,1), 3.0f);
			Invoke("DoStartGame", 3.0f);
		}
		
		if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT*(buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Options"))
		  GetComponent<Options>().DoPause();
		
		// The button is evaluated first, so it is always drawn, but a click is ignored while a
		// fade is running.
		if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT*(buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Hi Scores") && !GlobalAccessor.Instance.Fading)
		{
			GetComponent<ScreenFade>().StartFade(new Color(0,0,0,1), 3.0f);
			Invoke("Leaderboard", 3.0f);
		}
		
		if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT*(buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), GlobalAccessor.Instance.loadHostString))
		  Application.OpenURL(GlobalAccessor.Instance.HostURL);
		
		// There's no 'quit' in webplayer...
		if(!Application.isWebPlayer)
		{
			if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT*(buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Exit"))
			  Application.Quit();
		}
		GUI.Box(new Rect(buttonBaseX, buttonBaseY + BUTTON_HEIGHT*(buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Created by Landetia :SYNETOR Games");
		GUI.Box(new Rect(2, Screen.height - BUTTON_HEIGHT-2.0f, BUTTON_WIDTH, BUTTON_HEIGHT), "Copyright SYNETOR Games 2012");
		GUI.Box(new Rect(Screen.width - BUTTON_WIDTH-2.0f, Screen.height - BUTTON_HEIGHT-2.0f, BUTTON_WIDTH, BUTTON_HEIGHT), "Some textures by Jane Sample");
	}
	
	void DoStartGame()
	{
		foreach(GameObject go in GlobalAccessor.Instance.ResourceList)
		{
			if (go.CompareTag("PrimaryResource")) continue;
			
			go.renderer.enabled = false;
			go.collider.enabled = false;
			Destroy( go.rigidbody );
			go.tag = "DisabledResource";
		}
		
		// The count is captured once and index 0 is used each time because DisableWorker removes
		// the worker from ActiveWorkerList.
		for(int i = GlobalAccessor.Instance.ActiveWorkerList.Count, j = 0; j < i; ++j)
		{
			GlobalAccessor.Instance.ActiveWorkerList[0].GetComponent<WorkerController>().DisableWorker();
		}
		
		Application.LoadLevel("interim_menu");
		
		// Disabling the component stops OnGUI from drawing the menu.
		this.enabled = false;
	}
	
	void Leaderboard()
	{
		Application.LoadLevel("gameover_menu");
	}
}
