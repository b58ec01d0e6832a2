// The start, doing the engine's part: it builds the scenes as the editor would and plays input lines.
using System;
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector3 = System.Numerics.Vector3;

/// <summary>
/// Scenes register in build order, so MainMenu gets index 0, LevelSelection 1 and Level 2;
/// LevelSelection creates nothing, so only its name is seen.
/// </summary>
public static class Game {

	static Game() {
		SceneManager.AddScene("MainMenu", MainMenu);
		SceneManager.AddScene("LevelSelection", () => { });
		SceneManager.AddScene("Level", Level);
	}

	public static void Main() {
		Start();
		// Each console line is played as one Step until input ends.
		for (string line; (line = Console.ReadLine()) != null;) Step(line);
	}

	// A new run of the game: nothing of an earlier one is left.
	public static void Start() {
		// ToList copies first because Destroy removes from GameObject.all; unlike a scene load,
		// this also destroys objects kept by DontDestroyOnLoad.
		GameObject.all.ToList().ForEach(UnityEngine.Object.Destroy);
		SceneManager.LoadScene("MainMenu");
		MonoBehaviour.Frame(0);
	}

	public static void Step(string line) {
		// The appended null fills the next slot, so a one-word line has words[1] null and sends
		// nothing, and a two-word message passes a null argument.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append(null).ToArray();
		if (words[0] == "wait") {
			// Waiting runs in frames of 0.1 seconds before time scale: "wait 2.9" is 29 frames,
			// and "wait 0.25" rounds half to even, giving 2.
			for (var i = Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 10); i > 0; i--) MonoBehaviour.Frame(0.1f);
		} else if (words[0] == "level") {
			// This is what the level select would leave behind: "level 3" sets arguments "3" and
			// the name "Level 3".
			MadLevel.arguments = words[1];
			MadLevel.currentLevelName = "Level " + words[1];
			SceneManager.LoadScene("Level");
		} else if (words[1] != null) {
			// "Boy OnTriggerEnter Girl" calls OnTriggerEnter on each script of the active object
			// named Boy; an unknown or hidden name does nothing.
			GameObject.Find(words[0])?.SendMessage(words[1], words[2]);
		}
		// The zero-length frame wakes and starts any new scripts and updates each once without
		// advancing time.
		MonoBehaviour.Frame(0);
	}

	static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	static GameObject Hidden(string name) {
		var g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Points sit at z 10 with the given x; turn is a Y rotation in degrees, so Start3 is at x 3,
	/// turned 90.
	/// </summary>
	static Transform Point(string name, float x, float turn = 0) {
		var t = new GameObject(name).transform;
		t.position = new Vector3(x, 0, 10);
		t.rotation = new Vector3(0, turn, 0);
		return t;
	}

	static void MainMenu() {
		Add<splashscene>("Splash");
		var menu = Add<MainMenu>("MainMenu");
		menu.RateLink = "https://example.com/rate";
		menu.MoreLink = "https://example.com/more";
		menu.audioC = Add<musicManager>("MusicManager").gameObject.AddComponent<AudioSource>();
		menu.audioC.volume = 0.7f;
		menu.SettinPanel = Hidden("SettinPanel");
		menu.onC = new Sprite { name = "on" };
		menu.offC = new Sprite { name = "off" };
		menu.SoundButton = Add<Button>("SoundButton");
		menu.SoundButton.gameObject.AddComponent<Image>().sprite = menu.onC;
		menu.SoundOn_Off = true;
	}

	static GameObject Runner(string name, float goal) {
		var g = new GameObject(name);
		g.AddComponent<RunC>().WayPoint = Point(name + "Goal", goal);
		g.AddComponent<Animator>();
		g.AddComponent<UnityEngine.AI.NavMeshAgent>();
		g.AddComponent<Collider>();
		return g;
	}

	static void Level() {
		var m = Add<LevelManager>("LevelManager");
		m.RateLink = "https://example.com/rate";
		m.canvasSuccess = Hidden("SuccessCanvas");
		m.canvasFail = Hidden("FailCanvas");
		m.canvasPause = Hidden("PauseCanvas");
		m.UiCanvas = Add<Canvas>("UiCanvas");
		m.UiCanvas.enabled = false;
		// There are six of each, indexed 0 to 5, matching level numbers 0 to 5.
		m.Levels = Enumerable.Range(0, 6).Select(i => Hidden("Level" + i)).ToArray();
		m.LevelInstructions = Enumerable.Range(0, 6).Select(i => "Instruction " + i).ToArray();
		m.PlayerPositionsC = Enumerable.Range(0, 6).Select(i => Point("Start" + i, i, 30 * i)).ToArray();
		m.PlayerC = new GameObject("Player").transform;
		m._LevelInstruction = Add<Text>("Instruction");
		m.myTimer = 90;
		m.TimerText = Add<Text>("Timer");
		m.timeStop = true;
		m.SuccessScore = Add<Text>("SuccessScore");
		m.FailScore = Add<Text>("FailScore");
		m.Boy = Runner("Boy", -20);
		m.Girl = Runner("Girl", 20);
		var boss = Point("Boss", 0).gameObject;
		boss.tag = "Boss";
		boss.AddComponent<Collider>();
		var setting = Add<LevelSetting>("LevelSetting");
		setting.TimeAfterStart = 2;
		setting.onStartGame = new UnityEngine.Events.UnityEvent();
		// The start event fires after TimeAfterStart, two seconds, and calls OK on the manager.
		setting.onStartGame.AddListener(m.OK);
		var cut = Add<SetPos>("SetPos");
		cut.Player1 = m.Boy.transform;
		cut.Player2 = m.Girl.transform;
		cut.HideScene1 = new GameObject("Scene1");
		cut.ShowScene2 = Hidden("Scene2");
		cut.showTime = 1;
	}
}
