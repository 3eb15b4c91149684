/*
 * The game's shared state values, enums and data records. The records are value types, since the
 * tables and the account write their arrays field by field; those the account holds are
 * serializable for the save file.
 */
using System;

// Game states compared with DataManager.m_nGameState.
public static class GAME_STATE
{
	public const int E_READY		= 1;
	public const int e_GameControl	= 2;
	public const int E_TUTORIAL		= 3;
}

public enum GAMESTATE { NONE = 0 };
public enum eMode { TITLE = 10 };

public enum eGraphicsOption {

	LOW			= 0,
	MEDIUM_LOW	= 1,
	MEDIUM		= 2,
	NORMAL		= 3
};

public enum PLAYER_STATUS { e_STOP, e_MOVE, e_FIRE, e_PUNCH };

// The type numbers of weapon_data; the sound arrays are indexed by type - 1.
public enum WEAPON_TYPE {

	e_NONE		= 0,
	e_PISTOL	= 1,
	e_SHOTGUN	= 2,
	e_AK47		= 3,
	e_M4		= 4,
	e_UZI		= 5,
	e_RIPLE		= 6,
	e_SNIPER	= 7
};

// The type numbers of item_data.
public enum ITEM_TYPE { e_NONE = 0, e_WEAPON = 1, e_CONSUME = 2, e_STAMINA = 3 };

public enum MessageBoxType { e_Disable, e_YESNO, e_OK };
public enum MESSAGE_TYPE { e_None, e_InGame_BacktoLobby };

// A round with no type set is a plain one.
public enum BulletType { e_NORMAL, e_SHOTGUN, e_SNIPER };

public enum STAGE_MONSTERS {

	WOLF, WOLFBOSS, ZOMBIE, VENDIG, VENDIGBOSS, DEATHWING, DEATHWINGBOSS, BUGMAN, BUGMANBOSS,
	SKELETON, SKELETONBOSS, REDALIEN, REDALIENBOSS, WHITEALIEN, WHITEALIENBOSS, RAMBOMIMIC, RAMBO, ARMUMRMIMIC, ARMUM,
	ZOMBIEBOSS, VENDIGBOSS2, DEATHWINGBOSS2, WOLFBOSS2, TANKBOSS, FINALBOSS
};

public class Resolution
{
	public int nWidth;
	public int nHeight;
	public bool bChangeResolution;
}

public struct Weapons
{
	public int nID;
	public string strName;
	public string strPicture;
	public WEAPON_TYPE eType;
	public bool bLimit;
	public int nLimit;
	public int nLevel;
	public int nDurability;
	public int nExp;
	public int nPrice;
	public int nMagazine;
	public int nBullet;
	public int nCurrMagazine;
	public int nCurrBullet;
	public float fRefire;
	public float fReload;
	public int nDamage;
	public int nDamageRange;
	public float fCritical;
	public int nAccurate;
}

public struct Items
{
	public int nID;
	public string strName;
	public string strPicture;
	public ITEM_TYPE eType;
	public string strComment;
	public string strComment_kr;
	public int nLevel;
	public int nStack;
	public int nWidth;
	public int nHeight;
	public int nGold;
	public int nCash;
	public int nGauge;
}

public struct PlayerStats
{
	public int nID;
	public string strName;
	public string strPicture;
	public string strComment;
	public string strComment_kr;
	public int nHP;
	public float fEndurance;
	public float fSpeed;
}

public struct TextLayers
{
	public int nID;
	public string strComment;
	public string strComment_kr;
}

public struct MonsterStats
{
	public float fHP;
	public float fAttack;
}

[Serializable]
public struct InventoryWeapons
{
	public int nID;
	public int nLevel;
	public bool bEquiped;
	public bool bNew;
	public int nSlot;
	public int nDurability;
	public int nExp;
	public int nChar;
}

[Serializable]
public struct InventoryItems
{
	public int nID;
	public bool bNew;
	public int nStack;
	public int nChar;
	public int nEquipedSlot;
}

[Serializable]
public struct EquipedWeapons
{
	public int nID;
	public int nLevel;
	public int nDurability;
}

[Serializable]
public struct EquipedItems
{
	public int nID;
	public int nStack;
}
