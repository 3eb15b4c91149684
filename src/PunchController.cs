/*
 * A short-lived punch hitbox that destroys itself after 0.1 seconds and damages any enemy it
 * touches.
 */
using UnityEngine;

public class PunchController : MonoBehaviour {

    private float m_fLifeTime = 0.1f;
    private AudioClip[] m_acHit = new AudioClip[4];

    void Start () {
        m_acHit[0] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_hit_1");
        m_acHit[1] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_hit_2");
        m_acHit[2] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_hit_3");
        m_acHit[3] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_hit_4");
    }

	void Update () {
        m_fLifeTime -= Time.deltaTime;
        if(m_fLifeTime <= 0.0f)
        {
            m_fLifeTime = 0.0f;
            Destroy(gameObject);
        }
	}

    void OnCollisionEnter(Collision col)
    {
        print(col.gameObject.tag);
        if (col.gameObject.tag == "Enemy")
        {
            // Pushes the enemy one unit along its own backward direction, since Translate uses
            // local space by default.
            col.transform.Translate(Vector3.back);
            // Integer Random.Range excludes the maximum, so damage is 4 to 9; the enemy must carry
            // a ZombieManager.
            int nDamage = Random.Range(4, 10);
            print("damage enter");
            col.gameObject.GetComponent<ZombieManager>().SetPunchDamage(nDamage);
            int nSoundHit = Random.Range(0, 4);
            SoundManager.Instance.PlayAudioClip(m_acHit[nSoundHit]);
        }
    }
}
