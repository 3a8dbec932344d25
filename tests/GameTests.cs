/*
 * Each test loads a scene from the example host, drives it with the stub's frames, clicks and
 * direct messages, then checks objects, preferences, audio and timer text. The engine state is
 * static, so every test starts with Load: it clears preferences, restores a timeScale that a
 * frozen test left at 0, registers the scenes and runs one frame, which is enough for Awake, Start
 * and a first Update.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	static UIController Load (int level, bool sound = true) {
		PlayerPrefs.DeleteAll ();
		if (!sound)
			PlayerPrefs.SetInt ("first_time", 1);
		Time.timeScale = 1;
		Game.Setup ();
		Application.LoadLevel (level);
		Game.Run (0.1f);
		return GameObject.Find ("UI").GetComponent<UIController> ();
	}

	static void PlayerTookOver () {
		Assert.False (GameObject.Find ("horse") || GameObject.Find ("Hint"));
		Assert.True (GameObject.Find ("Player") && GameObject.Find ("GUI") && GameObject.Find ("Timer"));
	}

	static string TimerText () { return GameObject.Find ("Timer").GetComponent<Text> ().text; }

	[Fact]
	public void MainMenuStart () {
		var ui = Load (0, false);
		Assert.False (ui.Tmusic.isOn || ui.Musix.isPlaying || ui.Sounds.isOn);
		ui = Load (0);
		// A fresh start writes these defaults; GetInt results are widened to float so the three
		// compare as one array.
		Assert.Equal (new float[] { 1, 1, 5 }, new[] { PlayerPrefs.GetInt ("sound"), PlayerPrefs.GetInt ("first_time"), PlayerPrefs.GetFloat ("sensivity") });
		Assert.True (ui.Tmusic.isOn && ui.Musix.isPlaying && ui.Sounds.isOn && Time.timeScale == 1);
		var camera = GameObject.Find ("Main Camera").transform;
		// With Load's frame, this puts the checks about 100, 400 and 700 s after loading; both
		// path legs are about 50.2 long, so x = 15 is halfway along the first leg, outbound and
		// again coming back.
		Game.Run (99.9f);
		foreach (var x in new[] { 15, 60, 15 }) {
			Assert.Equal (x, camera.position.x, 1);
			Game.Run (300);
		}
	}

	[Fact]
	public void MainMenuButtons () {
		var ui = Load (0, false);
		Game.Click ("Rate");
		Assert.Equal ("https://play.google.com/store/apps/details?id=com.velbeno.archery.hunter", Application.openedURL);
		Assert.False (ui.btnSound.isPlaying);
		ui = Load (0);
		Game.Click ("More");
		Assert.Equal ("https://play.google.com/store/apps/developer?id=VelbeNo", Application.openedURL);
		Assert.True (ui.btnSound.isPlaying);
		Game.Click ("setting");
		Assert.True (GameObject.Find ("SettingPanel"));
		Game.Click ("Play");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsSaveAndShowTheSensitivity () {
		Load (0);
		// The second pass reopens after a reload: preferences survive LoadLevel, so the slider
		// shows the 8 saved on the first pass.
		for (int open = 0; open < 2; open++) {
			Game.Click ("setting");
			// The panel was inactive, so its behaviour gets Awake and Start only in the frame
			// after it is shown.
			Game.Run (0.1f);
			var settings = GameObject.Find ("SettingPanel").GetComponent<SensivityController> ();
			Assert.Equal (open == 0 ? 5 : 8, settings.sensivity_slider.value);
			settings.sensivity_slider.value = 8;
			settings.SliderControll ();
			settings.BtnOk ();
			Assert.Null (GameObject.Find ("SettingPanel"));
			Application.LoadLevel (0);
		}
	}

	[Fact]
	public void MusicAndSoundToggles () {
		var ui = Load (0);
		// Both handlers write the same sound key, so the key and the music follow whichever toggle
		// was flipped last.
		void Flip (Toggle toggle, System.Action handler, bool on) {
			toggle.isOn = on;
			handler ();
			Assert.Equal (on ? 1 : 0, PlayerPrefs.GetInt ("sound"));
			Assert.Equal (on, ui.Musix.isPlaying);
		}
		Flip (ui.Tmusic, ui.ToggleMusic, false);
		Flip (ui.Sounds, ui.ToggleSound, true);
		Flip (ui.Sounds, ui.ToggleSound, false);
		Flip (ui.Tmusic, ui.ToggleMusic, true);
	}

	[Fact]
	public void IntroRide () {
		Load (1, false);
		Assert.False (GameObject.Find ("horse").audio.isPlaying);
		Load (1);
		var horse = GameObject.Find ("horse");
		var ai = horse.GetComponent<PlayerAI> ();
		Assert.True (horse.audio.isPlaying);
		int reached = 0;
		// Up to 30 s of game time until the horse gets a clip; every frame the horse must lie on
		// the terrain plane, and waypoints count only in order, each within stop (1) of the horse.
		for (int frame = 0; frame < 300 && horse.transform.animation.clip == null; frame++) {
			Game.Run (0.1f);
			var p = horse.transform.position;
			Assert.Equal (0.2f * p.x + 0.1f * p.z, p.y, 2);
			if (reached < 3 && Vector3.Distance (p, ai.Points[reached].transform.position) <= ai.stop)
				reached++;
		}
		Assert.Equal (3, reached);
		var archer = GameObject.Find ("archer").transform.animation;
		Assert.Equal (new[] { "horseIdle", "archerHorseGetOff" }, new[] { horse.transform.animation.clip, archer.clip });
		Assert.True (!horse.audio.isPlaying && archer.wrapMode == WrapMode.Once);
		// The hand-over falls between 2.9 and 3.1 s after the dismount.
		Game.Run (2.9f);
		Assert.True (GameObject.Find ("Hint") && !GameObject.Find ("Player"));
		Game.Run (0.2f);
		PlayerTookOver ();
	}

	[Fact]
	public void Skip () {
		var ui = Load (1);
		ui.skipButton ("back");
		Assert.True (GameObject.Find ("horse") && GameObject.Find ("Hint") && !GameObject.Find ("Player"));
		ui.skipButton ("skip");
		PlayerTookOver ();
	}

	[Fact]
	public void PlayerOnTheGround () {
		Load (1).skipButton ("skip");
		var player = GameObject.Find ("Player");
		player.transform.position = new Vector3 (30, 50, 10);
		Game.Run (0.1f);
		// Snapped to the terrain: 0.2 × 30 + 0.1 × 10 = 7.
		Assert.Equal (7, player.transform.position.y, 3);
		var button = GameObject.Find ("SwitchButton").GetComponent<Button> ();
		Assert.False (button.enabled);
		// The collider is sent straight to the handler and belongs to no object.
		player.SendMessage ("OnTriggerEnter", new Collider ());
		Assert.True (button.enabled);
	}

	[Fact]
	public void LevelTimer () {
		Load (1).skipButton ("skip");
		Game.Run (0.1f);
		Assert.Equal ("01:36:10", TimerText ());
		Game.Run (1);
		// Ten frames of 0.1 s lower the middle field by one.
		Assert.Equal ("01:35:10", TimerText ());
	}

	[Fact]
	public void PauseMenu () {
		var ui = Load (1);
		foreach (var button in new[] { "Retry", "Main" }) {
			ui.skipButton ("skip");
			Game.Click ("Pause");
			// A second Pause leaves the menu open and time frozen rather than toggling back.
			Game.Click ("Pause");
			Assert.True (GameObject.Find ("PauseMenu") && Time.timeScale == 0);
			Game.Click ("Resume");
			Assert.True (!GameObject.Find ("PauseMenu") && Time.timeScale == 1);
			Game.Click ("Pause");
			Game.Click (button);
		}
		Assert.Equal ("LiveMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TimesUp () {
		var ui = Load (1);
		foreach (var button in new[] { "Retry", "Main" }) {
			ui.skipButton ("skip");
			// 972 more frames run the timer out; game time then stops, since timeScale is 0.
			Game.Run (97.2f);
			Assert.Equal ("Time's UP", TimerText ());
			Assert.True (GameObject.Find ("GameOver") && Time.timeScale == 0);
			Game.Click (button);
		}
		Assert.Equal ("LiveMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelUp () {
		Load (1);
		void Press (string button) {
			GameObject.Find ("GameManager").SendMessage ("LoadMenu", 3);
			Game.Click (button);
		}
		Press ("Next");
		Assert.Equal (1, PlayerPrefs.GetInt ("Levelup"));
		GameObject.Find ("UI").SendMessage ("skipButton", "skip");
		Game.Run (0.1f);
		Assert.Equal ("01:58:10", TimerText ());
		Press ("Retrys");
		Assert.True (GameObject.Find ("horse"));
		Press ("Main");
		Assert.Equal ("LiveMainMenu", Application.loadedLevelName);
		Application.LoadLevel (1);
		PlayerPrefs.SetInt ("Levelup", 9);
		Press ("Next");
		Assert.Equal (0, Application.loadedLevel);
	}
}
