/*
 * Handles menu buttons, the music and sound toggles, and first-run defaults. A single "sound"
 * PlayerPrefs int, also read by PlayerAI, decides whether music and click sounds play. BtnControl
 * works out which screen is open by finding objects named MainMenu, PauseMenu, GameOver or
 * LevelUp. It then plays a click, loads a scene, or sends LoadMenu or UnLoadMenu to the object
 * named GameManager. Awake sets up sound before Start applies the sensitivity default and the
 * camera path.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIController : MonoBehaviour {
	
	public Toggle Tmusic;
	public AudioSource Musix;
	public Toggle Sounds;
	public AudioSource btnSound;
	
	public GameObject MainCamera;
	public GameObject setting_panel;
	void Start()
	{
		// A missing key reads as 0, so 0 counts as unset and becomes 5; a slider value of 0 saved
		// earlier also turns back into 5.
		if (PlayerPrefs.GetFloat ("sensivity") == 0) {
			PlayerPrefs.SetFloat ("sensivity",5);
				}
	
		if (Application.loadedLevelName == "LiveMainMenu") {
			// Moves the camera along the "camerapath" path over 400 seconds, then back again
			// without end.
			iTween.MoveTo(MainCamera, iTween.Hash("path",iTweenPath.GetPath("camerapath"),"time",400, "looptype", iTween.LoopType.pingPong));
		}
		
		// A pause sets timeScale to 0, and Retry from the pause menu reloads without restoring it,
		// so this line ends the freeze in the new scene.
		Time.timeScale=1;
	}
	
	void Awake() {
		// On the very first run, sound defaults to on.
		if (PlayerPrefs.GetInt ("first_time") == 0) {
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.SetInt ("first_time", 1);

				}
		
		CheckSoundToggle ();

		if (PlayerPrefs.GetInt ("sound") == 1) {
			Tmusic.isOn=true;
			Musix.Play();
				} else {
			Tmusic.isOn=false;
			Musix.Stop();
				}
	
	}
	/// <summary>
	/// Only the exact string "skip" does anything.
	/// </summary>
	public void skipButton(string btn_skip)
	{
		if (btn_skip=="skip") {
				GameObject.Find ("horse").SendMessage ("SkipButton");
				}
		}
	private void CheckSoundToggle() {
		if (PlayerPrefs.GetInt ("sound") == 1) {
			// The Sounds toggle is touched only in scene index 0.
			if (Application.loadedLevel == 0) {
				Sounds.isOn = true;
				}
			} else {
			if (Application.loadedLevel == 0) {
				Sounds.isOn = false;
					}
		}

	}
	
	// When menu buttons are pressed
	public void BtnControl( string btnName ) {

		// Main Menu arguments
		if( GameObject.Find("MainMenu") ) {
			
			// When play button pressed
			if( btnName == "Play" ) {
			
				if( PlayerPrefs.GetInt( "sound") == 1 ) { btnSound.Play (); }
					
					Application.LoadLevel("LevelSelection");
				} 
			// When rating button pressed
			else if( btnName == "Rate" ) {
				
				if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }
					
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.velbeno.archery.hunter");
				
				} 
			// When more games button pressed
			else if( btnName == "More" ) {
				
				if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }
					
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=VelbeNo");
				} 
			else if( btnName == "setting" ) {
				
					setting_panel.SetActive(true);
			} 
			
		} 
		// Pause Menu arguments
		else if( GameObject.Find("PauseMenu") ) {
			
			if( btnName == "Resume" ) {
				
				if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }
					
				// Resume must also put timeScale back to 1, because the Pause branch set it to 0.
				GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
				Time.timeScale = 1;
				
				} else if( btnName == "Retry" ) {
				
				if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }
					
				GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
				Application.LoadLevelAsync( Application.loadedLevel );
				} else if( btnName == "Main" ) {
				
				if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }
					
				Time.timeScale = 1;
				GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
					Application.LoadLevelAsync(0);
				
				}
			
		} 
		// Game over
		if( GameObject.Find("GameOver") ) {
			
			// GameOver is checked with a new if rather than else if, so this chain also runs after
			// a main or pause menu branch above.
			if( btnName == "Retry" ) {
				
				if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }
					
				GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
				Application.LoadLevelAsync( Application.loadedLevel );
				} else if( btnName == "Main" ) {
				
				if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }
					
					Application.LoadLevel("LiveMainMenu");
				}
		}
		else if( GameObject.Find("LevelUp") ) {		
			// LevelUp
			
			Debug.Log("Level complete");

			if( btnName == "Next" ) {
					// At Levelup 9 the game returns to scene 0. Otherwise the counter goes up and
					// scene 1 loads; for example 3 becomes 4, and timer then gives 170 seconds.
					if( PlayerPrefs.GetInt("Levelup")==9)
						{
						Application.LoadLevel(0);}
					
					else
						{ GameObject.Find("GameManager").SendMessage("UnLoadMenu", 3);
							PlayerPrefs.SetInt("Levelup",PlayerPrefs.GetInt("Levelup")+1);
							Application.LoadLevel(1);
						}
					} else if( btnName == "Main" ) {
				
					if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }
							Debug.Log("main button press");
				Application.LoadLevel("LiveMainMenu");
						
			} else if( btnName == "Retrys" ) {
				
				if (PlayerPrefs.GetInt ("sound") == 1) { btnSound.Play (); }

				Time.timeScale = 1;
				GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
				Application.LoadLevelAsync( Application.loadedLevel );
				}
		}
		// All Levels arguments
		else {
			
			// Reached whenever neither GameOver nor LevelUp exists, even after a main or pause
			// branch has run, so the click plays on any such press.
			if( PlayerPrefs.GetInt( "sound") == 1 ) { btnSound.Play (); }
			
			if( btnName == "Pause" ) {
				
				// If there is a Pause, LevelUp or GameOver screen dont pause
				if( GameObject.Find("PauseMenu") || GameObject.Find("LevelUp") || GameObject.Find("GameOver") ) {
					return;
				}
				
				GameObject.Find("GameManager").SendMessage("LoadMenu", 1);
				// A timeScale of 0 freezes all deltaTime-based motion and the countdown in timer.
				Time.timeScale = 0;
				
			}
		}
		
	}
	
	// Music toggle
	public void ToggleMusic() {
		
		// ToggleMusic and ToggleSound both write the same "sound" key, so music and sound effects
		// share one setting.
		if( Tmusic.isOn ) {
			PlayerPrefs.SetInt( "sound", 1 );
			Musix.Play();
			
		} else {
			PlayerPrefs.SetInt( "sound", 0 );
			Musix.Pause();
		}
		
	}
	
	// Sound effects toggle
	public void ToggleSound() {
		
		if( Sounds.isOn ) {
			PlayerPrefs.SetInt( "sound", 1 );
			Musix.Play();
		} else {
			PlayerPrefs.SetInt( "sound", 0 );
			Musix.Pause();
		}
	}
}
