/*
 * Runs the title screen: on start it loads the saved account if one exists, checks that the save
 * belongs to this device, applies graphics settings, starts title audio and sends a login request.
 * Update then drives small per-frame state machines: a three-second input lock, the blinking
 * touch-to-start label, scene switches on server replies, and the fade out. OnStartButton works
 * only once the lock has lifted, and the Lobby scene loads when the fade reaches full alpha.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TitleScene : MonoBehaviour 
{
	public UITexture m_texFade;
	public UILabel m_lbTouchtoStart;
	
	private bool m_bBlink;
	private float m_fBlink;
	
	private float m_fFadeCount;
	private bool m_bFadeOut;
	
	//Sound
	private AudioClip m_acBGM;
	private AudioClip m_acAmbiance;

	private float m_fTouchTime;
	private bool m_bTouch;
	
	// Use this for initialization
	void Start () 
	{
		string strDevice = "android";
		
		string uniqueID = SystemInfo.deviceUniqueIdentifier;
		DataManager.Instance.SetIdentifier(uniqueID);
		
		// Without a save file, the account DataManager already holds is used for the checks below
		// and for the login request.
		if( DataManager.Instance.GetSaveData().IsHaveFile("l4d.bin") )
		{
			DataManager.Instance.SetAccount(DataManager.Instance.GetSaveData().LoadGameData<SaveData>("l4d.bin").GetAccount());
			
			print("m_nCount : " + DataManager.Instance.GetAccount().m_nCount.ToString() + "\n");
			
			// A save whose stored identifier differs from this device's sends the player to the
			// Warning scene and skips the rest of setup.
			if( DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier != uniqueID )
			{
				Application.LoadLevel("Warning");
				return;
			}
			
			if( DataManager.Instance.GetAccount().m_nCount > 999 )
				DataManager.Instance.GetAccount().m_nCount = 999;
			
			// True only when the count is exactly 998; GetFreeCash is then called if gold is at
			// most 1,000,000 and cash at most 100,000.
			if( (DataManager.Instance.GetAccount().m_nCount != 999) && (DataManager.Instance.GetAccount().m_nCount == 998) )
			{
				if( (DataManager.Instance.GetAccount().GetGold() <= 1000000) && (DataManager.Instance.GetAccount().GetCash() <= 100000) )
				{
					DataManager.Instance.GetAccount().GetFreeCash();
				}
			}
		}
		
		InitGraphicsOption();
		
		DataManager.Instance.m_nGameState = (int)eMode.TITLE;
		
		// m_bBlink starts false, so the label stays hidden until the first blink cycle completes.
		m_lbTouchtoStart.enabled = m_bBlink;
		
		m_texFade.enabled = false;
		m_texFade.alpha = 0.0f;
		
		// Sound
		m_acBGM = SoundManager.Instance.LoadAudioClip("Music/bgm_title");
		m_acAmbiance = SoundManager.Instance.LoadAudioClip("Ambiance/MythicHowl");
		
		// Both clips loop and play together; nothing in this class stops them.
		SoundManager.Instance.PlayAudioClip(m_acBGM, true);
		SoundManager.Instance.PlayAudioClip(m_acAmbiance, true);
		
		print("http://game-server.example/l4d/loginAccount.php?id=" + uniqueID + "&ver=1.0.0&count=" + DataManager.Instance.GetAccount().m_nCount.ToString() + "&device=" + strDevice);
		// The request carries the device identifier and count; its reply is picked up later by
		// UpdateNetwork through PHP's message flag.
		PHP.Instance.SendPacket("http://game-server.example/l4d/loginAccount.php?id=" + uniqueID + "&ver=1.0.0&count=" + DataManager.Instance.GetAccount().m_nCount.ToString() + "&device=" + strDevice);
	}
	
	void InitGraphicsOption()
	{
		int nWidth = DataManager.Instance.m_Resolution.nWidth;
		int nHeight = DataManager.Instance.m_Resolution.nHeight;
		
		UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vci = GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
		UnityStandardAssets.ImageEffects.BloomAndFlares bmi = GetComponent<UnityStandardAssets.ImageEffects.BloomAndFlares>();
		UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion ssao = GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>();
		Light directLight = GameObject.Find("Directional light").GetComponent<Light>();
		
		// Tiers are tested in ascending order with <=, so each value lands in the first tier it
		// does not exceed. A tier lowers the resolution only when both width and height exceed its
		// cap: 1920x1080 on LOW becomes 640x360, while 640x480 is left alone.
		if(DataManager.Instance.GetAccount().m_nGraphics <= (int)eGraphicsOption.LOW) 
		{
			if(vci) { vci.enabled = false; }
			if(bmi) { bmi.enabled = false; }
			if(ssao) { ssao.enabled = false; }
			
			// resolution change
			if( (nWidth > 640) && (nHeight > 360) )
			{
				Screen.SetResolution(640, 360, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;	
			}
		}
		else if(DataManager.Instance.GetAccount().m_nGraphics <= (int)eGraphicsOption.MEDIUM_LOW)
		{
			if(bmi) { bmi.enabled = false; }
			if(ssao) { ssao.enabled = false; }
			
			// resolution change
			if( (nWidth > 800) && (nHeight > 480) )
			{
				Screen.SetResolution(800, 480, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;	
			}
		}
		else if(DataManager.Instance.GetAccount().m_nGraphics <= (int)eGraphicsOption.MEDIUM)
		{
			if(bmi) { bmi.enabled = false; }
			if(ssao) { ssao.enabled = false; }
			
			// resolution change
			if( (nWidth > 1024) && (nHeight > 600) )
			{
				Screen.SetResolution(1024, 600, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;	
			}
		}
		else if(DataManager.Instance.GetAccount().m_nGraphics <= (int)eGraphicsOption.NORMAL)
		{
			if(ssao) { ssao.enabled = false; }
			
			// resolution change
			if( (nWidth > 1024) && (nHeight > 600) )
			{
				Screen.SetResolution(1024, 600, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;	
			}
		}
		else
		{
			// resolution change
			if( (nWidth > 1280) && (nHeight > 720) )
			{
				Screen.SetResolution(1280, 720, true);
				DataManager.Instance.m_Resolution.bChangeResolution = true;	
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateBlinkText();
		UpdateFadeOut();
		
		UpdateNetwork();
		
		UpdateEnableTouch();
	}
	
	void UpdateNetwork()
	{
		if(PHP.Instance.m_bRecvMsg == true)
		{
			// Reply "999" loads VersionUpdate and "1000" loads blocked; any other reply is
			// consumed and ignored.
			if(PHP.Instance.GetReqMsg() == "999")
			{
				Application.LoadLevel("VersionUpdate");
			}
			else if(PHP.Instance.GetReqMsg() == "1000")
			{
				Application.LoadLevel("blocked");
			}
			
			// Clearing the flag marks the reply as handled so the same message is not acted on
			// next frame.
			PHP.Instance.m_bRecvMsg = false;
		}
	}
	
	void UpdateEnableTouch()
	{
		if(m_bTouch)
			return;
		
		m_fTouchTime += Time.deltaTime;
		// After three seconds the lock lifts for good; the clamp stops the timer from growing
		// further.
		if(m_fTouchTime > 3.0f)
		{
			m_fTouchTime = 3.0f;
			m_bTouch = true;
		}
	}
	
	void UpdateBlinkText()
	{
		if(m_bTouch == false)
			return;
		
		if( !m_bBlink )
		{
			// At 2 units per second the label toggles every half second once input is enabled.
			m_fBlink += Time.deltaTime*2.0f;
			
			if( m_fBlink >= 1.0f )
			{
				m_fBlink = 1.0f;
				m_bBlink = true;
				m_lbTouchtoStart.enabled = m_bBlink;
			}
		}
		else if( m_bBlink )
		{
			m_fBlink -= Time.deltaTime*2.0f;
			
			if( m_fBlink <= 0.0f )
			{
				m_fBlink = 0.0f;
				m_bBlink = false;				
				m_lbTouchtoStart.enabled = m_bBlink;
			}
		}
	}
	
	void UpdateFadeOut()
	{
		if(!m_bFadeOut) 
			return;
		
		m_fFadeCount += Time.deltaTime;
		
		// The count rises by 1 per second, so the fade lasts about one second; alpha is clamped to
		// 1 on the frame Lobby is loaded.
		if( m_fFadeCount > 1.0f )
		{
			m_fFadeCount = 1.0f;
			m_bFadeOut = false;
			Application.LoadLevel("Lobby");
		}
		
		m_texFade.alpha = m_fFadeCount;
	}
	
	public void OnStartButton()
	{
		// Ignored during the first three seconds; pressing again during the fade restarts it from
		// zero.
		if(m_bTouch == false)
			return;
		
		m_texFade.enabled = true;
		m_bFadeOut = true;
		m_fFadeCount = 0.0f;		
	}
}
