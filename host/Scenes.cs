/*
 * The scenes and prefabs that the engine's scene and prefab files would hold, built in code with
 * the objects, tags, layers, components and child names that the game's scripts look up. Art is
 * left blank. Every public widget, Camera and GameObject field of a scene script gets an object
 * named after the field, but for the names the button handlers test.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	public static readonly string[] Names = { "CompanyLogo", "Title", "Login", "Warning", "VersionUpdate", "Lobby", "InGame", "blocked", "Ending_Airport" };

	/// <summary>
	/// Children made under Weapons_Root_jnt in every player prefab, one per name.
	/// </summary>
	private static readonly string[] WeaponModels = { "Weapon_Pistol", "Weapon_Shotgun", "Weapon_AssultRifle02", "Weapon_AssultRifle01", "Weapon_SubMachineGun", "Weapon_Rifle", "Weapon_SniperRifle" };

	/// <summary>
	/// An unknown name throws; "blocked" and "Ending_Airport" are built empty.
	/// </summary>
	public static void Build(string strScene)
	{
		switch (strScene)
		{
			case "CompanyLogo": UIScene<CompanyLogo>(); break;
			case "Login": UIScene<LoginScene>(); break;
			case "Warning": UIScene<Warning>(); break;
			case "VersionUpdate": UIScene<VersionUpdate>(); break;
			case "Title":
				Fill(MainCamera().AddComponent<TitleScene>(), UIRoot().transform);
				Obj("Directional light").AddComponent<Light>();
				break;
			case "Lobby":
				// The lobby gets only a grid under the UI Root, with no camera.
				GameObject objGrid = Obj("Grid", UIRoot().transform);
				objGrid.AddComponent<UIGrid>();
				objGrid.AddComponent<StoreWeaponItemAddList>();
				break;
			case "InGame": InGame(); break;
			case "blocked": case "Ending_Airport": break;
			default: throw new ArgumentException("no scene " + strScene);
		}
	}

	private static void InGame()
	{
		GameObject objCamera = MainCamera();
		// The main camera looks 48 degrees down and is turned to face -x.
		objCamera.transform.rotation = Quaternion.Euler(48f, 270f, 0f);
		GameControl gameControl = objCamera.AddComponent<GameControl>();
		Obj("Directional light").AddComponent<Light>();
		GameObject objUI = UIRoot();
		// The UI camera carries a UICamera, which UICamera.mainCamera finds.
		GameObject objUICamera = Obj("Camera", objUI.transform);
		objUICamera.AddComponent<Camera>();
		objUICamera.AddComponent<UICamera>();
		Fill(gameControl, objUI.transform);

		GameObject objSign = Obj("SignLight");
		objSign.AddComponent<Light>();
		objSign.AddComponent<SignLightBlink>();
		// The player starts at (-133, 0, 125) facing +z: the car stands ahead, the Exit 20 units to -x.
		Solid(Obj("Exit", null, "Exit"), new Vector3(-153f, 0f, 125f));
		// Tagged Vehicle, so a round that hits the car sets off the alarm in bulletController.
		Solid(Obj("Car", null, "Vehicle"), new Vector3(-133f, 0f, 137f));
	}

	private static void Solid(GameObject obj, Vector3 vecPos)
	{
		obj.transform.position = vecPos;
		// Radius 1.5, with its centre raised one unit off the ground.
		Collider collider = obj.AddComponent<Collider>();
		collider.radius = 1.5f;
		collider.center = new Vector3(0f, 1f, 0f);
	}

	public static void RegisterPrefabs()
	{
		// Four player prefabs, Player_02 to Player_05, on layers 21 to 24. nLayer is a fresh
		// variable on each pass, so each builder keeps its own layer; capturing i would give every
		// one 21 + 4 = 25.
		for (int i = 0; i < 4; i++)
		{
			int nLayer = 21 + i;
			Resources.prefabs["Character/Player_0" + (i + 2)] = p => Player(p, nLayer);
		}
		// A folder key serves every path under that folder that has no exact entry.
		Resources.prefabs["Monster/*"] = Monster;
		Resources.prefabs["Bullet/*"] = Bullet;
		Resources.prefabs["Effect/*"] = p => Obj(Tail(p)).AddComponent<OnetimeEffect>().gameObject;
		Resources.prefabs["Item/*"] = p =>
		{
			GameObject obj = Obj(Tail(p));
			obj.AddComponent<DropItemManager>();
			obj.AddComponent<Collider>().isTrigger = true;
			return obj;
		};
		Resources.prefabs["UI/InGame/NGUI_Slider_HP_Bar"] = p => Obj(Tail(p)).AddComponent<UISlider>().gameObject;
		// The damage view's widget fields are filled under the prefab's own object.
		Resources.prefabs["UI/InGame/NGUI_Monster_Damage"] = p =>
		{
			GameObject obj = Obj(Tail(p));
			Fill(obj.AddComponent<MonsterDamageView>(), obj.transform);
			return obj;
		};
		Resources.prefabs["UI/Lobby/BuyWeaponItem"] = p =>
		{
			GameObject obj = Obj(Tail(p));
			foreach (string strLabel in new[] { "Name", "Info", "Price" }) Obj(strLabel, obj.transform).AddComponent<UILabel>();
			foreach (string strSprite in new[] { "Icon", "Currency" }) Obj(strSprite, obj.transform).AddComponent<UISprite>();
			GameObject objButton = Obj("Button", obj.transform);
			objButton.AddComponent<UIButton>();
			objButton.AddComponent<UIButtonMessage>();
			return obj;
		};
	}

	private static GameObject Player(string strPath, int nLayer)
	{
		// Tagged Player so that rounds pass through the player; Body adds the Rigidbody and the
		// capsule.
		GameObject obj = Body(Obj(Tail(strPath), null, "Player"));
		obj.layer = nLayer;
		Obj("SimpleMilitary_Characters", obj.transform).AddComponent<Animator>();
		GameObject objJoint = Obj("Weapons_Root_jnt", obj.transform);
		foreach (string strModel in WeaponModels) Obj(strModel, objJoint.transform);
		Obj("GunFirePoint", obj.transform);
		obj.AddComponent<PlayerControl>();
		return obj;
	}

	private static GameObject Monster(string strPath)
	{
		// Tagged Enemy on layer 25; bulletController calls SetDamage on the ZombieManager added
		// here.
		GameObject obj = Obj(Tail(strPath), null, "Enemy");
		obj.layer = 25;
		obj.AddComponent<ZombieManager>();
		obj.AddComponent<Animator>();
		return Body(obj);
	}

	private static GameObject Body(GameObject obj)
	{
		obj.AddComponent<Rigidbody>();
		obj.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
		return obj;
	}

	private static GameObject Bullet(string strPath)
	{
		// Tagged Bullet so rounds pass through each other. It is kinematic and has no gravity,
		// since bulletController moves it by its transform.
		GameObject obj = Obj(Tail(strPath), null, "Bullet");
		Rigidbody body = obj.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		Collider collider = obj.AddComponent<Collider>();
		// Only "Bullet/punch" gets PunchController and a 0.4 radius; every other round gets
		// bulletController and 0.05.
		if (Tail(strPath) == "punch")
		{
			collider.radius = 0.4f;
			obj.AddComponent<PunchController>();
		}
		else
		{
			collider.radius = 0.05f;
			obj.AddComponent<bulletController>();
		}
		return obj;
	}

	private static void UIScene<T>() where T : MonoBehaviour
	{
		GameObject objUI = UIRoot();
		Fill(objUI.AddComponent<T>(), objUI.transform);
	}

	private static GameObject MainCamera()
	{
		// Tagged MainCamera so that Camera.main finds it while it is enabled. The three image
		// effects are what the host's screen print lists as enabled or not.
		GameObject obj = Obj("Main Camera", null, "MainCamera");
		obj.AddComponent<Camera>();
		obj.AddComponent<VignetteAndChromaticAberration>();
		obj.AddComponent<BloomAndFlares>();
		obj.AddComponent<ScreenSpaceAmbientOcclusion>();
		return obj;
	}

	private static GameObject UIRoot()
	{
		GameObject obj = Obj("UI Root");
		obj.AddComponent<UIRoot>();
		return obj;
	}

	private static GameObject Obj(string strName, Transform parent = null, string strTag = null)
	{
		GameObject obj = new GameObject(strName);
		if (strTag != null) obj.tag = strTag;
		obj.transform.parent = parent;
		return obj;
	}

	/// <summary>
	/// Gives the last path part: "Monster/Zombie" gives "Zombie". A path with no slash gives
	/// itself, since LastIndexOf returns -1.
	/// </summary>
	private static string Tail(string strPath) { return strPath.Substring(strPath.LastIndexOf('/') + 1); }

	// GameObject fields first, so the message box and result popup hold their widgets.
	private static void Fill(MonoBehaviour script, Transform root)
	{
		FieldInfo[] fields = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
		// A first pass makes one object per public GameObject field under root, so the second pass
		// can find the message box and the result popup by field name.
		foreach (FieldInfo field in fields)
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, Obj(field.Name, root));
		foreach (FieldInfo field in fields)
		{
			// An array field takes its element type and gets one object per element.
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			// Only widgets, buttons, sliders, inputs and cameras get objects; other fields keep
			// their values.
			if (!typeof(UIWidget).IsAssignableFrom(type) && type != typeof(UIButton) && type != typeof(UISlider) && type != typeof(UIInput) && type != typeof(Camera)) continue;
			GameObject objParent = GameObject.Find(ParentName(field.Name) ?? "");
			// If no object of the parent name is found, the widget goes under root.
			Transform parent = objParent ? objParent.transform : root;
			if (!field.FieldType.IsArray)
			{
				field.SetValue(script, Obj(ObjectName(field.Name, 0), parent).AddComponent(type));
				continue;
			}
			// The array must already exist, with its length set by the script. A three-element
			// m_ibItemSlot gets ib_ItemSlot01Button to ib_ItemSlot03Button.
			Array arr = (Array)field.GetValue(script);
			for (int i = 0; i < arr.Length; i++) arr.SetValue(Obj(ObjectName(field.Name, i), parent).AddComponent(type), i);
		}
	}

	private static string ParentName(string strField)
	{
		// Message box widgets nest under m_objMessageBox. The result popup's fields, those named
		// with Result or listed here, nest under m_objResultPopup.
		if (strField.StartsWith("m_ibMessage") || strField == "m_lbMessage") return "m_objMessageBox";
		if (strField.Contains("Result") || strField == "m_lbHitRate" || strField == "m_lbZombieKill" || strField == "m_lbCombo") return "m_objResultPopup";
		return null;
	}

	/// <summary>
	/// Index 0 maps to suffix 1, so m_sprItemSlotIcon becomes m_sprItemSlotIcon1,
	/// m_sprItemSlotIcon2 and so on. Unlisted fields keep the field name.
	/// </summary>
	private static string ObjectName(string strField, int nIndex)
	{
		switch (strField)
		{
			case "m_ibMessageYes": return "ib_Yes";
			case "m_ibMessageNo": return "ib_No";
			case "m_ibMessageOK": return "ib_OK";
			case "m_ibItemSlot": return "ib_ItemSlot0" + (nIndex + 1) + "Button";
			case "m_sprItemSlotIcon": return strField + (nIndex + 1);
			default: return strField;
		}
	}
}
