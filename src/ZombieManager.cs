/*
 * Drives one zombie: Start rolls its move type, speed and HP from the day number in DataManager,
 * and each frame Update runs culling, movement, the attack lunge, the HP bar and death cleanup in
 * that order. Movement chases the player inside a range or, after touching a non-player object,
 * runs a one-second back-off-and-turn routine. Touching a living player starts a three-phase pitch
 * lunge, and touching a dead one starts an endless eating loop. SetDamage and SetPunchDamage lower
 * HP, update combo and kill statistics in DataManager and, at zero HP, start the death animation
 * and award score, experience and gold. Three seconds later UpdateDead spawns smoke, may drop an
 * item through OnDropItem and destroys the zombie, and OnDestroy removes the HP bar and
 * damage-number objects, which live outside its hierarchy.
 */
using UnityEngine;

/// <summary>
/// The integer value of the class is used as a multiplier. Start multiplies HP by it, and kills
/// multiply score by it and experience by it plus one, so e_NORMAL gives HP x1, score x1 and exp
/// x2, while e_BOSS gives x5, x5 and x6.
/// </summary>
public enum MONSTER_CLASS {

	e_NORMAL	= 1,
	e_ELITE		= 3,
	e_BOSS		= 5
};

/// <summary>
/// Chosen at random in Start, or forced to e_ZOMBIE_RUN by the event setups; it selects the chase
/// animation and the band from which the extra move speed is drawn.
/// </summary>
public enum MONSTER_MOVE_TYPE {

	e_WALK			= 0x00, // 걷기
	e_RUN			= 0x01, // 뛰기
	e_ZOMBIE_RUN	= 0x02, // 빨리뛰기
};

public class ZombieManager : MonoBehaviour {

	/// <summary>
	/// Target for chasing, HP bar placement and result-screen checks; found by the Player tag in
	/// Start and searched for again every half second by UpdateMove while it is missing.
	/// </summary>
	private GameObject		m_objPlayer							= null;

	private Collider		m_Collider							= null;
	protected Rigidbody		m_Rigidbody							= null;

	// View Depth 결정위한 캐릭터 거리
	private float			m_fPlayerDistanceX					= 0f;
	private float			m_fPlayerDistanceZ					= 0f;
	/// <summary>
	/// Seconds since the last failed player lookup; reset to 0 after each retry at 0.5 s.
	/// </summary>
	private float			m_fPlayerDelayLoad					= 0f;
	/// <summary>
	/// Set by contact with a non-player object; while true UpdateMove runs the back-off-and-turn
	/// routine instead of chasing, and it clears itself after 1 s of m_fCollisionTime.
	/// </summary>
	private bool			m_bCollision						= false;
	private float			m_fCollisionTime					= 0f;
	/// <summary>
	/// Starts at 1.5 so the first howl check comes 0.5 or 1.5 s into a chase instead of after the
	/// full 2 or 3 s interval.
	/// </summary>
	private float			m_fHowlSoundTime					= 1.5f;
	/// <summary>
	/// Extra howl delay in whole seconds: Random.Range(0, 15) returns 0..14, and the integer
	/// division by 10 leaves 0 for 0..9 and 1 for 10..14.
	/// </summary>
	private float			m_fHowlSoundRandTime				= 0f;

	// Monster Attack Action Check
	private bool			m_bAttack							= false;
	/// <summary>
	/// True once the chase animation has started; it stops the CrossFade from restarting every
	/// frame and lets the out-of-range branch switch back to idle once.
	/// </summary>
	private bool			m_bMove								= false;
	/// <summary>
	/// Set when touching a dead player; nothing in this class clears it, so UpdateMove stays
	/// stopped for the rest of the zombie's life.
	/// </summary>
	private bool			m_bEating							= false;
	/// <summary>
	/// Accumulates scaled time within the current lunge phase; compared with 7 in phase 0 and 15 in
	/// phase 1.
	/// </summary>
	private float			m_fAttackTime						= 0f;
	/// <summary>
	/// Pitch (X euler angle) written back to the transform at the end of every UpdateAttack frame.
	/// </summary>
	private float			m_fAttackAngle						= 0f;
	/// <summary>
	/// Lunge phase: 0 leans back, 1 leans forward and steps ahead, 2 leans back again until the
	/// angle check ends the attack; exposed through GetAttackFlag.
	/// </summary>
	private int				m_nAttackFlag						= 0;

	private MONSTER_CLASS	m_eClass							= MONSTER_CLASS.e_NORMAL;
	private MONSTER_MOVE_TYPE m_eMoveType						= MONSTER_MOVE_TYPE.e_WALK;
	/// <summary>
	/// Added to the base speed of 1 unit per second when chasing and in the forward leg of the
	/// back-off routine; also adds 0.2 degrees per frame per unit to the turn rate there.
	/// </summary>
	private float			m_fAddMoveSpeed						= 0f;

	private GameObject		m_objHPBar							= null;
	private UISlider		m_sldHPBar							= null;
	/// <summary>
	/// Seconds the HP bar stays visible; set to 2.5 on each hit, counted down in UpdateHP and
	/// copied into the slider's alpha.
	/// </summary>
	private float			m_fHPViewCount						= 0f;
	private GameObject		m_objDamage							= null;
	private MonsterDamageView m_mstDamage						= null;
	/// <summary>
	/// Lower bound, in percent, of the random roll applied to player attack in SetDamage; the roll
	/// is Random.Range(rate, 101), so 100 always gives full attack and 80 gives 80..100 percent.
	/// </summary>
	private int				m_nDamageRate						= 100;
	/// <summary>
	/// Lockout after a gun hit: further SetDamage calls are ignored until UpdateHP has counted more
	/// than 0.1 s, so one multi-piece shot lands once and is scaled by the piece count instead.
	/// </summary>
	private bool			m_bNoPieceDamage					= false;
	private float			m_fNoPieceDamageCount				= 0f;

	// Boss Event
	private bool			m_bAlarmEvent						= false;
	/// <summary>
	/// These event flags must be set through the Set...Event methods before Start runs, since Start
	/// is where they rescale HP and speed; UpdateMove reads them every frame to widen the chase
	/// range.
	/// </summary>
	private bool			m_bDayOverEvent						= false;
	private bool			m_bNightEvent						= false;

