/*
 * Runs a scripted session against the game. Boot registers the scenes and prefabs once per
 * process, resets the Engine, forgets closed objects and loads the menu scene. Run and Command
 * then take one text line at a time: the first word picks an entry in the commands table, the
 * argument count is checked, and the handler acts through the Engine and usually advances one
 * frame. Handlers look objects up by name through Find, which also consults the objects remembered
 * by open and close, and inactive children. Run adds the log lines the game wrote during the
 * command in front of its output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Unity's part of a session: loads the menu scene, then runs the player's commands.
public static class Host
{
	/// <summary>
	/// Set by the first Boot, so later Boots skip registering the scenes and prefabs again and only
	/// reset.
	/// </summary>
	static bool registered;
	// Objects switched off by "close": an inactive root is found by no search, so "open" looks here too.
	static readonly Dictionary<string, GameObject> closed = new Dictionary<string, GameObject>();
	/// <summary>
	/// Arguments are parsed and values printed with the invariant culture, so "1.5" means one and a
	/// half whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	// command → (number of arguments at least, handler)
	static readonly Dictionary<string, Tuple<int, Func<string[], string>>> commands = new Dictionary<string, Tuple<int, Func<string[], string>>>
	{
		{ "send", Cmd(2, Send) },
		{ "open", Cmd(1, a => SetActive(a[0], true)) },
		{ "close", Cmd(1, a => SetActive(a[0], false)) },
		{ "stick", Cmd(2, Stick) },
		{ "touch", Cmd(3, a => { Engine.SetTouch((TouchPhase)Enum.Parse(typeof(TouchPhase), a[0], true), new Vector2(F(a[1]), F(a[2]))); return Frame(); }) },
		{ "click", Cmd(1, Click) },
		{ "key", Cmd(1, a => { Engine.PressKey(a[0]); return Frame(); }) },
		{ "move", Cmd(4, a => With(a[0], go => { go.transform.position = new Vector3(F(a[1]), F(a[2]), F(a[3])); return Frame(); })) },
		{ "wait", Cmd(1, a => { Engine.Step(F(a[0])); return ""; }) },
		{ "show", Cmd(1, a => With(a[0], Show)) },
		{ "state", Cmd(0, a => State()) },
		{ "quit", Cmd(0, a => "bye") },
	};

	static Tuple<int, Func<string[], string>> Cmd(int args, Func<string[], string> run)
	{
		return Tuple.Create(args, run);
	}

	public static void Boot(string dataPath = null)
	{
		if (!registered)
		{
			MenuScene.Register();
			GameplayScene.Register();
			registered = true;
		}
		Engine.Reset();
		// Entries from an earlier session would point at that session's objects.
		closed.Clear();
		if (dataPath != null)
			Engine.DataPath = dataPath;
		// The installed data folder has the Desktop folder ScreenShot writes into (Unity creates no folder for it).
		System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Application.dataPath, "Desktop"));
		Engine.LoadScene("MenuScene");
		// One 0.2 s step lets the menu scene's objects start before the first command arrives.
		Engine.Step(0.2f);
	}

	/// <summary>Runs one command; returns the log lines the game wrote during it, then the command's own output.</summary>
	public static string Run(string line)
	{
		// The log count is taken first, so only lines written during this command are returned:
		// with 10 lines before and 13 after, the last 3 come back, then the output.
		int from = Engine.Logs.Count;
		string output = Command(line);
		List<string> lines = Engine.Logs.Skip(from).ToList();
		if (output.Length > 0)
			lines.Add(output);
		return string.Join("\n", lines);
	}

	/// <summary>Runs one command; returns only its own output (the game's log lines go to the console).</summary>
	public static string Command(string line)
	{
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
		// so "move  TRex 1 2 3" gives five words.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		Tuple<int, Func<string[], string>> cmd;
		if (words.Length == 0)
			return "";
		if (!commands.TryGetValue(words[0], out cmd))
			return "error: unknown command '" + words[0] + "'";
		// Only too few words are refused; extra words reach the handler, and send joins everything
		// after its second word into one argument.
		if (words.Length - 1 < cmd.Item1)
			return "error: " + words[0] + " needs " + cmd.Item1 + " argument(s)";
		// A non-number given to F raises FormatException and an unknown TouchPhase name raises
		// ArgumentException; both become error lines, while any other exception reaches the
		// caller.
		try
		{
			return cmd.Item2(words.Skip(1).ToArray());
		}
		catch (FormatException e)
		{
			return "error: " + e.Message;
		}
		catch (ArgumentException e)
		{
			return "error: " + e.Message;
		}
	}

	static float F(string s)
	{
		return float.Parse(s, inv);
	}

	/// <summary>
	/// Handlers return this empty string, so a command that succeeds adds no output line.
	/// </summary>
	static string Frame()
	{
		Engine.Step(Engine.FrameTime);
		return "";
	}

	// Active object of that name, else any object of that name (inactive ones too); "Parent/Child" picks a child.
	static GameObject Find(string name)
	{
		// Only the part before the first slash is searched by name; the rest goes to
		// Transform.Find as a path. A leading slash, at index 0, is not split.
		int slash = name.IndexOf('/');
		if (slash > 0)
		{
			GameObject parent = Find(name.Substring(0, slash));
			Transform child = parent == null ? null : parent.transform.Find(name.Substring(slash + 1));
			return child == null ? null : child.gameObject;
		}
		GameObject go = GameObject.Find(name);
		// The null check also covers a remembered object that has since been destroyed.
		if (go != null || (closed.TryGetValue(name, out go) && go != null))
			return go;
		// This is the last resort: every Transform that FindObjectsOfType returns is walked with
		// its whole subtree, so inactive children of those objects are found too.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			Transform found = FindIn(t, name);
			if (found != null)
				return found.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Depth-first search that returns the first match in child order.
	/// </summary>
	static Transform FindIn(Transform t, string name)
	{
		if (t.name == name)
			return t;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform found = FindIn(t.GetChild(i), name);
			if (found != null)
				return found;
		}
		return null;
	}

	static string With(string name, Func<GameObject, string> run, bool activeOnly = false)
	{
		GameObject go = Find(name);
		// send and click pass activeOnly, so an object that is found but inactive in the hierarchy
		// is reported as missing.
		if (activeOnly && go != null && !go.activeInHierarchy)
			go = null;
		return go == null ? "error: no " + (activeOnly ? "active " : "") + "object '" + name + "'" : run(go);
	}

	static string Send(string[] a)
	{
		return With(a[0], go =>
		{
			if (a.Length < 3)
				go.SendMessage(a[1]);
			else
				go.SendMessage(a[1], Arg(string.Join(" ", a.Skip(2))));
			return Frame();
		}, true);
	}

	/// <summary>
	/// The order decides the type. A word naming an active object is sent as that GameObject;
	/// otherwise "3" becomes int 3, "2.5" becomes float 2.5, and anything else stays a string.
	/// </summary>
	static object Arg(string s)
	{
		GameObject go = GameObject.Find(s);
		int i;
		float f;
		if (go != null)
			return go;
		if (int.TryParse(s, NumberStyles.Integer, inv, out i))
			return i;
		if (float.TryParse(s, NumberStyles.Float, inv, out f))
			return f;
		return s;
	}

	static string SetActive(string name, bool active)
	{
		return With(name, go =>
		{
			// The object is stored for both open and close, so a later "open" still finds a root
			// that SetActive(false) has hidden from GameObject.Find.
			closed[name] = go;
			go.SetActive(active);
			return Frame();
		});
	}

	static string Stick(string[] a)
	{
		GameObject go = GameObject.FindWithTag("Joystick");
		EasyMobileJoystick stick = go == null ? null : go.GetComponent<EasyMobileJoystick>();
		if (stick == null)
			return "error: no joystick";
		// Without touches the joystick keeps what is set here.
		stick.position = new Vector2(F(a[0]), F(a[1]));
		return Frame();
	}

	static string Click(string[] a)
	{
		return With(a[0], go =>
		{
			if (Camera.main == null)
				return "error: no main camera";
			// The press and the release come one frame apart at the object's screen point, so
			// mouse-down and mouse-up handling each get their own frame.
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			Engine.SetMouse(p, true);
			Frame();
			Engine.SetMouse(p, false);
			return Frame();
		}, true);
	}

	static string Show(GameObject go)
	{
		// Only the parts whose components are present are appended, with numbers in the invariant
		// culture.
		string s = go.name + ": active=" + go.activeInHierarchy;
		Text text = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		CanvasGroup group = go.GetComponent<CanvasGroup>();
		Button button = go.GetComponent<Button>();
		Toggle toggle = go.GetComponent<Toggle>();
		if (text != null)
			s += " text=\"" + text.text + "\"";
		if (image != null)
			s += " fill=" + image.fillAmount.ToString(inv) + " alpha=" + image.color.a.ToString(inv) + (image.sprite != null ? " sprite=" + image.sprite.name : "");
		if (group != null)
			s += " group-alpha=" + group.alpha.ToString(inv);
		if (button != null)
			s += " interactable=" + button.interactable;
		if (toggle != null)
			s += " on=" + toggle.isOn;
		ParticleSystem particles = go.GetComponent<ParticleSystem>();
		Renderer renderer = go.GetComponent<Renderer>();
		if (group != null)
			s += " group-input=" + (group.interactable ? "on" : "off");
		if (particles != null)
			s += " emission=" + particles.enableEmission;
		if (renderer != null)
			s += " shown=" + renderer.enabled + (renderer.material != null ? " material=" + renderer.material.name : "");
		Slider slider = go.GetComponent<Slider>();
		if (slider != null)
			s += " value=" + slider.value.ToString("0.###", inv);
		foreach (AudioSource audio in go.GetComponents<AudioSource>())
			s += " audio(mute=" + audio.mute + " playing=" + audio.isPlaying + " volume=" + audio.volume.ToString("0.###", inv) + ")";
		SoundManager sound = go.GetComponent<SoundManager>();
		if (sound != null)
			s += " played=" + sound.lastSound;
		return s;
	}

	static string State()
	{
		// Each GameManager field prints "-" when no GameManager exists, as in a scene without one.
		GameManager gm = UnityEngine.Object.FindObjectOfType<GameManager>();
		return string.Join("\n",
			"scene=" + Application.loadedLevelName + " state=" + (gm != null ? gm.GetCurrentGameState().ToString() : "-") + " previous=" + (gm != null ? gm.GetPreviousGameState().ToString() : "-"),
			"coins=" + UserPrefs.totalCoins + " playerID=" + UserPrefs.playerID + " xpLevel=" + ExperienceManager.currentExpLevel + " quest=" + ExperienceManager.currentQuest,
			"sound=" + (gm != null ? gm.GetSoundState().ToString() : "-") + " adsRequested=" + AdNetwork.Requested + " adsShown=" + AdNetwork.Shown,
			"purchases=" + (Billing.Requests.Count == 0 ? "-" : string.Join(",", Billing.Requests)));
	}
}
