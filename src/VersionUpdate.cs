/*
 * Version-update screen: on start it asks the server for a store URL for this device type and
 * keeps whatever reply arrives, and the update button opens a store page.
 */
using UnityEngine;

public class VersionUpdate : MonoBehaviour {

	private string m_strUpdateURL = string.Empty;
	private string m_strDevice = "android";
	
	// Use this for initialization
	void Start () 
	{
		m_strDevice = "android";
		
		PHP.Instance.SendPacket("http://game-server.example/l4d/checkversionurl.php?device=" + m_strDevice);
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateNetwork();
	}
	
	void UpdateNetwork()
	{
		if(PHP.Instance.m_bRecvMsg == true)
		{
			m_strUpdateURL = PHP.Instance.GetReqMsg();
			PHP.Instance.m_bRecvMsg = false;
		}
	}
	
	public void OnUpdateButton()
	{
		// m_strDevice is always android here, so the fixed store page opens and the fetched URL is
		// used only by the ios branch.
		if(m_strDevice == "ios") { Application.OpenURL("itms-apps://" + m_strUpdateURL); }
		//bundleIdentifier
		else if(m_strDevice == "android") { Application.OpenURL("https://play.google.com/store/apps/details?id=com.FenveTix.Last4Dead"); }
	}
}
