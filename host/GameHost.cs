using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Assets.SimpleLocalization;
using LSTools;
using ProceduralLevel.PowerConsole;
using Rewired;
using SolneVel;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: boots the game, runs the frames and turns command lines into input.
/// </summary>
public static class GameHost
{
	private const int FRAMES_PER_LINE = 120;

	/// <summary> Set once the application quits; no frame runs after it. </summary>
	public static bool Quit { get; private set; }

	/// <summary> Options: --screen WxH, --save DIR, --data DIR. </summary>
	public static void Boot(string[] args)
	{
		Engine.Reset();
		ReInput.Host.Reset();
		var options = new Dictionary<string, string> { ["--screen"] = "1920x1080", ["--save"] = "save", ["--data"] = FindData() };
		for (int i = 0; i + 1 < args.Length; i += 2)
			options[args[i]] = args[i + 1];

		string[] size = options["--screen"].Split('x');
		Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
		Application.persistentDataPath = Path.GetFullPath(options["--save"]);
		LocalizationManager.CsvPath = Path.Combine(options["--data"], "Localization.csv");
		Quit = false;
		Application.quitting += () => Quit = true;

		GameData.Load(options["--data"]);
		Scenes.CreateAssets();
		SceneManager.RegisterSceneBuilder("menu", Scenes.Menu);
		SceneManager.RegisterSceneBuilder("game", Scenes.Game);
		SceneManager.RegisterSceneBuilder("credits", Scenes.Credits);

		Engine.Build(() => new GameObject("GolfManager").AddComponent<GolfManager>());
		SceneManager.LoadSceneAsync("menu");
		while (SceneManager.GetActiveScene().name != "menu")
			Engine.Frame();
	}

