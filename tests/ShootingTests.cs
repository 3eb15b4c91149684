// Shooting and the round that GameControl fires (bulletController): auto-lock, damage, stats, reload
// and the car alarm.
using UnityEngine;
using Xunit;

public class ShootingTests : GameTest
{
	[Fact]
	public void HoldingSpaceShootsTheNearestZombieDeadAndTheResultCountsIt()
	{
		// 495 exp before the stage; the kill's exp lifts the player to level 2.
		DataManager.Instance.GetAccount().GetPlayer().SetExp(495);
		StartStage(1, false);
		Run("tap OnButtonChangeWeapon", "wait 0.2");
		Assert.Equal("Gun_9mmPistol", Widget<UISprite>("m_sprGunPic").spriteName);
		Assert.Equal("B    :    OO", Widget<UILabel>("m_lbMagazine").text);
		Zombie(0f, -6f);
		Run("wait 0.1", "key Space down", "wait 0.5");
		// The zombie is 6 units behind, so auto-lock turns the player to about 180 degrees.
		Assert.InRange(Player.transform.eulerAngles.y, 175f, 185f);
		Assert.Equal("10/12", Widget<UILabel>("m_lbBullet").text);
		for (int i = 0; i < 300 && DataManager.Instance.m_nKillZombie == 0; i++) Frame.Step(Host.FRAME);
		Run("key Space up");

		Assert.Equal(1, DataManager.Instance.m_nKillZombie);
		Assert.True(DataManager.Instance.m_nFireCount >= DataManager.Instance.m_nHitZombie);
		Assert.True(DataManager.Instance.m_nHitZombie >= 3);
		// One kill gives score (1 + 15 * 1 * 2) * 1 = 31 and exp (1 + 2) * 2 * 2 = 12.
		Assert.Equal((1 + 15 * 1 * 2) * 1, DataManager.Instance.m_nScore);
		Assert.Equal((1 + 2) * 2 * 2, DataManager.Instance.m_nExp);
		Assert.InRange(DataManager.Instance.m_nGold, 5, 19);

		// Survived, no critical HP, hit rate at least 70 % and every zombie killed: three stars.
		Run("key W down", "wait 7", "key W up", "wait 5");
		Assert.True(Widget<UISprite>("m_sprResultStar3").enabled);
		Assert.True(Widget<UISprite>("m_sprResultCheck2").enabled);
		Assert.True(Widget<UISprite>("m_sprResultCheck4").enabled);
		Assert.Equal("Zombies Kills : 1", Widget<UILabel>("m_lbZombieKill").text);
		Assert.Equal(2, DataManager.Instance.GetAccount().GetPlayer().GetLevel());
		Assert.Equal("Lv.2", Widget<UILabel>("m_lbResultLv").text);
	}

	[Fact]
	public void AnEmptyMagazineReloadsByItselfAndTheButtonReloadsAPartOne()
	{
		StartStage(1, false);
		// A short tap of A turns the player away before firing, so the car alarm stays off, as the
		// last assert checks.
		Run("key A down", "wait 0.04", "key A up", "key Space down");
		for (int i = 0; i < 300 && !Widget<UILabel>("m_lbReload").enabled; i++) Frame.Step(Host.FRAME);
		Assert.Equal("UZI_Reload", Player.GetComponentInChildren<Animator>().state);
		Run("key Space up", "wait 1.7");
		Assert.False(Widget<UILabel>("m_lbReload").enabled);
		Assert.Equal("30/30", Widget<UILabel>("m_lbBullet").text);
		Assert.Equal("B:120", Widget<UILabel>("m_lbMagazine").text);

		Run("key Space down", "wait 0.4", "key Space up", "wait 0.2");
		// Shots in the second burst are the fire count less the first 30.
		int nFired = DataManager.Instance.m_nFireCount - 30;
		Assert.Equal(30 - nFired + "/30", Widget<UILabel>("m_lbBullet").text);
		Run("tap OnButtonReloadWeapon", "wait 1.7");
		Assert.Equal("30/30", Widget<UILabel>("m_lbBullet").text);
		// A partial reload takes only the fired rounds from the reserve.
		Assert.Equal("B:" + (120 - nFired), Widget<UILabel>("m_lbMagazine").text);
		Assert.False(DataManager.Instance.m_bVehicleAlarmEvent);
	}

	[Fact]
	public void ShootingTheParkedCarStartsTheAlarmWaves()
	{
		StartStage(1, false);
		// Firing from the start position hits the parked car; 5 s later the alarm has ended and
		// enemies have come.
		Run("key Space down", "wait 0.8", "key Space up");
		Assert.True(DataManager.Instance.m_bVehicleAlarmEvent);
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && s.clip.name == "Sound/ingame/car_alarm");
		Run("wait 5");
		Assert.False(DataManager.Instance.m_bVehicleAlarmEvent);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));
	}
}
