// Shared set-up: each test starts from an empty scene, a fresh DataManager and account, a seeded
// Random and its own data folder; the server stand-in runs in-process on a free loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string m_strData = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected readonly List<string> m_lstLog = new List<string>();
	protected GameServer m_Server;

	protected GameTest()
	{
		Host.Setup(m_strData);
		Debug.logHandler = m_lstLog.Add;
		Environment.SetEnvironmentVariable("http_proxy", "127.0.0.1:9");
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Input.SetKey(key, false);
		TCKInput.SetControl("Joystick0", 0f, 0f, TCKTouchPhase.NoTouch);
		Frame.Load("blocked");
		Frame.Step(0f);
		NewDataManager();
		UnityEngine.Random.InitState(7);
		Time.timeScale = 1f;
		UnityEngine.Screen.width = 1280;
		UnityEngine.Screen.height = 720;
		SystemInfo.deviceUniqueIdentifier = "test-device";
		Application.systemLanguage = SystemLanguage.English;
	}

	// As when the game starts anew: the next DataManager.Instance is a fresh one. The old
	// instance's finalizer would clear the new one, so it is kept from running.
	protected static void NewDataManager()
	{
		FieldInfo instance = typeof(DataManager).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static);
		if (instance.GetValue(null) != null) GC.SuppressFinalize(instance.GetValue(null));
		instance.SetValue(null, null);
	}

	public void Dispose()
	{
		if (m_Server != null) m_Server.Stop();
		Directory.Delete(m_strData, true);
	}

	protected void StartServer(string strVersion = "1.0.0", params string[] blocked)
	{
		m_Server = new GameServer(0, strVersion, blocked);
		m_Server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + m_Server.Port);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string strCommand in commands) Host.Run(strCommand);
	}

	protected static string Scene { get { return Frame.loadedLevelName; } }

	protected static T Widget<T>(string strName) { return Host.FindAny(strName).GetComponent<T>(); }

	protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

	protected static PlayerControl PlayerControl { get { return Player.GetComponent<PlayerControl>(); } }

	protected static void StartStage(int nDay, bool bNight)
	{
		Run("stage " + nDay + (bNight ? " night" : " day"), "load InGame", "wait 0.1");
	}

	// A zombie from the game's own prefab, placed relative to the player.
	protected static GameObject Zombie(float x, float z)
	{
		GameObject objZombie = UnityEngine.Object.Instantiate(Resources.Load("Monster/SimpleZombies_01_Blue")) as GameObject;
		objZombie.transform.position = Player.transform.position + new Vector3(x, 0f, z);
		return objZombie;
	}

	// Solid blocks on the four sides stop every spawn ray.
	protected static void WallIn()
	{
		foreach (Vector3 dir in new[] { Vector3.forward, Vector3.back, Vector3.right, -Vector3.right })
		{
			GameObject objWall = new GameObject("Wall");
			objWall.AddComponent<Collider>().radius = 2f;
			objWall.transform.position = Player.transform.position + dir * 12f;
		}
	}

	// The HP bar of the one zombie in the scene.
	protected static UISlider ZombieHPBar { get { return Widget<UISlider>("NGUI_Slider_HP_Bar"); } }

	protected static GameObject DropItem(string strPrefab, int nID, float fDistance)
	{
		GameObject objItem = UnityEngine.Object.Instantiate(Resources.Load(strPrefab)) as GameObject;
		objItem.transform.position = Player.transform.position + new Vector3(0f, 1f, fDistance);
		objItem.GetComponent<DropItemManager>().SetDropItem(nID);
		return objItem;
	}

	// Walks to the Exit, waits for the result and presses its button.
	protected static void FinishDayStage()
	{
		Run("key W down", "wait 7", "key W up", "wait 5", "tap OnPressResultPopup", "wait 0.1");
	}
}
