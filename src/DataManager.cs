/*
 * Holds the game's shared runtime state behind a lazily created static instance. Session counters
 * such as state, mode, day, score, gold, combo and kill totals are public fields that other
 * classes read and write directly. The text, player, monster, weapon and item tables, the account
 * and the save data sit in private fields and are reached through getters. Every table object is
 * constructed along with the manager, so the first read of Instance also builds all of them.
 */
using UnityEngine;

public class DataManager
{
	string m_strdeviceUniqueIdentifier;

	public int m_nGameState;
	public int m_nGameMode;
	public int m_nLobbyState;
	public int m_nDay = 1;
	public int m_nItemDropRate = 1;
	public bool m_bVehicleAlarmEvent;
	public int m_nScore;
	public int m_nExp;
	public int m_nGold;
	public int m_nFreeCash;
	public int m_nZombieCount;
	public int m_nKillZombie;
	public int m_nHitZombie;
	public int m_nFireCount;
	public int m_nCombo;
	public int m_nMaxCombo;
	public float m_fComboFlagCount;
	public bool m_bComboFlag;
	public bool m_bResult;
	public bool m_bNight;

	public Resolution m_Resolution = new Resolution();

	TextData 	m_TextData 		= new TextData();
	PlayerData	m_PlayerData	= new PlayerData();
	MonsterData	m_MonsterData	= new MonsterData();
	WeaponData 	m_WeaponData 	= new WeaponData();
	ItemData	m_ItemData 		= new ItemData();
	Account 	m_Account		= new Account();
	SaveData	m_SaveData 		= new SaveData();

	public DataManager()
	{
		// s_Instance is assigned only inside Instance, so this branch runs when code calls new
		// directly after the shared instance exists; it only logs, and the object is still built.
		if(s_Instance != null)
		{
			Debug.LogError("Cannot have two instances of singleton. Self destuction in 3...");
			return;
		}
	}

	private static DataManager s_Instance = null;

	//앱을 재실행할때 
	~DataManager()
	{
		// Clearing the static reference makes the next Instance read build a fresh manager with
		// freshly constructed tables.
		s_Instance = null;
	}
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	public static DataManager Instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = new DataManager();
			}
			return s_Instance;
		}
	}

	public void SetIdentifier(string strIdentifier)
	{
		m_strdeviceUniqueIdentifier = strIdentifier;
	}

	public string GetIdentifier()
	{
		return m_strdeviceUniqueIdentifier;
	}

	public TextData GetTextData()
	{
		return m_TextData;
	}

	public PlayerData GetPlayerData()
	{
		return m_PlayerData;
	}

	public MonsterData GetMonsterData()
	{
		return m_MonsterData;
	}

	public WeaponData GetWeaponData()
	{
		return m_WeaponData;
	}

	public ItemData GetItemData()
	{
		return m_ItemData;
	}

	public Account GetAccount()
	{
		return m_Account;
	}
	/// <summary>
	/// Replaces the held account; references returned earlier by GetAccount still point to the
	/// previous object.
	/// </summary>
	public void SetAccount(Account pAccount)
	{
		m_Account = pAccount;
	}
	
	public SaveData GetSaveData()
	{
		return m_SaveData;
	}

	public void SetLoadData(SaveData save)
	{
		m_SaveData = save;
	}
}
