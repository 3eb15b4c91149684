/*
 * Device-mismatch screen reached from the title when the save's identifier differs from this
 * device. It shows this device's identifier, reloads the saved account, and lets the player send a
 * repair request or an unlock request. Update reacts to the server reply: "1003" enables only
 * Confirm, while "1004" rebinds the save to this device and restarts at CompanyLogo.
 */
using UnityEngine;

public class Warning : MonoBehaviour {
	public UILabel m_lbCode;
	public UIButton m_ibRepair;
	public UIButton m_ibConfirm;
	
	string m_strdeviceUniqueIdentifier;
	
	bool m_bRepair = false;
	
	// Use this for initialization
	void Start () {
		m_strdeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		
		m_lbCode.text = "CODE : " + m_strdeviceUniqueIdentifier;
		// Confirm stays disabled until a "1003" reply arrives.
		m_ibConfirm.isEnabled = false;

		if( DataManager.Instance.GetSaveData().IsHaveFile("l4d.bin") )
		{
			DataManager.Instance.SetAccount(DataManager.Instance.GetSaveData().LoadGameData<SaveData>("l4d.bin").GetAccount());
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PHP.Instance.m_bRecvMsg == true)
		{
			// blocking
			if(PHP.Instance.GetReqMsg() == "1003")
			{
				m_ibConfirm.isEnabled = true;
				m_ibRepair.isEnabled = false;
			}
			// repair
			else if(PHP.Instance.GetReqMsg() == "1004")
			{
				// The flag stops a repeated "1004" from saving again; the early return also leaves
				// the message flag set.
				if(m_bRepair == true)
					return;
				
				m_ibConfirm.isEnabled = false;
				m_ibRepair.isEnabled = false;
				m_bRepair = true;
				
				Repair();	
			}
			
			PHP.Instance.m_bRecvMsg = false;
		}
	}
	
	void Repair()
	{
		DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier = m_strdeviceUniqueIdentifier;
		// The account gets this device's identifier and a count of 995 before saving, so the
		// title's identifier check passes next time.
		DataManager.Instance.GetAccount().m_nCount = 995;
		
		DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
		DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), "l4d.bin");
		
		Application.LoadLevel("CompanyLogo");
	}
	
	public void OnPressRepair()
	{
		// Sends both this device's identifier and the one stored in the save, along with balances,
		// stamina and count.
		PHP.Instance.SendPacket("http://game-server.example/l4d/reqWarning.php?id=" + m_strdeviceUniqueIdentifier + "&mac=" + DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier + "&gold=" + DataManager.Instance.GetAccount().GetGold().ToString() + "&cash=" + DataManager.Instance.GetAccount().GetCash() + "&freecash=" + DataManager.Instance.GetAccount().GetFreeCash() + "&stamina=" + DataManager.Instance.GetAccount().GetStamina() + "&count=" + DataManager.Instance.GetAccount().m_nCount.ToString());	
	}
	
	public void OnPressConfirm()
	{
		PHP.Instance.SendPacket("http://game-server.example/l4d/unLockWarning.php?id=" + m_strdeviceUniqueIdentifier);	
	}
}