	/// <summary>
	/// Base HP is the day's monster HP times the class value, then rescaled by an event; m_fHP
	/// counts down from it, and the bar shows their ratio.
	/// </summary>
	private float			m_fMaxHP							= 0f;
	private float			m_fHP								= 0f;
	private bool			m_bDead								= false;
	/// <summary>
	/// Seconds since death; UpdateDead cleans up once this passes 3.
	/// </summary>
	private float			m_fDeadTime							= 0f;
	/// <summary>
	/// 0 or 1; picks Death_01 or Death_02 and the matching smoke offset in UpdateDead.
	/// </summary>
	private int				m_nDeadMotion						= 0;
	protected Animator		m_Animator							= null;

	/// <summary>
	/// Array sizes match the random thresholds used when playing: howls play for rolls 0..6,
	/// attacks 0..8, hits 0..7 and deaths 0..8, and larger rolls play nothing.
	/// </summary>
	private	AudioClip[]		m_acMonsterHowl						= new AudioClip[7];
	private	AudioClip[]		m_acMonsterAttack					= new AudioClip[9];
	private	AudioClip[]		m_acMonsterHit						= new AudioClip[8];
	private	AudioClip[]		m_acMonsterDeath					= new AudioClip[9];
	private AudioClip		m_acMonsterEat						= null;

	/// <summary>
	/// Timer for the once-per-second animator and physics culling in UpdatePerformance.
	/// </summary>
	private float			m_fCheckTime						= 0f;
	/// <summary>
	/// Distance to the player, refreshed only by the chase branch of UpdateMove; starting at 0
	/// means the first culling check treats the zombie as near.
	/// </summary>
	private float			m_fPlayerDistance					= 0f;

	/// <summary>
	/// Runs once before the first Update. The event setups run last and overwrite the rolled HP and
	/// speed, so flags set between Instantiate and this call decide the final values.
	/// </summary>
	void Start() {

		LoadSound();

		DataManager.Instance.m_nZombieCount++;

		// UI >< Trans
		m_objHPBar = Instantiate(Resources.Load("UI/InGame/NGUI_Slider_HP_Bar")) as GameObject;
		m_sldHPBar = m_objHPBar.GetComponent<UISlider>();
		// The bar starts hidden with alpha 0; SetDamage and SetPunchDamage enable it, and UpdateHP
		// fades it out again.
		m_sldHPBar.enabled = false;
		m_sldHPBar.alpha = m_fHPViewCount;

		// UI >< Trans
		m_objDamage = Instantiate(Resources.Load("UI/InGame/NGUI_Monster_Damage")) as GameObject;
		m_mstDamage = m_objDamage.GetComponent<MonsterDamageView>();

		// Self
		m_Collider = GetComponent<CapsuleCollider> ();
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Animator = GetComponent<Animator>();

		// Player Space
		m_objPlayer = GameObject.FindGameObjectWithTag("Player");

		// Set Animation
		m_fHowlSoundRandTime = Random.Range(0, 15)/10;
		AnimationPlayFade("Zombie_Idle");
		
		// Rolls 0..9: 0..4 walk (50%), 5..7 run (30%), 8..9 zombie run (20%).
		int n = Random.Range(0, 10);
		if (n < 5)	m_eMoveType = MONSTER_MOVE_TYPE.e_WALK;
		else if (n < 8)	m_eMoveType = MONSTER_MOVE_TYPE.e_RUN;
		else if (n >= 8) m_eMoveType = MONSTER_MOVE_TYPE.e_ZOMBIE_RUN;

		// Integer divisor that shrinks as days pass. Day 1 gives 94/7 = 13, so a walker's extra
		// speed is 0..15/13, about 0 to 1.15, while day 60 gives 35/7 = 5 and 0 to 3.
		int nAddSpeedDiv = (95 - DataManager.Instance.m_nDay)/7;
		if (m_eMoveType == MONSTER_MOVE_TYPE.e_WALK)	m_fAddMoveSpeed = Random.Range(0f, 15f)/nAddSpeedDiv;
		else if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)	m_fAddMoveSpeed = Random.Range(15f, 25f)/nAddSpeedDiv;
		else if (m_eMoveType == MONSTER_MOVE_TYPE.e_ZOMBIE_RUN)	m_fAddMoveSpeed = Random.Range(25f, 35f)/nAddSpeedDiv;

		// Night 몬스터 좀 더 빠르게
		if (DataManager.Instance.m_bNight) m_fAddMoveSpeed = m_fAddMoveSpeed * 1.2f;

		// If GetHP returns 300 for the day, a normal zombie gets 300 and a boss 1500; HP starts
		// full.
		m_fMaxHP = DataManager.Instance.GetMonsterData().GetHP(DataManager.Instance.m_nDay)*(int)m_eClass;
		m_fHP = m_fMaxHP;

		// 보스 알람 이벤트
		if (m_bAlarmEvent) SetAlarmZombie();

		// 보스 DayOver 이벤트
		if (m_bDayOverEvent) SetDayOverZombie();

