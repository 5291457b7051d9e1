/*
 * Shows the end-of-run screen. When Count is above zero, it first saves each stat of the run into
 * a top-five table in PlayerPrefs. OnGUI draws either the run's ten stats as buttons or, after one
 * of them is clicked, the stored ranks for that stat with a Return button. Other buttons open
 * HostURL, quit (except in the web player), or fade out and load start_menu. The drawing methods
 * share buttonPos as a running row counter.
 */
using UnityEngine;
using System;

public class GameOverMenu : MonoBehaviour {
	public const float BUTTON_WIDTH = 200.0f;
	public const float BUTTON_HEIGHT = 20.0f;
	/// <summary>
	/// Ranks per stat, stored under keys such as "0Score" to "4Score", each with a matching
	/// "Timestamp" key.
	/// </summary>
	public const int MAX_SCORE_RECORDS = 5;
	
	public Texture background;

	public float buttonBaseX;
	public float buttonBaseY;
	/// <summary>
	/// OnGUI sizes the frame box from the row count left by the previous pass, then resets this to
	/// 1 before the rows add to it again.
	/// </summary>
	public int buttonPos;

    /// <summary>
    /// None must stay last. SaveScore walks the values in order and stops at None, and displayType
    /// None means the summary view.
    /// </summary>
    enum ScoreType { Count, Score, Materials, Stage, WellTimedTotal, WellTimedTop, MultiHitTotal, MultiHitTop, ChainTotal, ChainTop, None };
    ScoreType displayType;
	
	void Start () {
		Screen.showCursor = true;

        displayType = ScoreType.None;
		
		buttonBaseX = Screen.width / 2 - 0.5f * BUTTON_WIDTH;
		// Starts the rows 6.5 row heights above the screen centre so the panel sits roughly
		// centred.
		buttonBaseY = Screen.height / 2 - 6.5f * BUTTON_HEIGHT;
		
		Camera.mainCamera.GetComponent<ScreenFade>().SetScreenOverlayColor( new Color (0.0f, 0.0f, 0.0f, 1.0f) );
		Camera.mainCamera.GetComponent<ScreenFade>().StartFade (new Color (0.0f, 0.0f, 0.0f, 0.0f), 3.0f);
		
		if (GlobalAccessor.Instance.Count > 0) {
            SaveScore();
        }
	}
	
	void OnGUI () {
		string _msg = string.Empty;
		GUI.skin = Resources.Load("MeteoroidSkin") as GUISkin;
		
		GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);

		if (displayType != ScoreType.None) {
			_msg = displayType.ToString();
		} else if (GlobalAccessor.Instance.Count > 0) {
        	_msg = "Simulation Ended";
		}

		GUI.Box (new Rect (buttonBaseX-5, buttonBaseY-5, BUTTON_WIDTH+10, BUTTON_HEIGHT*buttonPos + 10), _msg);
		buttonPos = 1;
			
