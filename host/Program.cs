/*
 * The start: plays the game's scenes as the engine's player would, one frame at a time in game
 * time, and reads a person's commands from standard input.
 *   dotnet run --project host -- [--data DIR] [--device ID] [--language Korean] [--seed N] [SCENE]
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Game time per step is one thirtieth of a second, so "wait 1" runs 30 steps.
	/// </summary>
	public const float FRAME = 1f / 30f;

	public static void Main(string[] args)
	{
		string strData = "data", strScene = "CompanyLogo";
		// Each flag reads the argument after it, so a flag given last throws before anything
		// loads. Any other word names the scene, and the last such word wins.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--data": strData = args[++i]; break;
				case "--device": SystemInfo.deviceUniqueIdentifier = args[++i]; break;
				// The language name is matched ignoring case, and a name not in SystemLanguage
				// throws.
				case "--language": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i], true); break;
				case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
				default: strScene = args[i]; break;
			}
		}
		// Setup comes first so that the data folder, the prefab builders and Frame.LoadScene are
		// set before the first scene loads.
		Setup(strData);
		Frame.Load(strScene);
		// Commands run until standard input ends. A failing command prints "? " and its message,
		// and the loop reads the next line.
		for (string strLine; (strLine = Console.ReadLine()) != null;)
		{
			try { Run(strLine); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
	}

	public static void Setup(string strData)
	{
		// Creates the data folder and its files folder if they are missing;
		// Application.persistentDataPath points at the files folder.
		Directory.CreateDirectory(Path.Combine(strData, "files"));
		Application.dataFolder = Path.GetFullPath(strData);
		Scenes.RegisterPrefabs();
		// Every scene load is announced as "scene NAME" and then built in code by Scenes.Build.
		Frame.LoadScene = strScene =>
		{
			Console.WriteLine("scene " + strScene);
			Scenes.Build(strScene);
		};
	}

	public static void Run(string strLine)
	{
		string[] words = strLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames by rounding: "wait 0.5" gives 0.5 / (1/30) = 15
				// steps, and "wait 0.01" rounds to 0 and steps nothing.
				int nFrames = (int)Math.Round(float.Parse(words[1]) / FRAME);
				for (int i = 0; i < nFrames; i++) Frame.Step(FRAME);
				break;
			// "key W down" presses a key, and any third word other than "down" releases it.
			case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), words[2] == "down"); break;
			case "stick":
				if (words[1] == "off") TCKInput.SetControl("Joystick0", 0f, 0f, TCKTouchPhase.NoTouch);
				else TCKInput.SetControl("Joystick0", float.Parse(words[1]), float.Parse(words[2]), TCKTouchPhase.Moved);
				break;
			case "tap": Tap(words[1], words.Length > 2 ? words[2] : null); break;
			case "stage":
				// Any second word other than "night" sets day.
				DataManager.Instance.m_nDay = int.Parse(words[1]);
				DataManager.Instance.m_bNight = words[2] == "night";
				break;
			case "equip":
				int nSlot = int.Parse(words[1]), nItem = int.Parse(words[2]), nStack = int.Parse(words[3]);
				if (nSlot < 1 || nSlot > 3) throw new ArgumentException("no item slot " + nSlot + "; slots are 1 to 3");
				EquipedItems[] equiped = DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems;
				// EquipedItems is a struct, so the fields are set on the array element itself;
				// slot 1 is index 0.
				equiped[nSlot - 1].nID = nItem;
				equiped[nSlot - 1].nStack = nStack;
				break;
			case "load": Frame.Load(words[1]); break;
			case "show": Console.Write(Screen()); break;
			default: throw new ArgumentException("unknown command " + words[0]);
		}
	}

	// What a button does: the method on the scene's scripts, given the named object where it takes one.
	private static void Tap(string strMethod, string strObject)
	{
		// Only the first script with a public instance method of that name gets the call. A method
		// with parameters gets one argument: the object found by that name, or null.
		foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			MethodInfo method = script.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.Public);
			if (method == null) continue;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { FindAny(strObject) };
			method.Invoke(script, args);
			return;
		}
		throw new ArgumentException("nothing in the scene does " + strMethod);
	}

	public static GameObject FindAny(string strName)
	{
		// Searches inactive objects too and gives the first object with exactly that name, or
		// null.
		return UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).FirstOrDefault(o => o.name == strName);
	}

	public static string Screen()
	{
		StringWriter w = new StringWriter();
		w.WriteLine("scene {0}  {1}x{2}", Frame.loadedLevelName, UnityEngine.Screen.width, UnityEngine.Screen.height);
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>())
			w.WriteLine("  camera {0} enabled={1} background={2}", camera.name, camera.enabled, camera.backgroundColor);
		foreach (MonoBehaviour m in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			// Labels, sprites and textures share one line form with enabled and alpha, and
			// textures add nothing to it. Sliders, buttons and image effects get their own forms,
			// and any other script is not printed.
			string strState = null;
			if (m is UILabel) strState = "text=\"" + ((UILabel)m).text + "\"";
			else if (m is UISprite) strState = "sprite=" + ((UISprite)m).spriteName + " fill=" + ((UISprite)m).fillAmount.ToString("0.##");
			else if (m is UITexture) strState = "";
			if (strState != null) strState = string.Format("enabled={0} alpha={1:0.##} {2}", m.enabled, ((UIWidget)m).alpha, strState);
			else if (m is UISlider) strState = string.Format("enabled={0} value={1:0.##} alpha={2:0.##}", m.enabled, ((UISlider)m).value, ((UISlider)m).alpha);
			else if (m is UIButton) strState = "isEnabled=" + ((UIButton)m).isEnabled;
			else if (m.GetType().Namespace == "UnityStandardAssets.ImageEffects") strState = "enabled=" + m.enabled;
			if (strState != null) w.WriteLine("  {0} {1} {2}", m.GetType().Name, m.name, strState);
		}
		return w.ToString();
	}
}