		// 밤길 이벤트
		if (m_bNightEvent) SetNightZombie();

	}

	/// <summary>
	/// Must be called before Start to affect HP and speed; set after Start, it still widens the
	/// chase range by 5.
	/// </summary>
	public void SetAlarmEvent(bool bEvent = true) {

		m_bAlarmEvent = bEvent;
	}

	/// <summary>
	/// Same timing as SetAlarmEvent; widens the chase range by 7.
	/// </summary>
	public void SetDayOverEvent(bool bEvent = true) {

		m_bDayOverEvent = bEvent;
	}

	/// <summary>
	/// Same timing as SetAlarmEvent; widens the chase range by 6, and if several flags are set this
	/// range wins because UpdateMove checks it last.
	/// </summary>
	public void SetNightEvent(bool bEvent = true) {

		m_bNightEvent = bEvent;
	}

	/// <summary>
	/// Alarm zombies trade HP for speed: a third of the HP (300 becomes 100) and a forced zombie
	/// run with 30..35 divided by the day divisor, times 1.2 at night.
	/// </summary>
	private void SetAlarmZombie() {

		m_fMaxHP = m_fMaxHP/3;
		m_fHP = m_fMaxHP;
		m_eMoveType = MONSTER_MOVE_TYPE.e_ZOMBIE_RUN;

		int nAddSpeedDiv = (95 - DataManager.Instance.m_nDay)/7;
		m_fAddMoveSpeed = Random.Range(30f, 35f)/nAddSpeedDiv;

		// Night 몬스터 좀 더 빠르게
		if (DataManager.Instance.m_bNight) m_fAddMoveSpeed = m_fAddMoveSpeed * 1.2f;
	}

	/// <summary>
	/// Day-over zombies are tougher and fast: 1.2 times the HP (300 becomes 360) with the same
	/// 30..35 speed band as the alarm setup.
	/// </summary>
	private void SetDayOverZombie() {

		m_fMaxHP = m_fMaxHP*1.2f;
		m_fHP = m_fMaxHP;
		m_eMoveType = MONSTER_MOVE_TYPE.e_ZOMBIE_RUN;

		int nAddSpeedDiv = (95 - DataManager.Instance.m_nDay)/7;
		m_fAddMoveSpeed = Random.Range(30f, 35f)/nAddSpeedDiv;

		// Night 몬스터 좀 더 빠르게
		if (DataManager.Instance.m_bNight) m_fAddMoveSpeed = m_fAddMoveSpeed * 1.2f;
	}

	/// <summary>
	/// Night-road zombies get HP divided by 1.5 (300 becomes 200) and the 30..35 band, with a
	/// smaller 1.1 night boost than the other setups.
	/// </summary>
	private void SetNightZombie() {

		m_fMaxHP = m_fMaxHP/1.5f;
		m_fHP = m_fMaxHP;
		m_eMoveType = MONSTER_MOVE_TYPE.e_ZOMBIE_RUN;

		int nAddSpeedDiv = (95 - DataManager.Instance.m_nDay)/7;
		m_fAddMoveSpeed = Random.Range(30f, 35f)/nAddSpeedDiv;

		// Night 몬스터 좀 더 빠르게
		if (DataManager.Instance.m_bNight) m_fAddMoveSpeed = m_fAddMoveSpeed * 1.1f;
	}

	/// <summary>
	/// The HP bar and damage-number objects were instantiated without a parent, so they have to be
	/// destroyed here or they would outlive the zombie.
	/// </summary>
	void OnDestroy() {

		Destroy(m_objHPBar);
		m_sldHPBar = null;

		Destroy(m_objDamage);
		m_mstDamage = null;
	}

	// Monster Sound
	private void LoadSound() {

		// Howl
		if (gameObject.layer == 26) {

			// Objects on layer 26 load the howl and attack clips from the female folders.
			m_acMonsterHowl[0] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f0");
			m_acMonsterHowl[1] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f1");
			m_acMonsterHowl[2] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f2");
			m_acMonsterHowl[3] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f3");
			m_acMonsterHowl[4] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f4");
			m_acMonsterHowl[5] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f5");
			m_acMonsterHowl[6] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f6");

			m_acMonsterAttack[0] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f0");
			m_acMonsterAttack[1] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f1");
			m_acMonsterAttack[2] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f2");
			m_acMonsterAttack[3] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f3");
			m_acMonsterAttack[4] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f4");
			m_acMonsterAttack[5] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f5");
			m_acMonsterAttack[6] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f6");
			m_acMonsterAttack[7] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f7");
			m_acMonsterAttack[8] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f8");

		} else {

			// Every other layer uses the default howl and attack clips.
			m_acMonsterHowl[0] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_00");
			m_acMonsterHowl[1] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_01");
			m_acMonsterHowl[2] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_02");
			m_acMonsterHowl[3] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_03");
			m_acMonsterHowl[4] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_04");
			m_acMonsterHowl[5] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_05");
			m_acMonsterHowl[6] = SoundManager.Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_06");

			m_acMonsterAttack[0] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_00");
			m_acMonsterAttack[1] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_01");
			m_acMonsterAttack[2] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_02");
			m_acMonsterAttack[3] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_03");
			m_acMonsterAttack[4] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_04");
			m_acMonsterAttack[5] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_05");
			m_acMonsterAttack[6] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_06");
			m_acMonsterAttack[7] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_07");
			m_acMonsterAttack[8] = SoundManager.Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_08");

		}

		// Death and hit clips are shared by every zombie regardless of layer.
		m_acMonsterDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death00");
		m_acMonsterDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death01");
		m_acMonsterDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death02");
		m_acMonsterDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death03");
		m_acMonsterDeath[4] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death04");
		m_acMonsterDeath[5] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death05");
		m_acMonsterDeath[6] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death06");
		m_acMonsterDeath[7] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death07");
		m_acMonsterDeath[8] = SoundManager.Instance.LoadAudioClip("Sound/zombie/death/zombie_death08");

		m_acMonsterHit[0] = SoundManager.Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit00");
		m_acMonsterHit[1] = SoundManager.Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit01");
		m_acMonsterHit[2] = SoundManager.Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit02");
		m_acMonsterHit[3] = SoundManager.Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit03");
		m_acMonsterHit[4] = SoundManager.Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit04");
		m_acMonsterHit[5] = SoundManager.Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit05");
		m_acMonsterHit[6] = SoundManager.Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit06");
		m_acMonsterHit[7] = SoundManager.Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit07");

		// Played looping when eating starts in the collision and trigger handlers.
		m_acMonsterEat = SoundManager.Instance.LoadAudioClip("Sound/zombie/zombie_eating");
	}
	
	/// <summary>
	/// Order matters: UpdatePerformance uses the distance that UpdateMove stored on earlier frames,
	/// and UpdateMove returns early while attacking, so on attack frames only UpdateAttack moves
	/// the zombie.
	/// </summary>
	void Update () {

		UpdatePerformance();
		UpdateMove();
		UpdateAttack();
		UpdateHP();
		UpdateDead();
		UpdateRaycast();
	}

	// Object Performance
	void UpdatePerformance() {

		// 1초 주기로 검사
		m_fCheckTime += Time.deltaTime;
		// Checked just over once per second. Beyond 25 units the animator, gravity and collider
		// are switched off; within 25 they come back and the move animation restarts. An event
		// zombie's chase range reaches up to 32, so between 25 and that range it moves while its
		// animator is off.
		if (m_fCheckTime > 1f) {

			m_fCheckTime = 0f;

			if (m_fPlayerDistance >= 25f) {

				if (m_Animator.enabled == true) {

					AnimationPlayFade("Zombie_Idle");
					m_Animator.enabled = false;
					m_Rigidbody.useGravity = false;
					m_Collider.enabled = false;
				}

			} else {

				if (m_Animator.enabled == false) {

					m_Animator.enabled = true;
					m_Collider.enabled = true;
					m_Rigidbody.useGravity = true;

					if (m_eMoveType == MONSTER_MOVE_TYPE.e_WALK)	AnimationPlayFade("Zombie_Walk");
					else if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)	AnimationPlayFade("Walk");
					else if (m_eMoveType == MONSTER_MOVE_TYPE.e_ZOMBIE_RUN)	AnimationPlayFade("Zombie_Run");
				}
			}
		}
	}

	// Move
	void UpdateMove() {

		// Dead
		if (m_bDead) {

			return;
		}

		// Attack
		if (m_bAttack) {

			return;
		}

		// Eat
		if (m_bEating) {

			return;
		}

		// Result
		if (DataManager.Instance.m_bResult == true) {

			// While the result screen is up, the zombie keeps moving only if the player is dead,
			// which lets it still reach the body and start eating; otherwise it freezes in place.
			if (m_objPlayer.GetComponent<PlayerControl>().IsDead() == false) {

				return;
			}
		}

		// 벽과 충돌하여 열마나 갔는지 체크 안했을 때 추격한다.
		if (m_bCollision == false) {
			// m_objPlayer uses Unity's object null check, so a destroyed player counts as missing
			// and triggers the half-second lookup retry below.
			if (m_objPlayer) {

				// Ready 화면 
				if (DataManager.Instance.m_nGameState == GAME_STATE.E_READY) {

					// On the ready screen (E_READY), the rolled extra speed is replaced by a
					// fixed 0.15, 0.3 or 0.6. Nothing here restores the rolled value, so the fixed
					// speed stays after the state changes.
					if (m_eMoveType == MONSTER_MOVE_TYPE.e_WALK)	m_fAddMoveSpeed = 0.15f;
					else if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)	m_fAddMoveSpeed = 0.3f;
					else if (m_eMoveType == MONSTER_MOVE_TYPE.e_ZOMBIE_RUN)	m_fAddMoveSpeed = 0.6f;
				}

				// 보스 알람 이벤트
				int nBossRange = 0;
				// The event flags are read in order and each overwrites nBossRange, so night (6)
				// beats day-over (7), which beats alarm (5), when several are set.
				if (m_bAlarmEvent) nBossRange = 5;

				// 보스 DayOver 이벤트
				if (m_bDayOverEvent) nBossRange = 7;

				// 밤길 이벤트
				if (m_bNightEvent) nBossRange = 6;

				m_fPlayerDistance = Vector3.Distance(transform.position, m_objPlayer.transform.position);
				// Chase range is 25 plus the event bonus; an alarm zombie, for example, chases
				// from 30 units.
				if (m_fPlayerDistance < 25 + nBossRange) {

					// Skipped while culling has the animator disabled; UpdatePerformance starts the
					// move animation itself when it re-enables it.
					if (m_bMove == false && m_Animator.enabled == true) {

						m_bMove = true;
						if (m_eMoveType == MONSTER_MOVE_TYPE.e_WALK)	AnimationPlayFade("Zombie_Walk");
						else if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)	AnimationPlayFade("Walk");
						else if (m_eMoveType == MONSTER_MOVE_TYPE.e_ZOMBIE_RUN)	AnimationPlayFade("Zombie_Run");
					}

					// 이동
					transform.Translate(Vector3.forward * Time.deltaTime * (1f+m_fAddMoveSpeed));

					// 타겟과 좀비의 Y 맞추기
					Vector3 vecLookAt = m_objPlayer.transform.position;
					// Flattening the target height keeps LookAt from pitching the zombie. On the
					// ready screen it doesn't turn at all, so it walks straight along its spawn
					// facing.
					vecLookAt.y = transform.position.y;

					// 타겟 방향으로 회전 (Y축만 록하자)
					if (DataManager.Instance.m_nGameState != GAME_STATE.E_READY)
						transform.LookAt(vecLookAt);

					// Howl Sound
					m_fHowlSoundTime += Time.deltaTime;
					// Every 2 or 3 s of chasing, a roll of 0..14 plays one of the seven howls for
					// 0..6, so about 7 of 15 intervals make a sound.
					if (m_fHowlSoundTime > 2f + m_fHowlSoundRandTime) {

						m_fHowlSoundRandTime = Random.Range(0, 15)/10;
						m_fHowlSoundTime = 0f;
						
						int nSound = Random.Range(0, 15);
						if (nSound <= 6) SoundManager.Instance.PlayAudioClip(m_acMonsterHowl[nSound], 0.7f);
					}


				} else {

					// Leaving the range switches to idle once; the next approach restarts the move
					// animation.
					if (m_bMove == true) {

						m_bMove = false;
						AnimationPlayFade("Zombie_Idle");
					}
				}

			} else {

				// Retries the player lookup every half second instead of every frame.
				m_fPlayerDelayLoad += Time.deltaTime;
				if (m_fPlayerDelayLoad > 0.5f) {

					m_objPlayer = GameObject.FindGameObjectWithTag("Player");
					m_fPlayerDelayLoad = 0f;
				}
			}

		// Collision
		} else {

			if (m_objPlayer) {

				// Offsets from the player on the ground plane decide which way to turn while
				// backing off.
				float fP_x = transform.position.x - m_objPlayer.transform.position.x;
				float fP_z = transform.position.z - m_objPlayer.transform.position.z;
				float fAbsX = Mathf.Abs(fP_x);
				float fAbsZ = Mathf.Abs(fP_z);

				// Back-off timeline: 0..0.3 s backwards at 1 unit/s, 0.3..1 s forwards at chase
				// speed, then the flag clears and chasing resumes. At extra speed 1, the forward
				// leg covers about 0.7 x 2 = 1.4 units.
				m_fCollisionTime += Time.deltaTime;
				if (m_fCollisionTime <= 0.3f) {

					transform.Translate(Vector3.back * Time.deltaTime);

				} else if (m_fCollisionTime <= 1f) {

					transform.Translate(Vector3.forward * Time.deltaTime * (1f+m_fAddMoveSpeed));
				}

				if (m_fCollisionTime > 1f) {

					m_fCollisionTime = 0f;
					m_bCollision = false;

				}

				// Left
				if (fAbsX > fAbsZ) {

					// On every frame of the routine, the zombie also turns 1 + 0.2 x extra speed
					// degrees. When the X offset dominates, the sign of the Z offset picks the
					// direction; when Z dominates, the sign of X does; equal offsets give no turn.
					if (fP_z < 0) transform.Rotate(new Vector3(0, -1f-m_fAddMoveSpeed*0.2f, 0));
					else transform.Rotate(new Vector3(0, 1f+m_fAddMoveSpeed*0.2f, 0));

				}
				// Bottom
				else if (fAbsX < fAbsZ) {

					if (fP_x < 0) transform.Rotate(new Vector3(0, -1f-m_fAddMoveSpeed*0.2f, 0));
					else transform.Rotate(new Vector3(0, 1f+m_fAddMoveSpeed*0.2f, 0));

				}


			} else {

				m_fPlayerDelayLoad += Time.deltaTime;
				if (m_fPlayerDelayLoad > 0.5f) {

					m_objPlayer = GameObject.FindGameObjectWithTag("Player");
					m_fPlayerDelayLoad = 0f;
				}
			}
		}
	}

	// Attack
	void UpdateAttack() {

		if (m_bAttack == false) {

			return;
		}

		// Result
		if (DataManager.Instance.m_bResult == true) {
			
			// Same result-screen rule as UpdateMove: the lunge freezes mid-phase while the player
			// lives.
			if (m_objPlayer.GetComponent<PlayerControl>().IsDead() == false) {
				
				return;
			}
		}

		// 1
		if (m_nAttackFlag == 0) {

			// Phase 0 tilts the pitch back by 40 degrees per second; the counter reaches 7 after
			// 7/40 = 0.175 s.
			m_fAttackAngle = transform.rotation.eulerAngles.x-Time.deltaTime*40f;
			m_fAttackTime += Time.deltaTime*40f;
			if (m_fAttackTime >= 7f) {
				
				m_nAttackFlag = 1;
				m_fAttackTime = 0f;
			}

		// 2
		} else if (m_nAttackFlag == 1) {

			// Phase 1 tilts forward at 60 degrees per second and steps forward at 3 units/s for
			// 15/60 = 0.25 s, about 0.75 units.
			m_fAttackAngle = transform.rotation.eulerAngles.x+Time.deltaTime*60f;
			m_fAttackTime += Time.deltaTime*60f;
			transform.Translate(Vector3.forward * (Time.deltaTime*3f));
			if (m_fAttackTime >= 15f) {
				
				m_nAttackFlag = 2;
				m_fAttackTime = 0f;
			}

		// 3
		} else if (m_nAttackFlag == 2) {
			
			// Phase 2 tilts back at 50 degrees per second until the computed pitch is 8 or more.
			// It then resets the pitch to 0 and hands the rigidbody back to physics, ending the
			// attack so UpdateMove can chase again.
			m_fAttackAngle = transform.rotation.eulerAngles.x-Time.deltaTime*50f;
			m_fAttackTime += Time.deltaTime*50f;
			if (m_fAttackAngle >= 8f) {
				
				m_fAttackAngle = 0f;
				m_nAttackFlag = 0;
				m_fAttackTime = 0f;
				m_bAttack = false;
				m_Rigidbody.isKinematic = false;
			}
		}

		// Only pitch is driven here; the yaw from chasing and the current roll are kept.
		transform.rotation = Quaternion.Euler(m_fAttackAngle, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
	}

	// HP Slider
	void UpdateHP() {

		if (m_objPlayer == null) return;

		// 플레이어와의 거리
		Vector3 vecPlayerPos = m_objPlayer.transform.position;
		Vector3 vecDistance = vecPlayerPos - transform.position;

		// UI Wolrd Position Setting
		Vector3 vecScreenPoint = Camera.main.WorldToViewportPoint(transform.position);
		// The zombie's viewport position on the main camera is mapped into the NGUI camera's world
		// space, then nudged by offsets that grow with the player offset. With the player 10 units
		// further along Z, the bar moves left by 0.18 + 0.125.
		Vector3 vecScreenToUI = UICamera.mainCamera.ViewportToWorldPoint(vecScreenPoint);
		Vector3 vecUIPoint = new Vector3(vecScreenToUI.x-0.18f-vecDistance.z*0.0125f, vecScreenToUI.y+0.4f-vecDistance.x*0.007f, 0f);

		// Scale starts from the zombie's own scale and shrinks by 0.015 per unit of X offset to
		// the player; the damage numbers use 0.6 of this.
		Vector3 vecScale = new Vector3(transform.localScale.x-vecDistance.x*0.015f, transform.localScale.y-vecDistance.x*0.015f, transform.localScale.z);

		if (m_sldHPBar) {

			m_sldHPBar.transform.position = vecUIPoint;
			m_sldHPBar.transform.localScale = vecScale;
			m_sldHPBar.value = m_fHP/m_fMaxHP;

			// HP Time
			if (m_sldHPBar.enabled) {

				// Counts down the 2.5 s set by a hit; the slider is disabled at 0, and its alpha
				// tracks the remaining seconds.
				m_fHPViewCount -= Time.deltaTime;
				if (m_fHPViewCount < 0f) {

					m_fHPViewCount = 0f;
					m_sldHPBar.enabled = false;
				}
				m_sldHPBar.alpha = m_fHPViewCount;
			}
		}

		if (m_mstDamage) {
			m_mstDamage.transform.localScale = vecScale*0.6f;
			m_mstDamage.SetPosition(vecUIPoint);

		}


		// Hit Check
		if (m_bNoPieceDamage) {

			// Clears the gun-hit lockout after just over 0.1 s. Because the method returns early
			// without a player, the lockout also waits while m_objPlayer is missing.
			m_fNoPieceDamageCount += Time.deltaTime;
			if (m_fNoPieceDamageCount > 0.1f) {

				m_fNoPieceDamageCount = 0f;
				m_bNoPieceDamage = false;
			}

		}
	}

	// Dead Update
	void UpdateDead() {

		if (m_bDead == false) return;

		m_fDeadTime += Time.deltaTime;
		if (m_fDeadTime > 3f) {

			// Pushing the timer far negative stops this block from running again in the frames
			// before the deferred Destroy takes effect.
			m_fDeadTime = -3000f;

			GameObject objSmoke = Instantiate(Resources.Load("Effect/SmokePuff")) as GameObject;
			objSmoke.transform.position = transform.position;
			// Parenting first makes the local offset below relative to the corpse's facing;
			// unparenting afterwards keeps the smoke alive when the zombie is destroyed.
			objSmoke.transform.parent = transform;

			// Drop Item
			OnDropItem(transform.position);

			// Death_01 (motion 0) puts the smoke 1.7 units back along local Z; Death_02 puts it
			// only 0.3 back.
			if (m_nDeadMotion == 0)
				objSmoke.transform.localPosition = new Vector3(0f, 0.7f, -1.7f);
			else
				objSmoke.transform.localPosition = new Vector3(0f, 0.7f, -0.3f);

			objSmoke.transform.parent = null;

			Destroy(transform.gameObject);
		}
	}

	// Ray Test
	void UpdateRaycast() {


	}

	/// <summary>
	/// Switches state immediately, without the 0.5 crossfade of AnimationPlayFade.
	/// </summary>
	public void AnimationPlay(string strName) {

		m_Animator.Play(strName);
	}

	public void AnimationPlayFade(string strName) {

		m_Animator.CrossFade(strName, 0.5f);
	}

	/// <summary>
	/// Takes effect on the next SetDamage roll.
	/// </summary>
	public void SetDamageRate(int nRate) {
		m_nDamageRate = nRate;
	}

	// Damage
	public void SetDamage(int nHitPieced) {

		// Gun damage entry: nHitPieced is the number of pieces that hit in this shot. Dead zombies
		// and calls within the 0.1 s lockout are ignored.
		if (m_bDead) return;
		if (m_bNoPieceDamage) return;

		// The lockout is set before the damage roll, so even a zero-damage roll blocks further
		// hits for 0.1 s.
		m_bNoPieceDamage = true;
		m_fNoPieceDamageCount = 0f;


		int nDamage = 0;

		int nRand = Random.Range(m_nDamageRate, 101);
		// Attack 50 with rate 80 rolls 80..100 percent, giving 40..50 after integer division.
		nDamage = (DataManager.Instance.GetAccount().GetPlayer().GetAttack()*(nRand))/100;
		// A result of 0 or less returns with no effects. Multi-piece hits share the damage, then
		// get 1.8 times: attack 100 with 5 pieces gives 100/5 = 20 by integer division and 20 x
		// 1.8 = 36, while one piece keeps 100.
		if (nDamage <= 0) return;

		// 1발이라도 맞으면 좀 널널하게
		if (nHitPieced > 1) nDamage = (int)(nDamage/nHitPieced*1.8f);

		m_fHPViewCount = 2.5f;
		if (m_sldHPBar) {

			m_sldHPBar.enabled = true;
			m_sldHPBar.alpha = m_fHPViewCount;
		}

		// Back Translate
		int nRandTranslate = Random.Range(0, 10);
		// One roll in ten knocks the zombie back one unit.
		if (nRandTranslate < 1) transform.Translate(Vector3.back);

		// Play Sound
		int nSound = Random.Range(0, 10);
		// Rolls 0..7 play the matching hit clip; 8..9 play nothing.
		if (nSound <= 7) SoundManager.Instance.PlayAudioClip(m_acMonsterHit[nSound], 0.7f);

		// Damage
		if (m_mstDamage) m_mstDamage.SetDamage(nDamage);
		m_fHP -= nDamage;

		// Stat
		DataManager.Instance.m_nHitZombie++;

		// Combo
		if (DataManager.Instance.m_bComboFlag == true) {

			// The first hit after the combo flag drops only raises the flag. Each later hit while
			// it is up adds one and raises the max combo when matched or beaten.
			DataManager.Instance.m_nCombo++;
			if (DataManager.Instance.m_nCombo >= DataManager.Instance.m_nMaxCombo) {

				DataManager.Instance.m_nMaxCombo = DataManager.Instance.m_nCombo;
			}
		}

		// Every hit zeroes the shared combo counter and raises the flag, keeping the combo
		// running.
		DataManager.Instance.m_fComboFlagCount = 0f;
		DataManager.Instance.m_bComboFlag = true;


		if (m_fHP <= 0f) {
			
			m_bDead = true;

			// Without a collider the rigidbody would fall under gravity, so Y is frozen to keep
			// the corpse in place.
			m_Collider.enabled = false;
			m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
			m_nDeadMotion = Random.Range(0, 2);

			if (m_nDeadMotion == 0) m_Animator.CrossFade("Death_01", 0.5f);
			else m_Animator.CrossFade("Death_02", 0.5f);

			// Rolls 0..8 play a death clip; 9..11 stay silent.
			int nDeathSound = Random.Range(0, 12);
			if (nDeathSound <= 8) SoundManager.Instance.PlayAudioClip(m_acMonsterDeath[nDeathSound], 0.7f);

			// Save
			int nLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
			if (DataManager.Instance.m_bNight == false) {

				// Random.Range(2, 3) on ints returns only 2. On day 3, a normal zombie scores 3 +
				// 15 x (3/3 + 1) x 2 = 63 and gives (3 + 2) x 2 x 2 - level/3 experience, which is
				// 20 - 2 = 18 at level 6, plus 5..20 gold.
				DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay/3+1) * Random.Range(2, 3)) * (int)m_eClass;
				DataManager.Instance.m_nExp += ((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3)) * ((int)m_eClass+1) - (nLevel/3);
				DataManager.Instance.m_nGold += Random.Range(5, 20 + DataManager.Instance.m_nDay/2);

			} else if (DataManager.Instance.m_bNight == true) {

				// Night kills double score and experience (126 and 36 in the same example) and
				// roll gold from 10 to 40 on day 3.
				DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay/3+1) * Random.Range(2, 3)) * (int)m_eClass * 2;
				DataManager.Instance.m_nExp += (((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3)) * ((int)m_eClass+1) - (nLevel/3)) * 2;
				DataManager.Instance.m_nGold += Random.Range(10, 40 + DataManager.Instance.m_nDay/2);
			}

			// Stat Save
			DataManager.Instance.m_nKillZombie++;
		}

	}

	/// <summary>
	/// Melee entry: applies the damage as given, with no lockout, no damage-rate roll, no hit sound
	/// and no m_nHitZombie count; the rest of the hit and kill handling matches SetDamage.
	/// </summary>
	public void SetPunchDamage(int nDamage) {

		if (m_bDead) return;

		m_fHPViewCount = 2.5f;
		if (m_sldHPBar) {

			m_sldHPBar.enabled = true;
			m_sldHPBar.alpha = m_fHPViewCount;
		}
		
		// Back Translate
		int nRandTranslate = Random.Range(0, 10);
		if (nRandTranslate < 1) transform.Translate(Vector3.back);
		
		// Damage
		if (m_mstDamage) m_mstDamage.SetDamage(nDamage);
		m_fHP -= nDamage;
		
		// Combo
		if (DataManager.Instance.m_bComboFlag == true) {
			
			DataManager.Instance.m_nCombo++;
			if (DataManager.Instance.m_nCombo >= DataManager.Instance.m_nMaxCombo) {
				
				DataManager.Instance.m_nMaxCombo = DataManager.Instance.m_nCombo;
			}
		}

		DataManager.Instance.m_fComboFlagCount = 0f;
		DataManager.Instance.m_bComboFlag = true;

		if (m_fHP <= 0f) {
			
			m_bDead = true;
			
			m_Collider.enabled = false;
			m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
			m_nDeadMotion = Random.Range(0, 2);
			
			if (m_nDeadMotion == 0) m_Animator.CrossFade("Death_01", 0.5f);
			else m_Animator.CrossFade("Death_02", 0.5f);

			int nDeathSound = Random.Range(0, 12);
			if (nDeathSound <= 8) SoundManager.Instance.PlayAudioClip(m_acMonsterDeath[nDeathSound], 0.7f);
			
			// Save
			int nLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
			if (DataManager.Instance.m_bNight == false) {
				
				DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay/3+1) * Random.Range(2, 3)) * (int)m_eClass;
				DataManager.Instance.m_nExp += ((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3)) * ((int)m_eClass+1) - (nLevel/3);
				DataManager.Instance.m_nGold += Random.Range(5, 20 + DataManager.Instance.m_nDay/2);
				
			} else if (DataManager.Instance.m_bNight == true) {
				
				DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay/3+1) * Random.Range(2, 3)) * (int)m_eClass * 2;
				DataManager.Instance.m_nExp += (((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3)) * ((int)m_eClass+1) - (nLevel/3)) * 2;
				DataManager.Instance.m_nGold += Random.Range(10, 40 + DataManager.Instance.m_nDay/2);
			}
			
			// Stat Save
			DataManager.Instance.m_nKillZombie++;
		}
	}

	/*
	 
		9998	: item_gold
		9999	: item_cash
	
		1001 ~ 1005	: ammo
	
		1101	: item_pistol
		1102	: item_shotgun
		1103	: item_assaulrifle_m16
		1104	: item_assaulrifle_scar
		1105	: item_uzi
		1106	: item_rifle
		1107	: item_sniperrifle

		1201	: item_ammo_magazine
		1202	: item_ammo_mag_silver
		1203	: item_ammo_mag_gold

		1301	: item_eneryBar
		1302	: item_eneryPill
		1303	: item_healthPack
		1304	: item_medkitBox


		2001 ~ 2005	: _9mmPistol
		2101 ~ 2103	: _shotgun
		2201 ~ 2203	: _m16
		2301 ~ 2303	: _scar
		2401 ~ 2403	: _uzi
		2501 ~ 2502	: _rifle
		2503 ~ 2504	: _sniperrifle


	 */
	// DropItem
	private void OnDropItem(Vector3 vecPos) {

		int nItemID = 0;
		// Drop chance is 10 percent plus ten per point of m_nItemDropRate; a rate of 2 drops on
		// rolls under 30.
		int nDropRate = DataManager.Instance.m_nItemDropRate*10;

		int nRandom = Random.Range(0, 100);
		if (nRandom < 10+nDropRate) {

			// Item kind split: 0..49 gold (9998), 50..69 cash (9999), 70..79 the mixed table
			// below, 80..99 a weapon material 1101..1107.
			int nRandom1 = Random.Range(0, 100);

			// 재화들
			if (nRandom1 < 50) {

				nItemID = 9998;

			} else if (nRandom1 < 70) {

				nItemID = 9999;

			} else if (nRandom1 < 80) {

				// Mixed table: 0..19 ammo 1001..1005, 20..44 weapon material, 45..64 a magazine,
				// 65..84 a recovery item, 85..94 a weapon, and 95..99 leaves the ID at 0, so
				// nothing drops.
				int nRandom2 = Random.Range(0, 100);

				// 탄약류
				if (nRandom2 < 20) {

					nItemID = 1001 + Random.Range(0, 5);

				} else if (nRandom2 < 45) {

					nItemID = 1101 + Random.Range(0, 7);

				} else if (nRandom2 < 65) {

					// Magazine roll 0..9: 0..1 no item, 2..6 plain, 7..8 silver, 9 gold.
					int nRandom3 = Random.Range(0, 10);
					if (nRandom3 < 2) {

						nItemID = 0;	// No Item

					} else if (nRandom3 < 7) {

						nItemID = 1201;

					} else if (nRandom3 < 9) {

						nItemID = 1202;

					} else {

						nItemID = 1203;
					}

				} else if (nRandom2 < 85) {

					// Recovery roll 0..8: 0..2 energy bar, 3..5 pill, 6..7 health pack, 8 medkit.
					int nRandom3 = Random.Range(0, 9);
					if (nRandom3 < 3) {

						nItemID = 1301;

					} else if (nRandom3 < 6) {

						nItemID = 1302;

					} else if (nRandom3 < 8) {

						nItemID = 1303;

					} else {

						nItemID = 1304;
					}

				} else if (nRandom2 < 95) {

					// The weapon family comes from 0..24 (pistol 10 slots, shotgun 5, m16 2, scar
					// 2, uzi 3, rifle 2, sniper 1), then a 0..99 roll picks the grade inside the
					// family's ID range.
					int nWeapon = Random.Range(0, 25);
					int nRandom3 = Random.Range(0, 100);

					if (nWeapon < 10) {

						if (nRandom3 < 35) nItemID = 2001;
						else if (nRandom3 < 60) nItemID = 2002;
						else if (nRandom3 < 80) nItemID = 2003;
						else if (nRandom3 < 90) nItemID = 2004;
						else nItemID = 2005;

					} else if (nWeapon < 15) {

						if (nRandom3 < 50) nItemID = 2101;
						else if (nRandom3 < 30) nItemID = 2102;
						else nItemID = 2103;

					} else if (nWeapon < 17) {

						if (nRandom3 < 40) nItemID = 2201;
						else if (nRandom3 < 75) nItemID = 2202;
						else nItemID = 2203;

					} else if (nWeapon < 19) {

						if (nRandom3 < 40) nItemID = 2301;
						else if (nRandom3 < 75) nItemID = 2302;
						else nItemID = 2303;

					} else if (nWeapon < 22) {

						if (nRandom3 < 40) nItemID = 2401;
						else if (nRandom3 < 75) nItemID = 2402;
						else nItemID = 2403;

					} else if (nWeapon < 24) {

						if (nRandom3 < 70) nItemID = 2501;
						else nItemID = 2502;

					} else {

						if (nRandom3 < 70) nItemID = 2503;
						else nItemID = 2504;
					}
				}

			} else if (nRandom1 < 100) {

				nItemID = 1101 + Random.Range(0, 7);
			}
		}

		GameObject objItem = null;
		string strItem = string.Empty;
		// ID 0 means no drop, so nothing is instantiated.
		if (nItemID > 0) {

			// IDs map to prefab names under Resources/Item; IDs in one range share a prefab and
			// receive the exact ID through SetDropItem.
			if (nItemID == 9998) {
				
				strItem = "Items_Gold";
				
			} else if (nItemID == 9999){
				
				strItem = "Items_Cash";
				
			} else if (nItemID >= 1001 && nItemID <= 1005){
				
				strItem = "Items_Ammo";
				
			} else if (nItemID == 1101){
				
				strItem = "Mat_Pistol";
				
			} else if (nItemID == 1102){
				
				strItem = "Mat_Shotgun";
				
			} else if (nItemID == 1103){
				
				strItem = "Mat_AssultRifle01";
				
			} else if (nItemID == 1104){
				
				strItem = "Mat_AssultRifle02";
				
			} else if (nItemID == 1105){
				
				strItem = "Mat_SubMachineGun";
				
			} else if (nItemID == 1106){
				
				strItem = "Mat_Rifle";
				
			} else if (nItemID == 1107){
				
				strItem = "Mat_SniperRifle";
				
			} else if (nItemID >= 1201 && nItemID <= 1203){
				
				strItem = "Items_Magarzine";
				
			} else if (nItemID == 1301){
				
				strItem = "Items_EneryBar";
				
			} else if (nItemID == 1302){
				
				strItem = "Items_Pills";
				
			} else if (nItemID == 1303){
				
				strItem = "Items_HealthPack";
				
			} else if (nItemID == 1304){
				
				strItem = "Items_MedicBox";

			} else if (nItemID >= 2001 && nItemID <= 2005){

				strItem = "Weapon_Pistol";

			} else if (nItemID >= 2101 && nItemID <= 2103){

				strItem = "Weapon_Shotgun";

			} else if (nItemID >= 2201 && nItemID <= 2203){
				
				strItem = "Weapon_AssultRifle01";
				
			} else if (nItemID >= 2301 && nItemID <= 2303){
				
				strItem = "Weapon_AssultRifle02";
				
			} else if (nItemID >= 2401 && nItemID <= 2403){
				
				strItem = "Weapon_SubMachineGun";
				
			} else if (nItemID >= 2501 && nItemID <= 2502){

				strItem = "Weapon_Rifle";
				
			} else if (nItemID >= 2503 && nItemID <= 2504){
				
				strItem = "Weapon_SniperRifle";
			}
			
			objItem = Instantiate(Resources.Load("Item/" + strItem)) as GameObject;
			objItem.transform.position = vecPos;
			// Spawned one unit above the corpse.
			objItem.transform.position += new Vector3(0f, 1f, 0f);

			// 총기류일 경우
			if (nItemID >= 1101 && nItemID <= 1107) {

				// Weapon materials keep the prefab's scale and play the plain drop sound.
				SoundManager.Instance.PlayAudioItemDrop();

			// 그외 아이템
			} else if (nItemID >= 2001 && nItemID < 9000){

				// Weapons (2001 and up) get unit scale, a muzzle effect parented to them so it
				// follows the item, and the weapon drop sound.
				objItem.transform.localScale = new Vector3(1f, 1f, 1f);
				GameObject objMuzzle = Instantiate(Resources.Load("Effect/vulcan_muzzle")) as GameObject;
				objMuzzle.transform.position = objItem.transform.position;
				objMuzzle.transform.parent = objItem.transform;

				SoundManager.Instance.PlayAudioItemDropWeapon();

			// 탄약
			} else {
				// Gold, cash, ammo, magazines and recovery items are scaled up 2.5 times.
				objItem.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
				SoundManager.Instance.PlayAudioItemDrop();
			}

			// The prefab must carry a DropItemManager, which receives the exact ID.
			objItem.GetComponent<DropItemManager>().SetDropItem(nItemID);
		}
	}

	/// <summary>
	/// Physics contact handler: a living player starts the lunge, a dead player starts eating, and
	/// anything else except bullets starts the back-off routine.
	/// </summary>
	void OnCollisionEnter (Collision col) {

		// Player Attack
		if(col.gameObject.tag == "Player") {

			// Player Dead(Eating)
			if (col.gameObject.GetComponent<PlayerControl>().IsDead()) {

				if (m_bEating == false) {

					// Eating stops movement for good: the looped sound plays, the collider goes
					// off and Y is frozen so the body stays in place.
					m_bEating = true;
					AnimationPlayFade("Zombie_Eating");
					SoundManager.Instance.PlayAudioClip(m_acMonsterEat, true);

					m_Collider.enabled = false;
					m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
				}

			// Attack
			} else {

				if (m_bAttack == false) {
					
					// Kinematic during the lunge so contacts don't push the zombie while
					// UpdateAttack moves and tilts it; phase 2 turns physics back on.
					m_bAttack = true;
					m_bMove = false;
					m_nAttackFlag = 0;
					m_Rigidbody.isKinematic = true;

					if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)
						AnimationPlayFade("Zombie_Walk");


					int nAttackSound = Random.Range(0, 15);
					// Rolls 0..8 play an attack clip; 9..14 stay silent.
					if (nAttackSound <= 8) SoundManager.Instance.PlayAudioClip(m_acMonsterAttack[nAttackSound], 0.7f);
				}

			}

		}  else if(col.gameObject.tag != "Bullet"){
		 
			// Only the first contact starts the routine, and further contacts within its one
			// second are ignored. The immediate 5 degree turn and 0.15 step back move the zombie
			// off the obstacle.
			if (m_bCollision == false) {


				m_bCollision = true;
				m_fCollisionTime = 0f;

				transform.Rotate(new Vector3(0f, 5f, 0f));
				transform.Translate(Vector3.back * 0.15f);
			}

		}

	}

	/// <summary>
	/// Trigger version of the same rules, except that a living player starts no attack, and every
	/// other tag, bullets included, starts the back-off routine.
	/// </summary>
	void OnTriggerEnter (Collider col) {

		// Player Attack
		if(col.gameObject.tag == "Player") {
			
			// Player Dead(Eating)
			if (col.gameObject.GetComponent<PlayerControl>().IsDead()) {
				
				if (m_bEating == false) {
					
					m_bEating = true;

					AnimationPlayFade("Zombie_Eating");
					SoundManager.Instance.PlayAudioClip(m_acMonsterEat, true);

					m_Collider.enabled = false;
					m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
				}
			} 
			
		} else {
			
			if (m_bCollision == false) {
				
				
				m_bCollision = true;
				m_fCollisionTime = 0f;
				
				transform.Rotate(new Vector3(0f, 5f, 0f));
				transform.Translate(Vector3.back * 0.15f);
			}
			
		}
	}
	
	public bool IsDead() {

		return m_bDead;
	}

	public bool IsAttack() {

		return m_bAttack;
	}

	/// <summary>
	/// 0, 1 or 2 during a lunge; it returns to 0 when the attack ends.
	/// </summary>
	public int GetAttackFlag() {

		return m_nAttackFlag;
	}

}
