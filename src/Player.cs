using UnityEngine;
using System;
#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable] 
public class Account
{
	private string m_strName;
	
	private int m_nGold;
	private int m_nCash;
	private int m_nFreeCash;
	
	// Start 스테미너 ////////////////////
	private int m_nStamina;
	private int m_nMaxStamina;
	// End 스테미너 //////////////////////
	
	// Start 캐릭터 ////////////////////
	private int m_nCharacterSlot;
	public int m_nCharSelectSlot;
	private int[] m_nMaxExp = new int[30];
	public bool[] m_bOpenCharacter = new bool[16];
	// End 캐릭터 //////////////////////
	
	public DateTime m_tStaminaUsedTime;
	public DateTime m_tAttendanceDate;
	public DateTime m_tRandomBoxTime;
	public DateTime m_tAddCashTime;
	public DateTime m_tAddGoldTime;
	public int m_nAttendanceCount;
	public bool m_bAttendanceReward2X;
	
	// Start 캐릭터 ////////////////////
	private Player[] m_Player = new Player[4];
	// End 캐릭터 //////////////////////
	
	// Start 인벤토리 ////////////////////
	public InventoryWeapons[] m_InventoryWeapons = new InventoryWeapons[100];
	public InventoryItems[] m_InventoryItems = new InventoryItems[100];
	// End 인벤토리 //////////////////////
	
	public string m_strdeviceUniqueIdentifier;
	
	public int m_nCount;
	public bool[] m_bFreeBox = new bool[100];
	
	// Start 옵션 ////////////////////
	public bool m_bMusicOption;
	public bool m_bSoundOption;
	public SystemLanguage m_eLanguageOption;
	public int m_nGraphics;
	
	// 스테이지 정보
	public int m_nDay;
	public int m_nNight;
	public int[] m_nDayClear = new int[100];
	public int[] m_nNightClear = new int[100];
	// End 옵션 //////////////////////
	
	public bool m_bADItemDrop2X;
	
	//=====================================================
	//
	//	Public Member Function
	//
	//=====================================================
	
	
	public Account()
	{
		m_nStamina = 5;
		m_nMaxStamina = 5;
		
		m_nCharacterSlot = 1;
		
		for (int i = 0 ; i < 4 ; ++i)
		{
			m_Player[i] = new Player();
			m_Player[i].SetID(1001 + i);
		}
		
		InitMaxExp();
		
		m_strName = string.Empty;
		m_nGold = 0;
		m_nCash = 0;
		m_nFreeCash = 0;
		// 스테미너
		m_nStamina = 5;
		m_nMaxStamina = 5;
		
		// 캐릭터
		m_bOpenCharacter[0] = true;
		m_InventoryWeapons[0].nID = 1901;
		m_InventoryWeapons[0].nLevel = 1;
		m_InventoryWeapons[0].bEquiped = true;
		m_InventoryWeapons[0].bNew = false;
		m_InventoryWeapons[0].nSlot = 0;
		m_InventoryWeapons[0].nDurability = 30;
		m_InventoryWeapons[0].nExp = 0;
		m_InventoryWeapons[0].nChar = 1001; // 아이수
		
		m_InventoryWeapons[1].nID = 1951;
		m_InventoryWeapons[1].nLevel = 1;
		m_InventoryWeapons[1].bEquiped = true;
		m_InventoryWeapons[1].bNew = false;
		m_InventoryWeapons[1].nSlot = 1;
		m_InventoryWeapons[1].nDurability = 40;
		m_InventoryWeapons[1].nExp = 0;
		m_InventoryWeapons[1].nChar = 1001; // 아이수
		
		GetPlayer().m_EquipWeapon[0].nID = 1901;
		GetPlayer().m_EquipWeapon[0].nLevel = 1;
		GetPlayer().m_EquipWeapon[0].nDurability = 30;
		
		GetPlayer().m_EquipWeapon[1].nID = 1951;
		GetPlayer().m_EquipWeapon[1].nLevel = 1;
		GetPlayer().m_EquipWeapon[1].nDurability = 40;
		
		m_nCount = 999;
		m_strdeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		
		// 옵션 
		m_bMusicOption = true;
		m_bSoundOption = true;
		m_eLanguageOption = Application.systemLanguage;
		m_nGraphics = 4;
		
		for (int i = 0 ; i < 100 ; ++i)
		{
			m_nDayClear[i] = 0;
			m_nNightClear[i] = 0;
		}
		
		m_bADItemDrop2X = true;
	}
	
