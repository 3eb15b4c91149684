/*
 * Makes the attached Light pulse: intensity ramps between 0.5 and 1.5 at 2 units per second, so
 * each swing takes half a second and a full cycle about one second.
 */
using UnityEngine;

public class SignLightBlink : MonoBehaviour {
	private Light m_Light;
	private float m_fBright = 0.0f;
	private bool m_bBlink = false;
	
	// Use this for initialization
	void Start () {
		m_Light = GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {
		if( !m_bBlink )
		{
			m_fBright -= Time.deltaTime*2.0f;
			
			if( m_fBright <= 0.5f )
			{
				m_fBright = 0.5f;
				m_bBlink = true;
			}
		}
		else if( m_bBlink )
		{
			m_fBright += Time.deltaTime*2.0f;
			
			if( m_fBright >= 1.5f )
			{
				m_fBright = 1.5f;
				m_bBlink = false;	
			}
		}
		
		m_Light.intensity = m_fBright;
	}
}
