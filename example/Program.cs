// The example host. It does the part that Unity does and no more: it registers the game's scenes,
// loads the first, runs the frame loop on the engine stand-in and feeds the player's input from
// typed commands, one a line, in place of touches and keys. The game's logic stays in src/.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
	static string scene;

	// dotnet run --project example -- [prefs file] < commands
	public static void Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : null;
		if (prefs != null) Engine.LoadPrefs(prefs);
		Start();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null) Run(line);
		if (prefs != null) Engine.SavePrefs(prefs);
	}

	public static void Start()
	{
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
		Engine.Frame();
		ShowScene();
	}

	static void ShowScene()
	{
		string now = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		if (now != scene) Console.WriteLine("scene: " + (scene = now));
	}

	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Console.WriteLine("> " + line);
		try
		{
			if (w[0] == "wait" && w.Length == 2) Engine.Wait(Number(w[1]));
			else if (w[0] == "key" && w.Length == 2) { Engine.Press(w[1]); Engine.Frame(); }
			else if (w[0] == "mouse" && w.Length == 3) Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]));
			else if (w[0] == "slide" && w.Length == 3) Find(w[1]).GetComponent<Slider>().value = Number(w[2]);
			else if (w[0] == "click" && w.Length >= 3) Click(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
			else if (w[0] == "aim" && w.Length == 2) Aim(Find(w[1]));
			else if (w[0] == "show" && w.Length <= 2) foreach (GameObject go in w.Length == 2 ? new[] { Find(w[1]) } : Engine.Roots()) Show(go, 0);
			else throw new ArgumentException("unknown command: " + line);
		}
		catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		ShowScene();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
	}

	// As a button does: the pointer events to its handlers, then its OnClick, a public method of
	// the nearest component on the object or above it.
	static void Click(GameObject button, string method, string arg)
	{
		foreach (IPointerDownHandler h in button.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
		foreach (IPointerUpHandler h in button.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
		for (Transform t = button.transform; t != null; t = t.parent)
			foreach (MonoBehaviour m in t.GetComponents<MonoBehaviour>())
			{
				MethodInfo info = m.GetType().GetMethods().FirstOrDefault(i => i.Name == method && i.GetParameters().Length == (arg == null ? 0 : 1));
				if (info == null) continue;
				object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, info.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
				try { info.Invoke(m, args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				return;
			}
		throw new ArgumentException("no method " + method + " on " + button.name);
	}

	// The player's look input: the player's camera turns toward the object's middle.
	static void Aim(GameObject target)
	{
		Collider c = target.GetComponent<Collider>();
		Vector3 point = c ? target.transform.position + target.transform.rotation * c.center : target.transform.position;
		GameObject.Find("Player").GetComponent<playercontroller>().mycamera.LookAt(point);
	}

	// The active objects, each with the text of its Text: the screen as a player reads it.
	static void Show(GameObject go, int depth)
	{
		Text text = go.GetComponent<Text>();
		Console.WriteLine(new string(' ', 2 * depth) + go.name + (text ? ": " + text.text.Replace("\n", " ") : ""));
		for (int i = 0; i < go.transform.childCount; i++)
			if (go.transform.GetChild(i).gameObject.activeSelf) Show(go.transform.GetChild(i).gameObject, depth + 1);
	}
}