	// nEquipChar: 착용할 캐릭터 번호 1001 ~ 1004
	public bool AddInvenWeapon(int nID, int nEquipChar = 0)
	{
		for (int i = 0 ; i < 100 ; ++i)
		{
			if (m_InventoryWeapons[i].nID == nID)
			{
				return false;
			}
		}
		
		int nCount = -1;
		
		for (int i = 0 ; i < 100 ; ++i)
		{
			if( m_InventoryWeapons[i].nID <= 0 )
			{
				nCount = i;
				break;
			}
		}
		
		if (nCount < 0) return false;
		
		m_InventoryWeapons[nCount].nID = nID;
		m_InventoryWeapons[nCount].bNew = true;
		m_InventoryWeapons[nCount].bEquiped = false;
		m_InventoryWeapons[nCount].nExp = 0;
		m_InventoryWeapons[nCount].nDurability =  DataManager.Instance.GetWeaponData().GetDurability(nID);
		m_InventoryWeapons[nCount].nLevel = DataManager.Instance.GetItemData().GetLevel(nID);
		m_InventoryWeapons[nCount].nChar = nEquipChar;
		
		if(nEquipChar > 0)
		{
			m_InventoryWeapons[nCount].bEquiped = true;
		}
		
		// 정렬
		for (int i = 0 ; i < 99 ; ++i)
		{
			for (int j = 0 ; j < 99 ; ++j)
			{
				if (m_InventoryWeapons[j].nID > m_InventoryWeapons[j + 1].nID)
				{
					InventoryWeapons stTemp = m_InventoryWeapons[j];
					
					m_InventoryWeapons[j] = m_InventoryWeapons[j + 1];
					m_InventoryWeapons[j + 1] = stTemp;
				}
			}
		}
		
		return true;
	}
	
	public void AddInvenItem(int nID)
	{
		if (nID <= 0) return;
		
		for (int i = 0 ; i < 100 ; ++i)
		{
			if (m_InventoryItems[i].nID == nID)
			{
				m_InventoryItems[i].nStack++;
				return;
			}
		}
		
		int nCount = -1;
		
		for (int i = 0 ; i < 100 ; ++i)
		{
			if( m_InventoryItems[i].nID <= 0 )
			{
				nCount = i;
				break;
			}
		}
		
		if (nCount < 0) return;
		
		m_InventoryItems[nCount].nID = nID;
		m_InventoryItems[nCount].bNew = true;
		m_InventoryItems[nCount].nStack = 1;
		m_InventoryItems[nCount].nEquipedSlot = 0;
		
		// 정렬
		for (int i = 0 ; i < 99 ; ++i)
		{
			for (int j = 0 ; j < 99 ; ++j)
			{
				if (m_InventoryItems[j].nID > m_InventoryItems[j + 1].nID)
				{
					InventoryItems stTemp = m_InventoryItems[j];
					
					m_InventoryItems[j] = m_InventoryItems[j + 1];
					m_InventoryItems[j + 1] = stTemp;
				}
			}
		}
	}

	public void RemoveInvenItem(int nID)
	{
		if (nID <= 0) return;
		
		for (int i = 0 ; i < 100 ; ++i)
		{
			if (m_InventoryItems[i].nID == nID)
			{
				m_InventoryItems[i].nStack--;
				
				if (m_InventoryItems[i].nStack <= 0)
				{
					m_InventoryItems[i].nStack = 0;
					m_InventoryItems[i].nID = 0;
					m_InventoryItems[i].bNew = false;
					m_InventoryItems[i].nEquipedSlot = 0;
				}
				
				return;
			}
		}
	}
	
	//====================  Start 스테미너  ====================//

	// 캐릭터 경험치 테이블
	private void InitMaxExp()
	{
		m_nMaxExp[0] = 500;
		m_nMaxExp[1] = 1500;
		m_nMaxExp[2] = 3750;
		m_nMaxExp[3] = 7875;
		m_nMaxExp[4] = 14175;
		m_nMaxExp[5] = 22680;
		m_nMaxExp[6] = 32886;
		m_nMaxExp[7] = 44396;
		m_nMaxExp[8] = 57715;
		m_nMaxExp[9] = 72144;
		m_nMaxExp[10] = 90180;
		m_nMaxExp[11] = 112725;
		m_nMaxExp[12] = 141006;
		m_nMaxExp[13] = 176232;
		m_nMaxExp[14] = 220265;
		m_nMaxExp[15] = 275307;
		m_nMaxExp[16] = 344108;
		m_nMaxExp[17] = 430110;
		m_nMaxExp[18] = 537613;
		m_nMaxExp[19] = 671992;
		m_nMaxExp[20] = 839964;
		m_nMaxExp[21] = 1049903;
		m_nMaxExp[22] = 1312387;
		m_nMaxExp[23] = 1640459;
		m_nMaxExp[24] = 2050549;
		m_nMaxExp[25] = 2563616;
		m_nMaxExp[26] = 3203926;
		m_nMaxExp[27] = 3902360;
		m_nMaxExp[28] = 4663653;
		m_nMaxExp[29] = 5493463;
	}

	// 경험치 얻기
	public int GetMaxExp(int nLevel)
	{
		return m_nMaxExp[nLevel-1];
	}

	public void SetName(string strName)
	{
		m_strName = strName;
	}
	
	public string GetName()
	{
		return(m_strName);
	}
	
	public int GetGold()
	{
		return(m_nGold);
	}
	public void SetGold(int nGold)
	{
		m_nGold = nGold;
	}
	
	public void AddGold(int nGold)
	{
		m_nGold += nGold;
	}
	
