/*
 * Shows a damage number of up to four digits as sprites that float upward from an anchor position
 * and vanish after a short moment. SetPosition gives the anchor, and SetDamage picks the digit
 * sprites, shows them and restarts the timer; Update then moves the object each frame and hides it
 * once the timer passes 1. Start hides the digits, so SetDamage must come after Start has run.
 */
using UnityEngine;

public class MonsterDamageView : MonoBehaviour
{
    private UIRoot m_UIRoot;
    private Vector3 m_vecPosition;
    private Vector3 m_vecFixedPos = new Vector3(0.15f, 0.05f, 0f);
    private float m_fDamageFixedPos;
    private float m_fViewCount = 0;

    public UISprite m_sprNumber1000 = null;
    public UISprite m_sprNumber100 = null;
    public UISprite m_sprNumber10 = null;
    public UISprite m_sprNumber1 = null;

    public bool m_bEnable;

    void Start ()
    {
        m_UIRoot = GameObject.Find("UI Root").GetComponent<UIRoot>();
        // Parented to the UI root so it is drawn as part of the NGUI interface.
        transform.parent = m_UIRoot.transform;
        SetEnable(false);

        m_sprNumber1000.color = new Color(0, 128.0f / 255.0f, 128.0f / 255.0f);
        m_sprNumber100.color = new Color(0, 128.0f / 255.0f, 128.0f / 255.0f);
        m_sprNumber10.color = new Color(0, 128.0f / 255.0f, 128.0f / 255.0f);
        m_sprNumber1.color = new Color(0, 128.0f / 255.0f, 128.0f / 255.0f);
    }

    void Update ()
    {
        if (m_bEnable == false)
            return;

        // The counter grows by 3.5 per second, so the number shows for about 0.29 seconds and
        // rises 0.05 units over that time.
        m_fViewCount += Time.deltaTime * 3.5f;

        m_vecFixedPos = new Vector3(0.15f + m_fDamageFixedPos, 0.05f + m_fViewCount * 0.05f, 0f);

        if(m_fViewCount > 1.0f)
        {
            SetEnable(false);
        }

        transform.position = m_vecPosition + m_vecFixedPos;
    }

    public void SetEnable(bool bEnable)
    {
        m_bEnable = bEnable;
        m_sprNumber1000.enabled = bEnable;
        m_sprNumber100.enabled = bEnable;
        m_sprNumber10.enabled = bEnable;
        m_sprNumber1.enabled = bEnable;
    }

    public void SetDamage(int nDamage)
    {
        SetEnable(true);
        m_fViewCount = 0;

        // Values above 9999 show as 9999. Leading zero digits are hidden and the x offset moves
        // left, e.g. 57 shows only the tens and units, shifted by -0.04.
        if (nDamage > 9999)
            nDamage = 9999;

        if (nDamage < 10)
        {
            m_sprNumber1000.enabled = false;
            m_sprNumber100.enabled = false;
            m_sprNumber10.enabled = false;
            m_fDamageFixedPos = -0.06f;
        }
        else if(nDamage<100)
        {
            m_sprNumber1000.enabled = false;
            m_sprNumber100.enabled = false;
            m_fDamageFixedPos = -0.04f;
        }
        else if(nDamage<1000)
        {
            m_sprNumber1000.enabled = false;
            m_fDamageFixedPos = -0.02f;
        }
        else
        {
            m_fDamageFixedPos = 0.0f;
        }

        // Splits the value into digits, e.g. 1234 gives 1, 2, 3 and 4; each digit selects the
        // sprite named text_combo_ plus that digit.
        int nDamage1000 = nDamage / 1000;
        int nDamage100 = (nDamage - nDamage1000 * 1000) / 100;
        int nDamage10 = (nDamage - nDamage1000 * 1000 - nDamage100 * 100) / 10;
        int nDamage1 = (nDamage - nDamage1000 * 1000 - nDamage100 * 100 - nDamage10 * 10);

        m_sprNumber1000.spriteName = "text_combo_" + nDamage1000;
        m_sprNumber100.spriteName = "text_combo_" + nDamage100;
        m_sprNumber10.spriteName = "text_combo_" + nDamage10;
        m_sprNumber1.spriteName = "text_combo_" + nDamage1;

    }

    public void SetPosition(Vector3 vecPosition)
    {
        m_vecPosition = vecPosition;
    }
}