		if (displayType == ScoreType.None) {
			DisplayScores();
		} else {
			DisplayLeaderboard(displayType);
		}
	}
	
	private void DisplayScores() {
        // Right-aligns the label in 16 characters and zero-pads the value to six digits, so Score
        // 42 reads "Score : 000042" after padding. A click ends the else-if chain, so rows below
        // the clicked one are skipped for that pass.
        if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Count", GlobalAccessor.Instance.Count))) {
            displayType = ScoreType.Count;
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Score", GlobalAccessor.Instance.Score))) {
            displayType = ScoreType.Score;
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Materials", GlobalAccessor.Instance.Money))) {
			displayType = ScoreType.Materials;      
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Stage", GlobalAccessor.Instance.CurrentStage))) {
			displayType = ScoreType.Stage;
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Well Timed Total", GlobalAccessor.Instance.WellTimedTotal))) {
			displayType = ScoreType.WellTimedTotal;
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Well Timed Top", GlobalAccessor.Instance.WellTimedTop))) {
			displayType = ScoreType.WellTimedTop;
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Multi-hit Total", GlobalAccessor.Instance.MultiHitTotal))) {
			displayType = ScoreType.MultiHitTotal;
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Multi-hit Top", GlobalAccessor.Instance.MultiHitTop))) {
			displayType = ScoreType.MultiHitTop;
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Chain Total", GlobalAccessor.Instance.ChainTotal))) {
			displayType = ScoreType.ChainTotal;
        } else if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,16} : {1,6:d6}", "Chain Top", GlobalAccessor.Instance.ChainTop))) {
			displayType = ScoreType.ChainTop;
        }
		
		// Leaves an empty row as a spacer.
		buttonPos++;
		
		if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), GlobalAccessor.Instance.LoadHostString ) ) {
			Application.OpenURL( GlobalAccessor.Instance.HostURL );
		}
		
		if (! Application.isWebPlayer) {
            if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Exit")) {
                Application.Quit();
            }
		}
		
		buttonPos++;
		
        if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Main Menu")) {
            Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new Color(0.0f, 0.0f, 0.0f, 1.0f), 3.0f);
            // The 3-second delay matches the 3.0 given to StartFade, so the scene changes once the
            // fade-out has run.
            Invoke("DoMainMenu", 3);
        }
	}
	
	private void DoMainMenu() {
        // Removes the object holding the run's stats before the menu scene loads.
        Destroy(GlobalAccessor.Instance.gameObject);
        Application.LoadLevel("start_menu");
    }
	
	private void SaveScore() {
		int _value;
		string _timestamp;
		int _val = 0;
		int _tempVal = 0;
        String _newTimestamp;
        // One timestamp is shared by every stat saved for this run.
        String _saveTimestamp = DateTime.Now.ToString("MM/dd/yy H:mm");
        foreach (ScoreType _scoreType in Enum.GetValues(typeof(ScoreType))) {

			_newTimestamp = _saveTimestamp;
			switch (_scoreType) {
            case ScoreType.Count:
				_val = GlobalAccessor.Instance.Count;
				break;
			case ScoreType.Score:
				_val = GlobalAccessor.Instance.Score;
				break;
			case ScoreType.Materials:
				_val = GlobalAccessor.Instance.Money;
				break;
			case ScoreType.Stage:
				_val = GlobalAccessor.Instance.CurrentStage;
				break;
			case ScoreType.WellTimedTotal:
				_val = GlobalAccessor.Instance.WellTimedTotal;
				break;
			case ScoreType.WellTimedTop:
				_val = GlobalAccessor.Instance.WellTimedTop;
				break;
			case ScoreType.MultiHitTotal:
				_val = GlobalAccessor.Instance.MultiHitTotal;
				break;
			case ScoreType.MultiHitTop:
				_val = GlobalAccessor.Instance.MultiHitTop;
				break;
			case ScoreType.ChainTotal:
                _val = GlobalAccessor.Instance.ChainTotal;
				break;
			case ScoreType.ChainTop:
                _val = GlobalAccessor.Instance.ChainTop;
                break;
            default:
                // Reached only for None, which ends the save.
                return; 
			}
			
			_tempVal = _val;
			// Inserts the new value into the descending list. Each rank is compared with the new
			// value in _tempVal, while _val carries the entry being pushed down. For example, with
			// stored 50, 30, 10 and a new 40: rank 0 is kept, rank 1 becomes 40 (carrying 30),
			// rank 2 becomes 30 (carrying 10), rank 3 gets 10, and rank 4 gets 0 with an empty
			// timestamp. A tie keeps the older entry.
			for (int _level = 0; _level < MAX_SCORE_RECORDS; _level++) {
				if (PlayerPrefs.HasKey(_level + _scoreType.ToString())) {
					if (PlayerPrefs.GetInt(_level + _scoreType.ToString()) < _tempVal) {
						_value = PlayerPrefs.GetInt(_level + _scoreType.ToString());
						_timestamp = PlayerPrefs.GetString(_level + _scoreType.ToString() + "Timestamp");
						
						PlayerPrefs.SetInt(_level + _scoreType.ToString(), _val);
                        PlayerPrefs.SetString(_level + _scoreType.ToString() + "Timestamp", _newTimestamp);
                        
						_val = _value; 
                        _newTimestamp = _timestamp;
                    }
				} else {
					PlayerPrefs.SetInt(_level + _scoreType.ToString(), _val);
                    PlayerPrefs.SetString(_level + _scoreType.ToString() + "Timestamp", _newTimestamp);
                    _val = 0;
                    _newTimestamp = string.Empty;
                }
			}
		}
	}
	
	private void DisplayLeaderboard(ScoreType scoreType) {
		for (int _pos = 0; _pos < MAX_SCORE_RECORDS; _pos++) {
			// Right-aligns the timestamp in 18 characters and left-aligns the value in 6. A
			// missing key shows an empty string and 0.
			GUI.Box(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), string.Format("{0,18} : {1,-6}", PlayerPrefs.GetString(_pos + scoreType.ToString() + "Timestamp"), PlayerPrefs.GetInt(_pos + scoreType.ToString())));
		}
	
		buttonPos++;
		
		if (GUI.Button(new Rect(buttonBaseX, buttonBaseY + (BUTTON_HEIGHT * buttonPos++), BUTTON_WIDTH, BUTTON_HEIGHT), "Return")) {
			// Goes back to the summary view on the next pass.
			displayType = ScoreType.None;
		}
	}
}