	public void RemoveGold(int nGold)
	{
		m_nGold -= nGold;

		if (m_nGold <= 0)
		{
			m_nGold = 0;
		}
	}
	
	public int GetCash()
	{
		return(m_nCash);
	}
	
	public void SetCash(int nCash)
	{
		m_nCash = nCash;
	}
	
	public int GetFreeCash()
	{
		return(m_nFreeCash);
	}
	
	public void SetFreeCash(int nCash)
	{
		m_nFreeCash = nCash;
	}
	
	public void AddCash(int nCash)
	{
		m_nCash += nCash;
	}
	
	public void RemoveCash(int nCash)
	{
		m_nCash -= nCash;

		if (m_nCash <= 0)
		{
			m_nCash = 0;
		}
	}
	
	public void AddFreeCash(int nCash)
	{
		m_nFreeCash += nCash;
	}
	
	public void RemoveFreeCash(int nCash)
	{
		m_nFreeCash -= nCash;

		if (m_nFreeCash <= 0)
		{
			m_nFreeCash = 0;
		}
	}
	
	public void SetStamina(int nStamina)
	{
		m_nStamina = nStamina;
	}
	
	public int GetStamina()
	{
		return(m_nStamina);
	}
	
	public void AddStamina(int nStamina)
	{
		m_nStamina += nStamina;
	}
	
	public void RemoveStamina(int nStamina)
	{
		m_nStamina -= nStamina;
		
		if (m_nStamina <= 0)
		{
			m_nStamina = 0;
		}
	}
	
	public void SetMaxStamina(int nStamina)
	{
		m_nMaxStamina = nStamina;
	}
	
	public int GetMaxStamina()
	{
		return m_nMaxStamina;
	}
	//====================  End 스테미너  ====================//
	
	// Start 캐릭터 //////////////////////
	public Player GetPlayer()
	{
		return m_Player[m_nCharSelectSlot];
	}
	
	public Player GetPlayer(int nSlot)
	{
		return m_Player[nSlot];
	}
	// End 캐릭터 //////////////////////
}

[Serializable] 
public class Player
{
	private int m_nID = 0;
	private int m_nLevel = 1;
	private int m_nExp = 0;
	private int m_nHP = 0;
	
	private int m_nAttack;
	private int m_nDefense;
	
	private float m_nMoveSpeed;
	
	// 무기 교체시 남아 있는 탄창을 추가한다.
	// 무기 교체는 3번까지
	private int[] m_nAddMagazine = new int[3];
	//====================  Start 무기  ====================//
	private int m_nWeaponSlotCount = 3;
	public EquipedWeapons[] m_EquipWeapon = new EquipedWeapons[3];
	//====================  End 무기  ====================//
	
	//====================  Start 아이템  ====================//
	public EquipedItems[] m_EquipedItems = new EquipedItems[3];
	private int m_nQuickSlotCount = 1;
	//====================  End 아이템  ====================//
	
	
	public Player()
	{
		m_nID = 0;
		m_nLevel = 1;
		m_nExp = 0;
		m_nHP = 0;
		m_nDefense = 0;
	}
	
	public void SetID(int nID)
	{
		m_nID = nID;
	}
	
	public int GetID()
	{
		return(m_nID);
	}
	
	public void SetLevel(int nLevel)
	{
		m_nLevel = nLevel;
	}
	
	public int GetLevel()
	{
		return(m_nLevel);
	}
	
	public void SetExp(int nExp)
	{
		m_nExp = nExp;
	}
	
	public int GetExp()
	{
		return(m_nExp);
	}
	
	
	public void SetHP(int nHP)
	{
		m_nHP = nHP;
	}
	
	public int GetHP()
	{
		return(m_nHP);
	}
	

	public int GetAttack()
	{
		return(m_nAttack);
	}

	public void SetAttack(int nAttack)
	{
		m_nAttack = nAttack;
	}
	
	public int GetDefense()
	{
		return(m_nDefense);
	}
	
	public void SetDefense(int nDefense)
	{
		m_nDefense = nDefense;
	}

	public void SetMoveSpeed(int nSpeed)
	{
		m_nMoveSpeed = nSpeed;
	}
	
	public float GetMoveSpeed()
	{
		return m_nMoveSpeed;
	}

	//====================  Start 무기  ====================//
	public void SetWeaponSlotCount(int nSlot)
	{
		m_nWeaponSlotCount = nSlot;
	}
	
	public int GetWeaponSlotCount()
	{
		return m_nWeaponSlotCount;
	}
	
	public void SetEquipWeapon(int nSlot, EquipedWeapons wWeaponID)
	{
		m_EquipWeapon[nSlot] = wWeaponID;
	}
	
	public EquipedWeapons GetEquipWeapon(int nSlot)
	{
		return m_EquipWeapon[nSlot];
	}
	
	public void SetAddMagazine(int nSlot, int nMagazine)
	{
		m_nAddMagazine[nSlot] = nMagazine;
	}
	
	public int GetAddMagazine(int nSlot)
	{
		return m_nAddMagazine[nSlot];
	}

	//====================  End 무기  ====================//
}
