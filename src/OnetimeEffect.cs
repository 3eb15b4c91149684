/*
 * Counts m_fLifeTime down each frame and destroys its game object once it drops below zero.
 */
using UnityEngine;

public class OnetimeEffect : MonoBehaviour {

    public float m_fLifeTime=1.0f;

	void Start () {
	
	}
	
	void Update () {

        m_fLifeTime -= Time.deltaTime;
        if(m_fLifeTime < 0.0f)
        {
            Destroy(gameObject);
        }
	}
}
