// The title, warning, version update and result flows and PHP against the server stand-in, with
// the device id, device binding and stage figures.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
	/// <summary>
	/// Writes a fresh save while the device id reads as another phone, then restores the test id,
	/// so the save on disk belongs to another device.
	/// </summary>
	private void SaveFromDevice(string strDevice)
	{
		string strHere = SystemInfo.deviceUniqueIdentifier;
		SystemInfo.deviceUniqueIdentifier = strDevice;
		SaveData save = new SaveData();
		save.SaveGameData<SaveData>(save, "l4d.bin");
		SystemInfo.deviceUniqueIdentifier = strHere;
	}

	[Fact]
	public void TitleLogsInLowersGraphicsAndItsStartButtonFadesToLobby()
	{
		StartServer();
		// Graphics 0 turns off the vignette effect and drops the width from 1280 to 640.
		DataManager.Instance.GetAccount().m_nGraphics = 0;
		Run("load CompanyLogo", "wait 6.1");
		Assert.Equal("Title", Scene);
		Assert.Contains("WWW Ok!: 0", m_lstLog);
		Assert.False(Widget<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>("Main Camera").enabled);
		Assert.Equal(640, UnityEngine.Screen.width);
		Assert.True(DataManager.Instance.m_Resolution.bChangeResolution);
		// A tap before the title is ready does not leave it; 2 s later the touch label shows and
		// the next tap reaches Lobby.
		Run("tap OnStartButton", "wait 1.5");
		Assert.Equal("Title", Scene);
		Run("wait 2");
		Assert.True(Widget<UILabel>("m_lbTouchtoStart").enabled);
		Run("tap OnStartButton", "wait 1.1");
		Assert.Equal("Lobby", Scene);
	}

	[Fact]
	public void AnotherVersionLoadsVersionUpdateWhoseButtonOpensTheStore()
	{
		// The server reports 2.0.0 against the game's version, so Title goes to VersionUpdate.
		StartServer("2.0.0");
		Run("load Title", "wait 0.1");
		Assert.Equal("VersionUpdate", Scene);
		Run("wait 0.1");
		Assert.Equal("store.example/android", PHP.Instance.GetReqMsg());
		Run("tap OnUpdateButton");
		Assert.StartsWith("OpenURL https://play.google.com/store/apps/details?id=", m_lstLog[m_lstLog.Count - 1]);
	}

	[Fact]
	public void ABlockedIdLoadsBlocked()
	{
		// The server lists this device's id as blocked.
		StartServer("1.0.0", "test-device");
		Run("load Title", "wait 0.1");
		Assert.Equal("blocked", Scene);
	}

	[Fact]
	public void ASaveFromAnotherDeviceGoesToWarningWhoseRepairRebindsIt()
	{
		StartServer();
		SaveFromDevice("old-phone");
		Run("load Title", "wait 0.1");
		Assert.Equal("Warning", Scene);
		Run("wait 0.1");
		Assert.Equal("CODE : test-device", Widget<UILabel>("m_lbCode").text);
		// When the device is not blocked, Confirm stays disabled and Repair works at once.
		Assert.False(Widget<UIButton>("m_ibConfirm").isEnabled);
		Run("tap OnPressRepair", "wait 0.1");
		Assert.Equal("CompanyLogo", Scene);
		Account saved = DataManager.Instance.GetSaveData().LoadGameData<SaveData>("l4d.bin").GetAccount();
		Assert.Equal("test-device", saved.m_strdeviceUniqueIdentifier);
		Assert.Equal(995, saved.m_nCount);
	}

	[Fact]
	public void ABlockedDeviceConfirmsFirstAndThenRepairs()
	{
		StartServer("1.0.0", "test-device");
		SaveFromDevice("old-phone");
		// With the device blocked, Repair first enables Confirm and disables itself; only after
		// Confirm does Repair finish.
		Run("load Warning", "wait 0.1", "tap OnPressRepair", "wait 0.1");
		Assert.True(Widget<UIButton>("m_ibConfirm").isEnabled);
		Assert.False(Widget<UIButton>("m_ibRepair").isEnabled);
		Run("tap OnPressConfirm", "wait 0.1", "tap OnPressRepair", "wait 0.1");
		Assert.Equal("CompanyLogo", Scene);
	}

	[Fact]
	public void PHPGetsAndPostsAndKeepsItsFlagDownOnError()
	{
		StartServer();
		PHP.Instance.POST("http://game-server.example/l4d/updateMoney.php", new Dictionary<string, string> { { "id", "p" }, { "type", "1" }, { "money", "5" } });
		Run("wait 0.1");
		Assert.True(PHP.Instance.m_bRecvMsg);
		// The server adds posted money: 5, then 7 more, gives 12.
		Assert.Equal("5", PHP.Instance.GetReqMsg());
		PHP.Instance.SendPacket("http://game-server.example/l4d/updateMoney.php?id=p&type=1&money=7");
		Run("wait 0.1");
		Assert.Equal("12", PHP.Instance.GetReqMsg());

		// Once stopped, requests fail: m_bRecvMsg stays false, the last reply is kept and a WWW
		// Error is logged.
		m_Server.Stop();
		PHP.Instance.m_bRecvMsg = false;
		PHP.Instance.SendPacket("http://game-server.example/l4d/updateMoney.php?id=p&type=1&money=7");
		Run("wait 0.1");
		Assert.False(PHP.Instance.m_bRecvMsg);
		Assert.Equal("12", PHP.Instance.GetReqMsg());
		Assert.StartsWith("WWW Error: ", m_lstLog[m_lstLog.Count - 1]);
	}

	[Fact]
	public void TheResultSendsTheDeviceIdAndTheNextStartReachesTheTitle()
	{
		StartServer();
		Run("load Title", "wait 3.1", "tap OnStartButton", "wait 1.1", "stage 1 day", "load InGame", "wait 0.1");
		DropItem("Item/Items_Gold", 9998, 0.5f);
		Run("wait 0.1");
		int nGold = DataManager.Instance.m_nGold;
		FinishDayStage();
		Assert.Equal("Lobby", Scene);
		// The server's record for this device holds the gold picked up as its first figure.
		Assert.Equal(new[] { nGold, 0, 0, 1, 0 }, m_Server.GetAccount("test-device"));

		// A fresh DataManager, as on a new launch, still shows the gold after passing Title.
		NewDataManager();
		Run("load Title", "wait 3.1", "tap OnStartButton", "wait 1.1");
		Assert.Equal("Lobby", Scene);
		Assert.Equal(nGold, DataManager.Instance.GetAccount().GetGold());
	}

	[Fact]
	public void ASecondStageInOneRunPaysOnlyItsOwnCash()
	{
		StartStage(1, false);
		DropItem("Item/Items_Cash", 9999, 0.5f);
		Run("wait 0.1");
		int nCash = DataManager.Instance.m_nFreeCash;
		FinishDayStage();
		Assert.Equal(nCash, DataManager.Instance.GetAccount().GetFreeCash());
		StartStage(2, false);
		FinishDayStage();
		// The second stage adds no cash of its own, so the total stays at the first stage's amount
		// while the day reaches 2.
		Assert.Equal(nCash, DataManager.Instance.GetAccount().GetFreeCash());
		Assert.Equal(2, DataManager.Instance.GetAccount().m_nDay);
	}
}
