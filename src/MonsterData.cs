/*
 * Holds a table of base HP and attack for each stage monster, filled once at construction. It also
 * computes HP and attack for a given day by scaling the fixed base values 24 and 1.4 linearly with
 * the day number.
 */
using UnityEngine;

public class MonsterData
{
	/// <summary>
	/// Indexed by STAGE_MONSTERS cast to int, so every enum value used must be below 100; slots
	/// that are never assigned keep zero HP and attack.
	/// </summary>
	private MonsterStats[] m_stMonster = new MonsterStats[100];
	/// <summary>
	/// Base values that GetAttack and GetHP multiply by the day factor.
	/// </summary>
	private float m_fAttack = 1.4f;
	private float m_fHP = 24f;

	public MonsterData()
	{
		Start();
	}

	private void Start()
	{
		// Fields are written directly on the array elements; the first tier runs from 40 HP and
		// 2.0 attack up to 90 HP and 3.4 for BUGMANBOSS.
		m_stMonster[(int)STAGE_MONSTERS.WOLF].fHP = 40;
		m_stMonster[(int)STAGE_MONSTERS.WOLF].fAttack = 2.0f;

		m_stMonster[(int)STAGE_MONSTERS.WOLFBOSS].fHP = 45;
		m_stMonster[(int)STAGE_MONSTERS.WOLFBOSS].fAttack = 2.2f;

		m_stMonster[(int)STAGE_MONSTERS.ZOMBIE].fHP = 50;
		m_stMonster[(int)STAGE_MONSTERS.ZOMBIE].fAttack = 2.3f;

		m_stMonster[(int)STAGE_MONSTERS.VENDIG].fHP = 55;
		m_stMonster[(int)STAGE_MONSTERS.VENDIG].fAttack = 2.4f;
		
		m_stMonster[(int)STAGE_MONSTERS.VENDIGBOSS].fHP = 60;
		m_stMonster[(int)STAGE_MONSTERS.VENDIGBOSS].fAttack = 2.5f;
		
		m_stMonster[(int)STAGE_MONSTERS.DEATHWING].fHP = 65;
		m_stMonster[(int)STAGE_MONSTERS.DEATHWING].fAttack = 2.7f;
		
		m_stMonster[(int)STAGE_MONSTERS.DEATHWINGBOSS].fHP = 70;
		m_stMonster[(int)STAGE_MONSTERS.DEATHWINGBOSS].fAttack = 3.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.BUGMAN].fHP = 80;
		m_stMonster[(int)STAGE_MONSTERS.BUGMAN].fAttack = 3.2f;
		
		m_stMonster[(int)STAGE_MONSTERS.BUGMANBOSS].fHP = 90;
		m_stMonster[(int)STAGE_MONSTERS.BUGMANBOSS].fAttack = 3.4f;

	//=============================================================================================
		
		m_stMonster[(int)STAGE_MONSTERS.SKELETON].fHP = 100;
		// The second tier continues from 100 HP and 3.6 attack for SKELETON to 190 HP and 7.5 for
		// ARMUM.
		m_stMonster[(int)STAGE_MONSTERS.SKELETON].fAttack = 3.6f;
		
		m_stMonster[(int)STAGE_MONSTERS.SKELETONBOSS].fHP = 110;
		m_stMonster[(int)STAGE_MONSTERS.SKELETONBOSS].fAttack = 3.8f;
		
		m_stMonster[(int)STAGE_MONSTERS.REDALIEN].fHP = 120;
		m_stMonster[(int)STAGE_MONSTERS.REDALIEN].fAttack = 4.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.REDALIENBOSS].fHP = 130;
		m_stMonster[(int)STAGE_MONSTERS.REDALIENBOSS].fAttack = 4.5f;
		
		m_stMonster[(int)STAGE_MONSTERS.WHITEALIEN].fHP = 140;
		m_stMonster[(int)STAGE_MONSTERS.WHITEALIEN].fAttack = 5.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.WHITEALIENBOSS].fHP = 150;
		m_stMonster[(int)STAGE_MONSTERS.WHITEALIENBOSS].fAttack = 5.5f;

		m_stMonster[(int)STAGE_MONSTERS.RAMBOMIMIC].fHP = 160;
		m_stMonster[(int)STAGE_MONSTERS.RAMBOMIMIC].fAttack = 6.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.RAMBO].fHP = 170;
		m_stMonster[(int)STAGE_MONSTERS.RAMBO].fAttack = 6.5f;
		
		m_stMonster[(int)STAGE_MONSTERS.ARMUMRMIMIC].fHP = 180;
		m_stMonster[(int)STAGE_MONSTERS.ARMUMRMIMIC].fAttack = 7.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.ARMUM].fHP = 190;
		m_stMonster[(int)STAGE_MONSTERS.ARMUM].fAttack = 7.5f;

		//=============================================================================================
		
		m_stMonster[(int)STAGE_MONSTERS.ZOMBIEBOSS].fHP = 200;
		// The last tier runs from ZOMBIEBOSS at 200 HP and 8.0 attack to FINALBOSS at 300 HP and
		// 12.0.
		m_stMonster[(int)STAGE_MONSTERS.ZOMBIEBOSS].fAttack = 8.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.VENDIGBOSS2].fHP = 220;
		m_stMonster[(int)STAGE_MONSTERS.VENDIGBOSS2].fAttack = 8.5f;
		
		m_stMonster[(int)STAGE_MONSTERS.DEATHWINGBOSS2].fHP = 240;
		m_stMonster[(int)STAGE_MONSTERS.DEATHWINGBOSS2].fAttack = 9.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.WOLFBOSS2].fHP = 260;
		m_stMonster[(int)STAGE_MONSTERS.WOLFBOSS2].fAttack = 10.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.TANKBOSS].fHP = 280;
		m_stMonster[(int)STAGE_MONSTERS.TANKBOSS].fAttack = 11.0f;
		
		m_stMonster[(int)STAGE_MONSTERS.FINALBOSS].fHP = 300;
		m_stMonster[(int)STAGE_MONSTERS.FINALBOSS].fAttack = 12.0f;
	}

	// 공식 : 24 * (1 + (예시 : 3(날짜) * 4) * 0.04)
	public float GetHP(int nDay)
	{
		// Each day counts as four steps of 4%, so one day adds 16% of the base, which is 3.84 HP.
		// Day 3 gives 12, then 24 * 1.48 = 35.52, and day 0 returns the base 24.
		float fDay = (nDay * 4f);
		// Negative days shrink the result, and from day -7 downward it drops below zero.
		float fGetHP = m_fHP * (1 + (fDay * 0.04f));

		return fGetHP;
	}
	
	// 공식 : 1.4 * (1 + (예시 : 16(날짜) * 4) * 0.04)
	public float GetAttack(int nDay)
	{
		// Same scaling for attack: day 16 gives 64, then 1.4 * 3.56 = 4.984, and each day adds
		// 0.224.
		float fDay = (nDay * 4f);
		float fGetAttack = m_fAttack * (1 + (fDay * 0.04f));

		return fGetAttack;
	}
}
