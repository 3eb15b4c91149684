// The InGame scene, through the host's commands and the game's scripts.
using System.Linq;
using UnityEngine;
using Xunit;

public class InGameTests : GameTest
{
	/// <summary>
	/// Looked up again on each read, so it gives the result popup of whatever scene is loaded;
	/// tests use its activeSelf to tell whether a stage has ended.
	/// </summary>
	private static GameObject Result { get { return Host.FindAny("m_objResultPopup"); } }

	private static bool Playing(string strClip)
	{
		// True when any AudioSource in the scene is playing a clip of exactly this name; sources
		// with no clip are skipped before the name is read.
		return Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == strClip);
	}

	[Fact]
	public void StartSetsTheCharacterWeaponsItemsAndMusic()
	{
		// The player is changed before the stage loads, so the level and equipment set here are
		// what the InGame HUD reads when it fills in.
		Player player = DataManager.Instance.GetAccount().GetPlayer();
		player.SetLevel(3);
		Run("equip 1 1303 2", "equip 2 1202 1");
		StartStage(1, false);
		// The extra wait, after the 0.1 s inside StartStage, gives the HUD time to finish filling
		// in.
		Run("wait 0.2");

		Assert.Equal("Ranger", Widget<UILabel>("m_lbName").text);
		Assert.Equal("Lv.3", Widget<UILabel>("m_lbLevel").text);
		Assert.Equal("ui_face_02", Widget<UISprite>("m_sprPicture").spriteName);
		Assert.Equal("Gun_uzi", Widget<UISprite>("m_sprGunPic").spriteName);
		Assert.Equal("30/30", Widget<UILabel>("m_lbBullet").text);
		Assert.Equal("B:210", Widget<UILabel>("m_lbMagazine").text); // 5 magazines and 2 from the silver one
		Assert.True(Widget<UIButton>("ib_ItemSlot01Button").isEnabled);
		Assert.Equal("item_healthPack", Widget<UISprite>("m_sprItemSlotIcon1").spriteName);
		Assert.False(Widget<UIButton>("ib_ItemSlot02Button").isEnabled);
		Assert.Equal(0, player.m_EquipedItems[1].nID); // used up by the stage
		Assert.Equal("Player_04", Player.name);
		// Either of the two day tracks passes, so the check does not depend on which one the stage
		// picks.
		Assert.True(Playing("Music/bgm_day_01") || Playing("Music/bgm_day_02"));
	}

	[Fact]
	public void KeysAndJoystickWalkThePlayerAndDrainEndurance()
	{
		StartStage(1, false);
		Vector3 vecStart = Player.transform.position;
		Run("key W down", "wait 2");
		// Holding W for 2 s moves the player along negative x by 6 to 6.5 units, about 3 to 3.25
		// units a second, facing 270 degrees.
		Assert.InRange(vecStart.x - Player.transform.position.x, 6f, 6.5f);
		Assert.Equal(270f, Player.transform.eulerAngles.y, 2);
		Assert.True(Widget<UISlider>("m_sldEnduranceBar").value < 0.97f);
		// The camera keeps an exact offset of 9 in x and 10 up from the player, with no lag behind
		// it.
		Assert.Equal(Player.transform.position + new Vector3(9f, 10f, 0f), Camera.main.transform.position);
		// W and D held together turn the player to 315 degrees, between W's 270 and the 360
		// reached below.
		Run("key D down", "wait 0.1", "key W up", "key D up", "wait 0.1");
		Assert.Equal(315f, Player.transform.eulerAngles.y, 2);

		Vector3 vecStop = Player.transform.position;
		// With nothing held, a whole second passes without any change in position.
		Run("wait 1");
		Assert.Equal(vecStop, Player.transform.position);
		// Joystick0 at (1, 0) for a second faces the player to 0 degrees and adds more than 2
		// units of z.
		Run("stick 1 0", "wait 1", "stick off");
		Assert.Equal(0f, Player.transform.eulerAngles.y, 2);
		Assert.True(Player.transform.position.z > vecStop.z + 2f);
	}

	[Fact]
	public void AZombieSpawnsChasesAndItsLungeCostsTheDaysAttack()
	{
		StartStage(1, false);
		GameObject objZombie = null;
		// Frames are stepped one at a time, at most 300, so the zombie is measured in the frame it
		// appears, before it has moved.
		for (int i = 0; i < 300 && objZombie == null; i++)
		{
			Frame.Step(Host.FRAME);
			objZombie = GameObject.FindGameObjectWithTag("Enemy");
		}
		Assert.Equal(24f, Vector3.Distance(objZombie.transform.position, Player.transform.position), 3);
		Run("wait 12");
		float fAttack = DataManager.Instance.GetMonsterData().GetAttack(1);
		// After 12 s the zombie has struck at least once: 100 HP less the day-1 attack, plus a
		// small float margin, is the most the player may have left.
		Assert.True(PlayerControl.GetCurrentHP() <= 100f - fAttack + 0.001f);
		Assert.Equal(PlayerControl.GetHP(), Widget<UISlider>("m_sldHPBar").value);
	}

	[Fact]
	public void APunchKnocksBackAndDamagesAZombieFourToNine()
	{
		StartStage(1, false);
		// At 1.5 units ahead in z the zombie is within reach of a punch.
		GameObject objZombie = Zombie(0f, 1.5f);
		Run("wait 0.1", "key Return down", "wait 0.2", "key Return up");
		float fMaxHP = DataManager.Instance.GetMonsterData().GetHP(1);
		// The bar's lost fraction times the day-1 max HP gives the damage: a bar at 0.95 with max
		// HP 100 means 5, inside 4 to 9; the 0.01 margins absorb float error.
		Assert.InRange((1f - ZombieHPBar.value) * fMaxHP, 3.99f, 9.01f);
		Assert.True(ZombieHPBar.enabled);
		Assert.StartsWith("text_combo_", Widget<UISprite>("m_sprNumber1").spriteName);
		Assert.Equal("Punch", Player.GetComponentInChildren<Animator>().state);
	}

	[Fact]
	public void AConsumableInASlotHealsByItsGaugeAndIsUsedUp()
	{
		DataManager.Instance.GetAccount().AddInvenItem(1303);
		Run("equip 1 1303 1");
		StartStage(1, false);
		// From 50 HP the item in slot 1 heals to 80, a gain of 30.
		PlayerControl.SetHP(50f);
		Run("tap OnPressItemSlot ib_ItemSlot01Button");
		Assert.Equal(80f, PlayerControl.GetCurrentHP());
		Assert.False(Widget<UIButton>("ib_ItemSlot01Button").isEnabled);
		// Using the item clears both the equipped slot and its inventory entry.
		Assert.Equal(0, DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[0].nID);
		Assert.DoesNotContain(DataManager.Instance.GetAccount().m_InventoryItems, i => i.nID == 1303);
		// A second tap on the now empty slot changes nothing; HP stays at 80.
		Run("tap OnPressItemSlot ib_ItemSlot01Button");
		Assert.Equal(80f, PlayerControl.GetCurrentHP());
	}

	[Fact]
	public void PauseStopsTheClockAndBackToLobbyAsksFirst()
	{
		StartStage(1, false);
		Run("tap OnPressPauseMenu", "wait 3");
		// The label reads 59 after 3 s of pause and 56 after 3 s resumed, so the clock runs only
		// while not paused.
		Assert.Equal("59", Widget<UILabel>("m_lbPlayTimerSec").text);
		Assert.True(Host.FindAny("m_objPauseMenu").activeSelf);
		Run("tap OnPressResume", "wait 3");
		Assert.Equal("56", Widget<UILabel>("m_lbPlayTimerSec").text);

		Run("tap OnPressPauseMenu", "tap OnpressBackToLobby");
		Assert.Equal("Do you want to go back to the lobby?", Widget<UILabel>("m_lbMessage").text);
		Assert.True(Host.FindAny("ib_Yes").activeInHierarchy);
		Run("tap OnPressMessageBoxButton ib_No", "wait 0.1");
		Assert.Equal("InGame", Scene);
		// The lobby button is tapped again without reopening the pause menu, so the menu stays
		// open after No.
		Run("tap OnpressBackToLobby", "tap OnPressMessageBoxButton ib_Yes", "wait 0.1");
		Assert.Equal("Lobby", Scene);
		// Time.timeScale is back at 1 after leaving from pause.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CombosShowFromTwoAndTheHeartBeatsUnderThirtyPercent()
	{
		StartStage(1, false);
		// At 10 units the zombie is out of punch reach, so only the direct SetPunchDamage calls
		// hit it.
		ZombieManager zombie = Zombie(0f, 10f).GetComponent<ZombieManager>();
		Run("wait 0.1");
		// Three hits show combo sprite 2 and set max combo to 2: the count shown is one less than
		// the hits.
		for (int i = 0; i < 3; i++) zombie.SetPunchDamage(1);
		Run("wait 0.1");
		Assert.True(Widget<UISprite>("m_sprComboText").enabled);
		Assert.Equal("text_combo_2", Widget<UISprite>("m_sprComboCount1").spriteName);
		Run("wait 1.5");
		Assert.False(Widget<UISprite>("m_sprComboText").enabled);
		Assert.Equal(2, DataManager.Instance.m_nMaxCombo);

		// 25 of 100 HP is below 30 %; after 1.1 s the heart-beat sprite and sound are on.
		PlayerControl.SetHP(25f);
		Run("wait 1.1");
		Assert.True(Widget<UISprite>("m_sprHeartBeat").enabled);
		Assert.True(Playing("Sound/player/heartbeat"));
	}

	[Fact]
	public void PickUpsPayGoldItemsAndBulletsWithAMessageInEitherLanguage()
	{
		StartStage(1, false);
		// At 0.5 units the drop is inside pick-up range and is taken within 0.1 s.
		DropItem("Item/Items_Gold", 9998, 0.5f);
		Run("wait 0.1");
		// Only one gold drop has been taken, so DataManager's gold equals the amount named in the
		// message.
		string strGold = DataManager.Instance.m_nGold.ToString();
		Assert.Equal("Acquire " + strGold + " Gold", Widget<UILabel>("m_lbInstanceMessage").text);

		// With Korean chosen, the next message changes wording and order.
		DataManager.Instance.GetAccount().m_eLanguageOption = SystemLanguage.Korean;
		DropItem("Item/Items_Cash", 9999, 0.5f);
		Run("wait 0.1");
		Assert.Equal(DataManager.Instance.m_nFreeCash + " 캐시 획득", Widget<UILabel>("m_lbInstanceMessage").text);

		DataManager.Instance.GetAccount().m_eLanguageOption = SystemLanguage.English;
		DropItem("Item/Items_HealthPack", 1303, 0.5f);
		Run("wait 0.1");
		Assert.Equal("Acquire Health Pack", Widget<UILabel>("m_lbInstanceMessage").text);
		// Owning the weapon already turns its pick-up into a stack of 6 instead of a second
		// weapon.
		DataManager.Instance.GetAccount().AddInvenWeapon(2003);
		DropItem("Item/Weapon_Pistol", 2003, 0.5f);
		Run("wait 0.1");
		Assert.Equal("Already owned: Pistol bullets added", Widget<UILabel>("m_lbInstanceMessage").text);
		Assert.Contains(DataManager.Instance.GetAccount().m_InventoryItems, i => i.nID == 1101 && i.nStack == 6);
		Assert.Contains(DataManager.Instance.GetAccount().m_InventoryItems, i => i.nID == 1303 && i.nStack == 1);
		Run("wait 5.1");
		// The pick-up message hides within 5.1 s.
		Assert.False(Widget<UILabel>("m_lbInstanceMessage").enabled);

		GameObject objFar = DropItem("Item/Items_Gold", 9998, 5f);
		Run("wait 10.1");
		// At 5 units the drop stays out of reach and destroys itself within 10.1 s; Unity's
		// overloaded == reports the destroyed object as null, which a plain reference check would
		// not.
		Assert.True(objFar == null);
		Assert.NotNull(GameObject.Find("CFXM_GroundHit"));
	}

	[Fact]
	public void ZombieHPFollowsTheDayAndItsEvent()
	{
		// Stage 5 is loaded directly to read day 5's monster figures.
		Run("stage 5 day", "load InGame", "wait 0.1");
		float fDayHP = DataManager.Instance.GetMonsterData().GetHP(5);
		Assert.Equal(1f - 10f / fDayHP, PunchedHPBar(false), 4);
		// A 10-point punch lowers the bar by 10 over max HP; the alarm event cuts max HP to a
		// third, so with day HP 300 the bar reads 1 - 10/100 = 0.9 instead of about 0.9667.
		Assert.Equal(1f - 10f / (fDayHP / 3f), PunchedHPBar(true), 4);
	}

	private float PunchedHPBar(bool bAlarm)
	{
		// Every spawned enemy is removed first so that ZombieHPBar, found by name, belongs to the
		// new zombie.
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(obj);
		Run("wait 0.1");
		ZombieManager zombie = Zombie(0f, 20f).GetComponent<ZombieManager>();
		// The flag is set before the new zombie has run a single frame.
		zombie.SetAlarmEvent(bAlarm);
		Run("wait 0.1");
		zombie.SetPunchDamage(10);
		Run("wait 0.1");
		return ZombieHPBar.value;
	}

	[Fact]
	public void ADeadZombieDropsAnItemOnlyWhenTheRateSaysSo()
	{
		StartStage(1, false);
		// With Random seeded to 7, rate -1 gives no drop on the first kill and rate 9 exactly one
		// on the second.
		DataManager.Instance.m_nItemDropRate = -1;
		Zombie(0f, 20f);
		Run("wait 0.1");
		GameObject.FindGameObjectWithTag("Enemy").GetComponent<ZombieManager>().SetPunchDamage(1000);
		// After 3.2 s the corpse is gone and SmokePuff is up; 1.1 s later the smoke is gone too.
		Run("wait 3.2");
		Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
		Assert.Empty(Object.FindObjectsOfType<DropItemManager>());
		Assert.NotNull(GameObject.Find("SmokePuff"));
		Run("wait 1.1");
		Assert.Null(GameObject.Find("SmokePuff"));

		DataManager.Instance.m_nItemDropRate = 9;
		Zombie(0f, 20f);
		Run("wait 0.1");
		GameObject.FindGameObjectWithTag("Enemy").GetComponent<ZombieManager>().SetPunchDamage(1000);
		// The counter rises as soon as the hit lands, before any frame, and counts both kills of
		// this test.
		Assert.Equal(2, DataManager.Instance.m_nKillZombie);
		Run("wait 3.2");
		Assert.Single(Object.FindObjectsOfType<DropItemManager>());
	}

	[Fact]
	public void TheExitEndsADayStageAndTheResultButtonSavesAndLoadsLobby()
	{
		StartStage(1, false);
		Run("key W down");
		// W stays held while frames step one by one, at most 210, until the player touches the
		// exit.
		for (int i = 0; i < 210 && !PlayerControl.IsCollExit(); i++) Frame.Step(Host.FRAME);
		Assert.True(PlayerControl.IsCollExit());
		Run("key W up", "wait 2");
		Assert.False(Result.activeSelf);
		Frame.Step(0.3f); // one slow frame from under 2 s to past 2.2 s still opens the popup
		Assert.True(Result.activeSelf);
		Assert.True(Playing("Sound/ui/result_success"));
		Run("wait 3");
		// One star, with checks 1 and 3 on and a 0 % hit rate, since nothing was fired.
		Assert.True(Widget<UISprite>("m_sprResultStar1").enabled);
		Assert.False(Widget<UISprite>("m_sprResultStar2").enabled);
		Assert.True(Widget<UISprite>("m_sprResultCheck1").enabled);
		Assert.True(Widget<UISprite>("m_sprResultCheck3").enabled);
		Assert.Equal("Hit Rate : 0%", Widget<UILabel>("m_lbHitRate").text);

		Run("tap OnPressResultPopup", "wait 0.1");
		Assert.Equal("Lobby", Scene);
		// The result button has written l4d.bin; reading it back shows day 1 saved.
		Account saved = DataManager.Instance.GetSaveData().LoadGameData<SaveData>("l4d.bin").GetAccount();
		Assert.Equal(1, saved.m_nDay);
	}

	[Fact]
	public void ANightStageEndsWhenItsTimerRunsOut()
	{
		StartStage(1, true);
		// Walls block every spawn, so the player lives until the timer runs out between 299 and
		// 302.5 s.
		WallIn();
		Run("wait 299");
		Assert.False(Result.activeSelf);
		Run("wait 3.5");
		Assert.True(Result.activeSelf);
		Assert.False(PlayerControl.IsDead());
		Assert.True(Widget<UISprite>("m_sprNight").enabled);
	}

	[Fact]
	public void DayOverDarkensTheScreenRingsTheBellAndPlaysItsMusic()
	{
		StartStage(1, false);
		WallIn();
		// Past 300 s the day-over background is on but still almost clear as the bell begins; 17 s
		// later it is opaque with MobRules playing.
		Run("wait 300.2");
		Assert.True(Widget<UISprite>("m_sprDayOverBG").enabled);
		Assert.InRange(Widget<UISprite>("m_sprDayOverBG").color.a, 0f, 0.1f);
		Assert.True(Playing("Sound/ingame/churchbell_begin"));
		Run("wait 17");
		Assert.Equal(1f, Widget<UISprite>("m_sprDayOverBG").color.a);
		Assert.True(Playing("Sound/ingame/MobRules"));
	}

	[Fact]
	public void DeathEndsTheStageWithNoStarsAndTheZombieEats()
	{
		StartStage(1, false);
		// Half a point of HP makes the zombie's first strike, 3 units behind, fatal.
		PlayerControl.SetHP(0.5f);
		GameObject objZombie = Zombie(0f, -3f);
		for (int i = 0; i < 180 && !Result.activeSelf; i++) Frame.Step(Host.FRAME);
		Assert.True(PlayerControl.IsDead());
		Assert.True(Result.activeSelf);
		Assert.True(Playing("Sound/ui/result_fail"));
		// The failure popup is tinted red at 128 of 255.
		Assert.Equal(new Color(128f / 255f, 0f, 0f), Widget<UISprite>("m_sprResultPopup").color);
		Assert.Equal("Zombie_Eating", objZombie.GetComponent<Animator>().state);
	}

	[Fact]
	public void DayTwentyFiveEndsAtTheAirport()
	{
		StartStage(25, false);
		// Reaching the exit on day 25 goes straight to Ending_Airport and writes the save.
		Run("key W down", "wait 7", "key W up");
		Assert.Equal("Ending_Airport", Scene);
		Assert.True(DataManager.Instance.GetSaveData().IsHaveFile("l4d.bin"));
	}

	[Fact]
	public void SoundsEndOrStopAndTheOptionsOffPlayNothing()
	{
		AudioClip acLoop = SoundManager.Instance.LoadAudioClip("Sound/ingame/car_alarm");
		SoundManager.Instance.PlayAudioClip(acLoop, true);
		SoundManager.Instance.PlayAudioItemPickup();
		Run("wait 1.1");
		// After 1.1 s the one-shot's AudioSource has been removed, leaving only the loop's on
		// SoundManager.
		Assert.Single(SoundManager.Instance.GetComponents<AudioSource>()); // the one-shot is gone
		SoundManager.Instance.StopSound(acLoop);
		Assert.False(Playing("Sound/ingame/car_alarm"));

		// With both options off, starting a stage and punching create no AudioSource at all.
		DataManager.Instance.GetAccount().m_bSoundOption = false;
		DataManager.Instance.GetAccount().m_bMusicOption = false;
		StartStage(1, false);
		Run("key Return down", "wait 0.2");
		Assert.Empty(Object.FindObjectsOfType<AudioSource>());
		// Must return without error when no day-over sound was started.
		SoundManager.Instance.StopDayOverBG();
	}
}
