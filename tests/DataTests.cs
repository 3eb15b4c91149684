// The data tables, the save file and the account's rules.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	/// <summary>
	/// Looks each table up by index, id and name, then checks that the unknown id 1 gives defaults:
	/// e_NONE and a null name for weapons, gauge 0 for items, speed 0f for players and a null
	/// comment for texts.
	/// </summary>
	[Fact]
	public void TablesLoadFromResourcesAndAnswerByIdAndName()
	{
		WeaponData weapons = DataManager.Instance.GetWeaponData();
		Assert.Equal(23, weapons.GetItemCount());
		Assert.Equal(1901, weapons.GetID(0));
		Assert.Equal(1951, weapons.GetID("Basic SMG"));
		Assert.Equal(WEAPON_TYPE.e_SNIPER, weapons.GetType(2504));
		Assert.Equal(0.1f, weapons.GetRefire(1951));
		Assert.Equal(WEAPON_TYPE.e_NONE, weapons.GetType(1));
		Assert.Null(weapons.GetName(1));

		ItemData items = DataManager.Instance.GetItemData();
		Assert.Equal(ITEM_TYPE.e_CONSUME, items.GetType(1303));
		Assert.Equal(ITEM_TYPE.e_STAMINA, items.GetType(1302));
		Assert.Equal(ITEM_TYPE.e_WEAPON, items.GetType(2103));
		Assert.Equal(3, items.GetLevel(2103));
		Assert.Equal(30, items.GetGauge(1303));
		Assert.Equal(1303, items.GetID("Health Pack"));
		Assert.Equal(0, items.GetGauge(1));

		PlayerData players = DataManager.Instance.GetPlayerData();
		Assert.Equal("Ranger", players.GetName(1001));
		Assert.Equal(100, players.GetHP(1001));
		Assert.Equal(1004, players.GetID(3));
		Assert.Equal(0f, players.GetSpeed(1));

		// Endurance and speed are floats, so a fractional value in the file loads as it is.
		string strFile = Path.Combine(System.AppContext.BaseDirectory, "Resources", "player_data.xml");
		string strXml = File.ReadAllText(strFile);
		// Replace changes every matching tag in the file, so every player whose endurance or speed
		// is 100 reads as 100.5 until the finally block writes the original text back for the
		// tests that follow.
		File.WriteAllText(strFile, strXml.Replace("<endurance>100</endurance>", "<endurance>100.5</endurance>").Replace("<speed>100</speed>", "<speed>100.5</speed>"));
		try
		{
			players = new PlayerData();
			Assert.Equal(100.5f, players.GetEndurance(1001));
			Assert.Equal(100.5f, players.GetSpeed(1001));
		}
		finally { File.WriteAllText(strFile, strXml); }

		TextData texts = DataManager.Instance.GetTextData();
		Assert.Equal(" Gold", texts.GetComment(1402));
		// The Korean comment comes from its own getter, separate from GetComment, for the same id
		// 1402.
		Assert.Equal(" 골드", texts.GetComment_kr(1402));
		Assert.Null(texts.GetComment(1));
	}

	[Fact]
	public void MonsterHPAndAttackGrowWithTheDay()
	{
		// HP is 24 on day 0 and 35.52 on day 3, so it grows with the day; values past day 0 are
		// compared to three decimal places because they come out of float arithmetic.
		MonsterData monsters = DataManager.Instance.GetMonsterData();
		Assert.Equal(24f, monsters.GetHP(0));
		Assert.Equal(35.52f, monsters.GetHP(3), 3);
		Assert.Equal(4.984f, monsters.GetAttack(16), 3);
	}

	[Fact]
	public void SaveDataWritesAndReadsTheAccount()
	{
		SaveData save = DataManager.Instance.GetSaveData();
		Assert.False(save.IsHaveFile("l4d.bin"));

		Account account = new Account();
		account.AddInvenItem(1303);
		account.AddInvenWeapon(2201, 1001);
		// The equipped slot is set by hand after AddInvenWeapon, and the round trip must keep both
		// that slot and the weapon's bEquiped flag.
		account.GetPlayer().m_EquipWeapon[2].nID = 2201;
		account.AddGold(1234);
		save.SetAccount(account);
		save.SaveGameData<SaveData>(save, "l4d.bin");

		Assert.True(File.Exists(Path.Combine(m_strData, "l4d.bin")));
		Account loaded = save.LoadGameData<SaveData>("l4d.bin").GetAccount();
		Assert.Equal(1234, loaded.GetGold());
		// The account never sets a device id here, so "test-device" must be filled in by the
		// account or save code from the test setup.
		Assert.Equal("test-device", loaded.m_strdeviceUniqueIdentifier);
		Assert.Contains(loaded.m_InventoryItems, i => i.nID == 1303 && i.nStack == 1);
		Assert.Contains(loaded.m_InventoryWeapons, w => w.nID == 2201 && w.bEquiped && w.nLevel == 1);
		Assert.Equal(2201, loaded.GetPlayer().m_EquipWeapon[2].nID);

		save.writeStringToFile("hello", "note.txt");
		Assert.Equal("hello", save.readStringFromFile("note.txt"));
		// Reading a file that does not exist gives null, not an exception.
		Assert.Null(save.readStringFromFile("none.txt"));
	}

	[Fact]
	public void InventoryAddsStacksRemovesAndKeepsIdsSorted()
	{
		Account account = new Account();
		account.AddInvenItem(1303);
		account.AddInvenItem(1101);
		account.AddInvenItem(1303);
		account.AddInvenItem(0);
		// Filled slots sit sorted at the top end of the array: 1101 before 1303. The second 1303
		// raised the stack to 2 instead of taking a slot, and id 0 added nothing.
		Assert.Equal(1101, account.m_InventoryItems[98].nID);
		Assert.Equal(1303, account.m_InventoryItems[99].nID);
		Assert.Equal(2, account.m_InventoryItems[99].nStack);

		account.RemoveInvenItem(1303);
		account.RemoveInvenItem(1101);
		Assert.Equal(1, account.m_InventoryItems[99].nStack);
		// Removing one of a stack of 2 leaves 1; removing the only 1101 clears its slot back to id
		// 0.
		Assert.Equal(0, account.m_InventoryItems[98].nID);

		// A new account already owns 1901 and 1951, so adding 1901 again returns false; 2501 is
		// new and is added with durability 40.
		Assert.False(account.AddInvenWeapon(1901));
		Assert.True(account.AddInvenWeapon(2501));
		Assert.Equal(new[] { 1901, 1951, 2501 }, System.Array.FindAll(account.m_InventoryWeapons, w => w.nID > 0).Select(w => w.nID));
		Assert.Equal(40, System.Array.Find(account.m_InventoryWeapons, w => w.nID == 2501).nDurability);
	}

	[Fact]
	public void MoneyAndStaminaStopAtZeroAndTheExpTableAnswersByLevel()
	{
		Account account = new Account();
		// Each remove that is larger than the balance leaves zero instead of going negative: 10
		// gold minus 30 gives 0, not -20, and 5 cash minus 6 gives 0.
		account.AddGold(10);
		account.RemoveGold(30);
		account.AddCash(5);
		account.RemoveCash(6);
		account.AddFreeCash(5);
		account.RemoveFreeCash(9);
		account.RemoveStamina(9);
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { account.GetGold(), account.GetCash(), account.GetFreeCash(), account.GetStamina() });
		// The exp table answers by level: 500 at level 1 and 5493463 at level 30.
		Assert.Equal(500, account.GetMaxExp(1));
		Assert.Equal(5493463, account.GetMaxExp(30));
	}
}
