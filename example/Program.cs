// The start: it does the engine's part, building each scene's objects in code as the engine would
// load them, and plays the taps, clicks and button presses a player types on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using BelriTra;
using UnityEngine;

/// <summary>
/// Stands in for the host: Load registers each scene's builder and builds the first scene, Run
/// turns each typed command into input or a button message and advances frames, and Show prints the
/// state that results.
/// </summary>
public static class Program {

	/// <summary>
	/// The GUI buttons by name: pressing one sends its message to its target, as an NGUI button does.
	/// </summary>
	static Dictionary<string, (GameObject button, GameObject target, string message)> buttons = new Dictionary<string, (GameObject, GameObject, string)>();

	public static void Main() {
		Console.WriteLine(Load("Scene.Splash"));
		string line;
		// Engine.quit is checked before reading, so a command that quits the game ends the loop
		// without waiting for another line.
		while(!Engine.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>
	/// Scene builders are registered again on each call, which only overwrites the same three keys;
	/// a name that is not registered here makes the dictionary lookup in LoadPending throw.
	/// LoadLevel only records the request, so LoadPending builds the scene at once, and the first
	/// screen shows it without a frame having run.
	/// </summary>
	public static string Load(string scene) {
		Engine.scenes["Scene.Splash"] = Splash;
		Engine.scenes["Scene.MainMenu"] = MainMenu;
		Engine.scenes["Scene.MainLevel"] = MainLevel;
		Application.LoadLevel(scene);
		Engine.LoadPending();
		return Show();
	}

	/// <summary>
	/// Runs one command and gives the screen after it, or a line saying the command is unknown.
	/// </summary>
	public static string Run(string line) {
		// The split is on the first space only, so names with spaces stay whole: "tap Main Camera"
		// gives ["tap", "Main Camera"]. An empty line gives [""], an empty name, and ends as
		// unknown.
		string[] words = line.Trim().Split(' ', 2);
		string name = words.Length > 1 ? words[1] : "";
		// Find only returns active objects, so tapping or clicking a hidden object counts as an
		// unknown name.
		GameObject g = GameObject.Find(name);
		// The wait is turned into 60 frames a second: "wait 1.5" runs 90 frames, and it stops
		// early on quit. The invariant culture makes "0.5" parse with a point in any locale. A
		// negative time runs no frames but still shows the screen.
		if(words[0] == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			for(int i = 0; i < Math.Round(seconds * 60) && !Engine.quit; i++) Engine.Frame();
		} else if((words[0] == "tap" || words[0] == "click") && g != null && Camera.main != null) {
			// The object's world position is projected through the main camera, so the input lands
			// where the object is drawn. Only MainLevel builds a camera tagged MainCamera, so tap
			// and click are unknown in the other scenes.
			Vector3 point = Camera.main.WorldToScreenPoint(g.transform.position);
			// Touch and Click only set input for the next frame; the Frame call below reads it and
			// then clears it.
			if(words[0] == "tap") Engine.Touch(point);
			else Engine.Click(point);
			Engine.Frame();
		} else if(words[0] == "press" && buttons.TryGetValue(name, out var b) && b.button != null) {
			// A hidden button, such as Retry before a crash, sends nothing, but a frame still
			// passes. The null test relies on Object equality, so an entry left from an earlier
			// scene, whose object was killed on load, counts as missing.
			if(b.button.activeInHierarchy) b.target.SendMessage(b.message);
			Engine.Frame();
		} else {
			// An unknown command returns without running a frame, so the game does not advance.
			return "unknown command or name: " + line.Trim();
		}
		return Show();
	}

	/// <summary>
	/// Builds one line of static game state, then one indented line for each label on an active
	/// object. Hidden labels, such as the loss label before a crash, are not listed.
	/// </summary>
	public static string Show() {
		string screen = Application.loadedLevelName + ": score " + Manager.currentScore + ", high score " + Manager.highScore
			+ ", level " + Manager.currentLevel + ", speed " + Number(TranslatorParent.actualSpeed);
		if(SpaceshipPathFunctionality.instance != null) screen += ", ship at x " + Number(SpaceshipPathFunctionality.instance.t.position.x);
		if(TranslatorParent.stopped) screen += ", stopped";
		if(Pauser._paused) screen += ", paused";
		foreach(UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>()) {
			screen += "\n  " + label.name + ": " + label.text;
		}
		return screen;
	}

	/// <summary>
	/// The invariant culture keeps a point as the decimal separator, whatever the locale.
	/// </summary>
	static string Number(float f) {
		return f.ToString(CultureInfo.InvariantCulture);
	}

	static void Splash() {
		new GameObject("SceneLoader").AddComponent<SceneLoader>().loadMainMenu = true;
		Label("Title", "Lane Runner", null);
	}

	static void MainMenu() {
		SceneLoader loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
		loader.currentHighScoreLabel = Label("HighScoreLabel", "", null);
		Button("Play", loader.gameObject, "Load_MainLevel", null);
		Button("Quit", loader.gameObject, "Quit", null);
	}

	/// <summary>
	/// LoadPending runs this while building is set, so no component wakes until it returns. That is
	/// why fields assigned after AddComponent are already in place when Awake runs.
	/// </summary>
	static void MainLevel() {
		GameObject camera = Make("Main Camera", new Vector3(0, 0, -10), null);
		// Camera.main looks for this tag, and tap and click rely on it.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		UILabel levelLabel = Label("LevelLabel", "0", null);
		UILabel progressLabel = Label("ProgressLabel", "0%", null);
		UILabel pauseLabel = Label("PauseLabel", "", null);
		pauseLabel.gameObject.SetActive(false);
		GameObject manager = new GameObject("Manager");
		// The Pause button sends its message to the manager object, which gets its Pauser further
		// down.
		GameObject pause = Button("Pause", manager, "Pause", null);

		GameObject lossGUI = new GameObject("LossGUI");
		lossGUI.AddComponent<LossGUI>();
		lossGUI.AddComponent<SceneLoader>();
		// The loss label and buttons start hidden under lossGUI; LossGUI.Enable shows every child
		// of lossGUI at once.
		Label("LossLabel", "You crashed!", lossGUI.transform).gameObject.SetActive(false);
		// Retry and Menu send their load messages to the SceneLoader on lossGUI.
		Button("Retry", lossGUI, "Load_MainLevel", lossGUI.transform).SetActive(false);
		Button("Menu", lossGUI, "Load_MainMenu", lossGUI.transform).SetActive(false);
		GameObject lossBackground = new GameObject("LossBackground");
		lossBackground.SetActive(false);

		GameObject missile = Box("Missile", new Vector3(0, 0, 0), new Vector3(0.5f, 0.5f, 0.5f), null);
		missile.AddComponent<UnitState>();
		Rigidbody missileBody = missile.AddComponent<Rigidbody>();
		// An inactive missile is skipped by FindObjectsOfType, so it takes no part in physics or
		// updates; the gun only holds its Rigidbody.
		missile.SetActive(false);

		List<ColorChanger> pathColors = new List<ColorChanger>();
		for(int i = 0; i < 3; i++) {
			// Lanes sit at x = -2, 0 and 2 (i * 2 - 2). Each is centred at z 45 and 100 long, so
			// it spans z -5 to 95.
			GameObject p = Box("Path" + i, new Vector3(i * 2 - 2, -0.6f, 45), new Vector3(1.5f, 0.4f, 100), null);
			Path path = p.AddComponent<Path>();
			// _midPoint and _onPathChange_Audio are private, so they are set by reflection. Each
			// midpoint shares its lane's x.
			SetField(path, "_midPoint", Make("Midpoint" + i, new Vector3(i * 2 - 2, 0, 0), p.transform).transform);
			SetField(path, "_onPathChange_Audio", Clip("Sound.Path" + i));
			ColorChanger color = p.AddComponent<ColorChanger>();
			color.r = p.GetComponent<Renderer>();
			pathColors.Add(color);
		}

		GameObject ship = Box("Ship", new Vector3(0, 0, 0), new Vector3(1, 1, 1), null);
		ship.tag = "Player";
		GameObject deathEffect = Make("DeathEffect", new Vector3(0, 0, 0), ship.transform);
		deathEffect.SetActive(false);
		SpaceshipState state = ship.AddComponent<SpaceshipState>();
		state.deathSound = Clip("Sound.Death");
		state.deathPrefabPE = deathEffect.transform;
		state.onLossGUI = lossGUI.transform;
		state.onLossGUIBG = lossBackground.transform;
		state.thrusters = Make("Flame", new Vector3(0, 0, -0.7f), ship.transform);
		state.pauseButton = pause;
		ship.AddComponent<SpaceshipPathFunctionality>().allowed_DistanceFromMidpoint = 0.1f;
		ship.AddComponent<SpaceshipGunFunctionality>().missile = missileBody;
		AudioSource thrusterSource = ship.AddComponent<AudioSource>();
		thrusterSource.clip = Clip("Sound.Thrusters");
		Thrusters thrusters = ship.AddComponent<Thrusters>();
		thrusters.thrusterSound = thrusterSource.clip;
		thrusters.source = thrusterSource;

		// Three rows of obstacles, each leaving one lane free, each followed by a score gate.
		GameObject world = Make("World", new Vector3(0, 0, 0), null);
		world.AddComponent<TranslatorParent>();
		Material scored = Paint("Material.Scored", 1);
		// The lane each row leaves free: row 1 leaves x = 2, row 2 x = -2 and row 3 x = 0. Rows
		// lie at z 30, 60 and 90, and each gate sits 2 behind its row and is 6 wide, enough to
		// cover all lanes. Obstacles are named by x / 2 + 1, so x = -2, 0 and 2 give the suffixes
		// 0, 1 and 2.
		int[] freeLane = { 2, -2, 0 };
		for(int row = 1; row <= 3; row++) {
			List<Transform> obstacles = new List<Transform>();
			for(int x = -2; x <= 2; x += 2) {
				if(x == freeLane[row - 1]) continue;
				// Parenting to the world makes each obstacle move with it, because children keep
				// their offset from their parent.
				GameObject obstacle = Box("Obstacle" + row + "-" + (x / 2 + 1), new Vector3(x, 0, row * 30), new Vector3(1, 1, 1), world.transform);
				obstacle.AddComponent<CubeObstacle_UnitState>();
				obstacles.Add(obstacle.transform);
			}
			ModifyScore gate = Box("Gate" + row, new Vector3(0, 0, row * 30 + 2), new Vector3(6, 1, 0.5f), world.transform).AddComponent<ModifyScore>();
			gate._obstacleList = obstacles;
			gate.onScoreMaterial = scored;
		}

		GameObject underPath = Make("UnderPath", new Vector3(0, -1, 0), null);
		LevelUp_PathTranslator sweep = underPath.AddComponent<LevelUp_PathTranslator>();
		sweep.emptyGOTransform = Make("UnderPathStart", new Vector3(0, 0, 0), null).transform;
		sweep.speed = 40;
		sweep.dir = Vector3.forward;
		sweep.finalObject = Make("UnderPathEnd", new Vector3(0, -1, 60), null).transform;
		sweep.distanceFromFinalObject = 1;
		underPath.SetActive(false);

		manager.AddComponent<Manager_Mono>().timeToLevel_GUI = progressLabel;
		OnLevelUp levelUp = manager.AddComponent<OnLevelUp>();
		levelUp.onLevelUp_Sound = Clip("Sound.LevelUp");
		levelUp.levelGUI = levelLabel;
		levelUp.underPathGraphical = underPath;
		levelUp.cachedMaterialAlphaFaders = pathColors;
		levelUp.themes.Add(Theme(1, new Color(0.2f, 0.6f, 1, 1), false));
		levelUp.themes.Add(Theme(2, new Color(1, 0.4f, 0.2f, 1), true));
		Pauser pauser = manager.AddComponent<Pauser>();
		pauser.unpauseButton = pause;
		pauser.pauseLabel = pauseLabel;
		pauser.resumeSound = Clip("Sound.Resume");

		// The minimap camera is not tagged MainCamera, so Camera.main still finds the Main Camera.
		GameObject minimap = Make("Minimap", new Vector3(0, 20, -10), null);
		minimap.AddComponent<Camera>();
		UIViewport viewport = minimap.AddComponent<UIViewport>();
		viewport.topLeft = Make("MinimapTopLeft", new Vector3(2.5f, 4.5f, 0), null).transform;
		viewport.bottomRight = Make("MinimapBottomRight", new Vector3(4.5f, 2, 0), null).transform;
	}

	/// <summary>
	/// A skybox root holding one faded skybox; a hidden one starts with alpha 0.
	/// </summary>
	static OnLevelUp.LevelTheme Theme(int number, Color pathColor, bool hidden) {
		// The stars sit at z 200 under the root. A hidden theme gets a material with alpha 0, and
		// initiallyHide is set to match.
		GameObject root = Make("Skybox" + number, new Vector3(0, 0, 0), null);
		GameObject sky = Make("Stars" + number, new Vector3(0, 0, 200), root.transform);
		sky.AddComponent<Renderer>().material = Paint("Material.Stars" + number, hidden ? 0 : 1);
		sky.AddComponent<MaterialAlphaFader>().initiallyHide = hidden;
		return new OnLevelUp.LevelTheme { skyboxRoot = root.transform, pathwayColor = pathColor };
	}

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps the world position, so
	/// the position given here is always a world position.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent) {
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.transform.parent = parent;
		return g;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, Transform parent) {
		GameObject g = Make(name, position, parent);
		g.AddComponent<Collider>().size = size;
		g.AddComponent<Renderer>().material = Paint("Material." + name, 1);
		return g;
	}

	static UILabel Label(string name, string text, Transform parent) {
		UILabel label = Make(name, new Vector3(0, 0, 0), parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Registers the button under its name so that press can find it; a later button with the same
	/// name, for example from a rebuilt scene, replaces the entry.
	/// </summary>
	static GameObject Button(string name, GameObject target, string message, Transform parent) {
		GameObject button = Label(name, name, parent).gameObject;
		buttons[name] = (button, target, message);
		return button;
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static Material Paint(string name, float alpha) {
		return new Material { name = name, color = new Color(1, 1, 1, alpha) };
	}

	/// <summary>
	/// Sets a serialized private field, as the engine does when it loads a scene.
	/// </summary>
	static void SetField(object component, string field, object value) {
		// GetField with NonPublic searches only the component's own type, so a private field
		// declared in a base class is not found. In that case SetValue is called on null and
		// throws.
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}
}