	/// <summary> Runs one input line: its commands in consecutive frames, then 2 s of frames. </summary>
	public static void Run(string line)
	{
		line = line.Split('#')[0];
		if (line.Trim().Length == 0)
			return;

		foreach (string command in line.Split(';'))
		{
			if (Quit)
				return;
			Execute(command.Trim());
			Frames(1);
		}
		Frames(FRAMES_PER_LINE);
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count && !Quit; i++)
			Engine.Frame();
	}

	private static void Execute(string command)
	{
		string[] words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		float[] numbers = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f).Concat(new float[4]).ToArray();

		switch (words.Length > 0 ? words[0] : string.Empty)
		{
			case "":
				break;
			case "press":
				ReInput.Host.Press(arg.ToUpperInvariant(), ControllerType.Keyboard);
				break;
			case "pad":
				ReInput.Host.Press(arg.ToUpperInvariant(), ControllerType.Joystick);
				break;
			case "stick":
				arg = arg.ToUpperInvariant();
				bool held = arg.Length == 2;
				ReInput.Host.SetAxis("LStickX", held ? (arg[1] == 'E' ? 1f : -1f) : 0f);
				ReInput.Host.SetAxis("LStickY", held ? (arg[0] == 'N' ? 1f : -1f) : 0f);
				break;
			case "key":
				if (Enum.TryParse(arg, true, out KeyCode key))
					Input.SetKeyDown(key);
				else
					Console.WriteLine("[host] unknown key " + arg);
				break;
			case "scroll":
				ReInput.Host.SetActive(ControllerType.Mouse);
				Input.SetScroll(numbers[0]);
				break;
			case "click":
				GameObject button = FindButton(arg);
				if (button == null)
				{
					Console.WriteLine("[host] no active button " + arg);
					break;
				}
				ReInput.Host.SetActive(ControllerType.Mouse);
				EventSystem.current.Click(button);
				break;
			case "submit":
				EventSystem.current.Submit();
				break;
			case "drag":
				ReInput.Host.SetActive(ControllerType.Mouse);
				EventSystem.current.Drag(new Vector2(numbers[0], numbers[1]), new Vector2(numbers[2], numbers[3]));
				break;
			case "wait":
				Frames((int)(numbers[0] * 60f));
				break;
			case "console":
				GameManager game = GolfManager.Instance.Game;
				Message message = game != null ? game.ConsoleView.Console.Execute(arg) : new Message(EMessageType.ERROR, "No console outside a level");
				Console.WriteLine("[console] " + message.Type + ": " + message.Text);
				break;
			case "show":
				Console.Write(Show());
				break;
			default:
				Console.WriteLine("[host] unknown command: " + command);
				break;
		}
	}

	// ---- SHOW

	/// <summary> The screen as text: scene, panels, selection, buttons, texts, and in a level its board, hand, state and camera. </summary>
	public static string Show()
	{
		var panels = new List<string>();
		var buttons = new List<string>();
		var texts = new List<string>();
		foreach (GameObject root in Engine.Roots)
			Collect(root.transform, panels, buttons, texts);

		GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
		var show = new StringBuilder();
		show.AppendLine("scene: " + SceneManager.GetActiveScene().name);
		show.AppendLine("panels: " + string.Join(" ", panels));
		show.AppendLine("selected: " + (selected ? selected.name : "none"));
		show.AppendLine("buttons: " + string.Join(" ", buttons));
		show.AppendLine("texts: " + string.Join(" | ", texts));

		GameManager game = GolfManager.Instance.Game;
		Level level = game != null ? game.LevelMgr.CurrentLevel : null;
		if (level != null)
		{
			for (int y = 0; y < level.YSize; y++)
			{
				var row = new StringBuilder();
				for (int x = 0; x < level.XSize; x++)
				{
					ABlock block = level.Blocks[x, y];
					string cell = block == null ? "-" : (block == level.Ball.CurrentLogicBlock ? "*" : "") + "GSHAPWV"[Array.IndexOf(Scenes.BLOCK_TYPES, block.GetType())] + block.Height;
					row.Append(cell.PadRight(5));
				}
				show.AppendLine(row.ToString().TrimEnd());
			}

			UIHandPanel hand = game.UI.HandPanel;
			show.AppendLine("hand: " + string.Join(" ", hand.SortedCards.Select(card => card == hand.SelectedCard ? "[" + card + "]" : card.ToString())));

			AState state = game.Flow.FSM.GetCurrentState();
			while (state is AGameState parent && parent.FSM.GetCurrentState() != null)
				state = parent.FSM.GetCurrentState();
			show.AppendLine(string.Format("level: {0} moves={1} completed={2} state={3}", level.Data.name, game.LevelMgr.CurrentUndoStack.Count,
				level.IsCompleted ? "true" : "false", state != null ? ((EGameStateID)state.ID).ToString() : "none"));

			Camera cam = game.Camera.GetComponent<Camera>();
			Func<Vector3, string> at = v => FormattableString.Invariant($"{v.x:0.###},{v.y:0.###}");
			string color = string.Concat(new[] { cam.backgroundColor.r, cam.backgroundColor.g, cam.backgroundColor.b }.Select(c => ((int)Math.Round(c * 255)).ToString("X2")));
			IEnumerable<string> playing = game.Camera.GetComponentsInChildren<ParticleSystem>().Where(p => p.isPlaying).Select(p => p.name);
			show.AppendLine(FormattableString.Invariant($"camera: size={cam.orthographicSize:0.###} at={at(cam.transform.position)} background=#{color} plane at={at(game.GetComponentInChildren<CameraBackgroundPlane>().Transform.position)} playing={string.Join(",", playing)}"));
		}
		return show.ToString();
	}

	private static void Collect(Transform transform, List<string> panels, List<string> buttons, List<string> texts)
	{
		GameObject go = transform.gameObject;
		if (!go.activeInHierarchy)
			return;

		if (go.GetComponent<AUIPanel>() != null)
			panels.Add(go.name);
		if (OnScreen(go))
		{
			if (go.GetComponent<UIButton>() != null)
				buttons.Add(go.name);
			TMP_Text text = go.GetComponent<TMP_Text>();
			string shown = text != null ? string.Join(" / ", text.text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)) : string.Empty;
			if (shown.Length > 0)
				texts.Add(shown);
		}
		foreach (Transform child in transform)
			Collect(child, panels, buttons, texts);
	}

	/// <summary> Across the screen's width: the world carousel's other pages lie beside it. </summary>
	private static bool OnScreen(GameObject go)
	{
		float x = go.transform.position.x;
		return x >= 0f && x <= Screen.width;
	}

	/// <summary> The active button named name, one on screen first. </summary>
	private static GameObject FindButton(string name)
	{
		var found = new List<GameObject>();
		foreach (GameObject root in Engine.Roots)
			foreach (UIButton button in root.GetComponentsInChildren<UIButton>())
				if (button.name == name)
					found.Add(button.gameObject);
		return found.FirstOrDefault(OnScreen) ?? found.FirstOrDefault();
	}

	private static string FindData()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "data", "levels.json")))
					return Path.Combine(dir.FullName, "data");
		return "data";
	}
}
