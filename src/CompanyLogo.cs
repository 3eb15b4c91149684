/*
 * Plays a timed splash sequence driven by one state value. The first logo shows for two seconds
 * while the camera background fades from white to gray. It then cross-fades over two seconds into
 * the second logo as the background turns red, and the second logo holds for one second. A
 * one-second fade then loads the Title scene. Update calls every step each frame, but each step
 * returns unless the state is its own; the fade runs on its own flag.
 */
using UnityEngine;

public class CompanyLogo : MonoBehaviour {
	public UISprite m_sprColorBG;
	public UISprite m_sprLogo;
	public UISprite m_sprLogo2;
	public UITexture m_texFade;
	public Camera m_uiCamera;

	private float m_fBGColorR = 1.0f;
	private float m_fBGColorG = 1.0f;
	private float m_fBGColorB = 1.0f;

	// 회사 로고					: 0
	// 로고 전환					: 1
	// 회사 로고 2					: 2
	// 페이드아웃					: 3
	private int m_nLogoState;

	/// <summary>
	/// Per-state timers in seconds; each is reset or clamped when its state ends.
	/// </summary>
	private float m_flogoCount;
	private float m_flogo2Count;
	private float m_flogoChangeCount;
	private float m_fFadeCount;
	private bool m_bFadeOut;
	private AudioClip m_acChangeLogo;

	// Use this for initialization
	void Start () {
		DataManager.Instance.m_Resolution.nWidth  = Screen.width;
		DataManager.Instance.m_Resolution.nHeight = Screen.height;

		DataManager.Instance.m_nGameState = (int)GAMESTATE.NONE;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// 로고2 초기화
		m_sprLogo2.enabled = false;
		m_sprLogo2.alpha = 0.0f;

		// Fadeout
		m_texFade.enabled = false;
		m_texFade.alpha = 0.0f;

		// 로고 전환 AudioClip
		m_acChangeLogo = SoundManager.Instance.LoadAudioClip("Sound/company/logochange");
	}

	// Update is called once per frame
	void Update () {
		UpdateCompanyLogo ();
		UpdateCompanyLogo2 ();
		UpdateChangeLogo ();
		UpdateFadeOut ();
	}

	void UpdateCompanyLogo()
	{
		if (m_nLogoState != 0) return; // 로고 전환중이거나 로고2 화면일때 안한다.

		m_flogoCount += Time.deltaTime;

		if (m_flogoCount > 2.0f)
		{
			m_nLogoState = 1;
			m_flogoCount = 0.0f;
			m_sprLogo2.enabled = true;
			m_sprLogo2.alpha = 0.0f;
			// 로고 전환 소리 출력
			SoundManager.Instance.PlayAudioClip(m_acChangeLogo, false);
		}

		UpdateChangeColor ();
	}

	void UpdateCompanyLogo2()
	{
		if (m_nLogoState != 2) return; // 로고2 화면 아닐때는 멈춘다.

		m_flogo2Count += Time.deltaTime;
		if (m_flogo2Count >= 1.0f)
		{
			m_nLogoState = 3;
			m_flogo2Count = 0.0f;
			SetFadeOut ();
		}

		UpdateChangeColor2 ();
	}
	
	void UpdateChangeLogo()
	{
		if (m_nLogoState != 1) return;

		// Halving deltaTime stretches the cross-fade to two seconds, and clamping the count at 1
		// leaves the final alphas at exactly 0 and 1.
		m_flogoChangeCount += Time.deltaTime * 0.5f;

		if (m_flogoChangeCount >= 1.0f)
		{
			m_nLogoState = 2;
			m_flogoChangeCount = 1.0f;
			m_sprLogo.enabled = false;
		}

		m_sprLogo.alpha = 1.0f - m_flogoChangeCount;
		m_sprLogo2.alpha = m_flogoChangeCount;

		UpdateChangeColor2 ();
	}

	void UpdateChangeColor()
	{
		// 회사로고 -> 전환 : 흰색에서 회색으로 변한다.
		m_fBGColorR -= Time.deltaTime / 5.5f;
		m_fBGColorG -= Time.deltaTime / 5.5f;
		m_fBGColorB -= Time.deltaTime / 5.5f;

		// At 1/5.5 per second each channel reaches this floor after about 1.85 seconds, just
		// before state 1 begins.
		if (m_fBGColorR <= 0.6640625f) m_fBGColorR = 0.6640625f;
		if (m_fBGColorG <= 0.6640625f) m_fBGColorG = 0.6640625f;
		if (m_fBGColorB <= 0.6640625f) m_fBGColorB = 0.6640625f;

		m_uiCamera.backgroundColor = new Color (m_fBGColorR, m_fBGColorG, m_fBGColorB);
	}

	void UpdateChangeColor2()
	{
		// 전환 -> 회사로고2 일때 회색에서 빨간색으로 변한다.
		m_fBGColorR = 0.6640625f;
		m_fBGColorG -= Time.deltaTime / 4.0f;
		m_fBGColorB -= Time.deltaTime / 4.0f;
		
		if (m_fBGColorG <= 0.0f) m_fBGColorG = 0.0f;
		if (m_fBGColorB <= 0.0f) m_fBGColorB = 0.0f;
		
		m_uiCamera.backgroundColor = new Color(m_fBGColorR, m_fBGColorG, m_fBGColorB);
	}

	void UpdateFadeOut()
	{
		if (m_bFadeOut == false) return;

		m_fFadeCount += Time.deltaTime;
		if (m_fFadeCount > 1.0f)
		{
			m_fFadeCount = 1.0f;
			// Clearing the flag stops later frames from calling LoadLevel again.
			m_bFadeOut = false;
			Application.LoadLevel("Title");
		}

		m_texFade.alpha = m_fFadeCount;
	}

	void SetFadeOut()
	{
		m_texFade.enabled = true;
		m_bFadeOut = true;
		m_fFadeCount = 0.0f;
	}
}
