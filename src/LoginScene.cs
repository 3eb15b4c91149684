/*
 * Runs the login screen's black fade: a one-second fade-in when the scene starts and, after the
 * login button is pressed, a one-second fade-out that loads the Lobby scene. Both fades share one
 * counter, which is used directly as the fade texture's alpha.
 */
using UnityEngine;

public class LoginScene : MonoBehaviour {
    public UITexture m_texFade;
    public UIInput m_inputID;
    public UIInput m_inputPW;
    private bool m_bFadeOut = false;
    private float m_fFadeCount = 1.0f;
    private bool m_bFadeIn = true;

    void Start () {

        DataManager.Instance.m_nGameState = GAME_STATE.E_READY;

        m_texFade.enabled = true;
        m_fFadeCount = 1.0f;
        m_bFadeIn = true;
        
	}

	void Update () {

        UpdateFadeIn();
        UpdateFadeOut();
    }

    private void UpdateFadeIn()
    {
        if (m_bFadeIn == false)
            return;

        // Alpha falls from 1 to 0 at one unit per second; at zero the texture is disabled so it no
        // longer covers the screen.
        m_fFadeCount -= Time.deltaTime;

        if(m_fFadeCount < 0.0f)
        {
            m_fFadeCount = 0.0f;
            m_bFadeIn = false;
            m_texFade.enabled = false;
        }

        m_texFade.alpha = m_fFadeCount;
    }

    private void UpdateFadeOut()
    {
        if (m_bFadeOut == false)
            return;

        m_fFadeCount += Time.deltaTime;

        if(m_fFadeCount > 1.0f)
        {
            m_fFadeCount = 1.0f;
            m_bFadeOut = false;

            Application.LoadLevel("Lobby");
        }

        m_texFade.alpha = m_fFadeCount;
    }

    public void OnClickLoginButton()
    {
        m_texFade.enabled = true;
        m_bFadeIn = false;
        m_bFadeOut = true;
        m_fFadeCount = 0.0f;
    }

    public void OnClickCreateIDButton()
    {
    }

    public void OnClickOptionButton()
    {
    }

    public void OnClickCreditButton()
    {
    }
}
