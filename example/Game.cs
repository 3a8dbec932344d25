// The example host: builds each scene's objects in code as Unity would load them, runs frames and clicks buttons.
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	public static void Main () {
		Setup ();
		// Index 0 in Setup's table, so this builds the main menu through MainMenu; Run (5) then
		// steps 50 frames.
		Application.LoadLevel (0);
		Run (5);
		var camera = GameObject.Find ("Main Camera").transform.position;
		Debug.Log (string.Format ("main menu: camera at ({0:0.0}, {1:0.0}, {2:0.0})", camera.x, camera.y, camera.z));
		Click ("Play");
		Debug.Log ("Play loads " + Application.loadedLevelName);
		Application.LoadLevel (1);
		float start = Time.time;
		// Polls 0.1 s at a time until an active object named Player exists; the horse has the
		// Player tag but is named horse, so it never matches.
		do
			Run (0.1f);
		while (!GameObject.Find ("Player"));
		Debug.Log (string.Format ("the player takes over after {0:0.0} s", Time.time - start));
		Run (2);
		Debug.Log ("timer: " + GameObject.Find ("Timer").GetComponent<Text> ().text);
	}

	public static void Setup () {
		// Scene indexes follow array order: 0 main menu, 1 level, 2 level selection, whose empty
		// builder leaves a cleared scene with nothing in it.
		Application.levels = new (string, System.Action)[] { ("LiveMainMenu", MainMenu), ("Level", Level), ("LevelSelection", () => { }) };
	}

	public static void Run (float seconds) {
		// Steps round(seconds × 10) frames of 0.1 s each, so Run (0.1f) is one frame and Run
		// (2.9f) is 29; a duration under 0.05 s runs none.
		for (int frame = 0; frame < System.MathF.Round (seconds * 10); frame++)
			PlayerLoop.Frame (0.1f);
	}

	public static void Click (string button) {
		// Finds the first active object named UI; if there is none the call fails on null, and if
		// no behaviour on it has BtnControl the stub's SendMessage throws.
		GameObject.Find ("UI").SendMessage ("BtnControl", button);
	}

	static void MainMenu () {
		var camera = new GameObject ("Main Camera");
		var path = camera.AddComponent<iTweenPath> ();
		path.pathName = "camerapath";
		path.nodes = new[] { new Vector3 (0, 10, 0), new Vector3 (30, 14, 40), new Vector3 (60, 10, 0) };
		var ui = Ui ();
		ui.MainCamera = camera;
		ui.setting_panel = Hidden ("SettingPanel");
		var settings = ui.setting_panel.AddComponent<SensivityController> ();
		settings.setting_panel = ui.setting_panel;
		settings.sensivity_slider = ui.setting_panel.AddComponent<Slider> ();
		new GameObject ("MainMenu");
	}

	static void Level () {
		// Created first because Point samples Terrain.activeTerrain; with the plane y = 0.2x +
		// 0.1z, Point (10, 5) sits at y = 2.5.
		new GameObject ("Terrain").AddComponent<Terrain> ().height = (x, z) => 0.2f * x + 0.1f * z;
		var horse = new GameObject ("horse");
		horse.tag = "Player";
		horse.AddComponent<AudioSource> ();
		horse.AddComponent<Animation> ();
		var ai = horse.AddComponent<PlayerAI> ();
		ai.Points = new[] { Point (10, 5), Point (20, 20), Point (5, 30) };
		ai.stop = 1;
		var archer = new GameObject ("archer");
		archer.AddComponent<Animation> ();
		ai.myTransformArcher = archer.transform;
		ai.Player = new GameObject ("Player");
		var button = new GameObject ("SwitchButton").AddComponent<Button> ();
		button.enabled = false;
		ai.Player.AddComponent<PlayerCollision> ().btn_switch_player = button;
		ai.AiPlayer = horse;
		ai.GUI = new GameObject ("GUI");
		ai.Hint = new GameObject ("Hint");
		ai.Timer = new GameObject ("Timer");
		ai.Timer.AddComponent<timer> ().myTime = ai.Timer.AddComponent<Text> ();
		Ui ();
		new GameObject ("GameManager").AddComponent<GameManager> ().Menus = new[] { Hidden ("PauseMenu"), Hidden ("GameOver"), Hidden ("LevelUp") };
	}

	/// <summary>
	/// The toggles and audio sources share the UI object, so GetComponent would return only the
	/// first of each; the fields keep them apart.
	/// </summary>
	static UIController Ui () {
		var go = new GameObject ("UI");
		var ui = go.AddComponent<UIController> ();
		ui.Tmusic = go.AddComponent<Toggle> ();
		ui.Sounds = go.AddComponent<Toggle> ();
		ui.Musix = go.AddComponent<AudioSource> ();
		ui.btnSound = go.AddComponent<AudioSource> ();
		return ui;
	}

	static GameObject Point (float x, float z) {
		var point = new GameObject ("Point");
		point.transform.position = new Vector3 (x, Terrain.activeTerrain.SampleHeight (new Vector3 (x, 0, z)), z);
		return point;
	}

	static GameObject Hidden (string name) {
		var go = new GameObject (name);
		go.SetActive (false);
		return go;
	}
}
