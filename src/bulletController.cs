/*
 * A round fired by GameControl. Start counts the shot for the result's hit rate and turns the
 * round by a random spread that narrows as the accuracy given to SetAccurate grows. It then flies
 * forward, passing the player and other rounds, and destroys itself after its range. On an enemy
 * it damages that zombie: a shotgun round hits as several pieces and a sniper round goes on
 * through. Anything else plays a miss sound and stops the round, and a vehicle also starts the
 * car alarm that GameControl's alarm waves wait for.
 */
using UnityEngine;

public class bulletController : MonoBehaviour {

	public BulletType m_eType = BulletType.e_NORMAL;

	private int m_nAccurate = 70;
	private float m_fSpeed = 20.0f;
	private float m_fRange = 30.0f;
	private float m_fDistance = 0.0f;

	void Start () {

		DataManager.Instance.m_nFireCount++;

		// Accuracy 70 spreads up to 4.5 degrees either way; 100 flies straight.
		float fSpread = (100 - m_nAccurate) * 0.15f;
		transform.Rotate(0, Random.Range(-fSpread, fSpread), 0);
	}

	void Update () {

		float fMove = Time.deltaTime * m_fSpeed;
		transform.Translate(Vector3.forward * fMove);

		m_fDistance += fMove;
		if (m_fDistance > m_fRange)
			Destroy(gameObject);
	}

	public void SetAccurate(int nAccurate) {

		m_nAccurate = nAccurate;
	}

	void OnCollisionEnter(Collision col) {

		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Bullet")
			return;

		if (col.gameObject.tag == "Enemy") {

			int nHitPieced = 1;
			if (m_eType == BulletType.e_SHOTGUN) nHitPieced = Random.Range(2, 6);

			col.gameObject.GetComponent<ZombieManager>().SetDamage(nHitPieced);

			if (m_eType != BulletType.e_SNIPER)
				Destroy(gameObject);
			return;
		}

		SoundManager.Instance.PlayAudioMissHit();

		if (col.gameObject.tag == "Vehicle") {

			DataManager.Instance.m_bVehicleAlarmEvent = true;
			SoundManager.Instance.PlayAlarmSound(true);
		}

		Destroy(gameObject);
	}
}
