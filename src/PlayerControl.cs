/*
 * Drives the player character in a level: it reads its stats from DataManager at Start, shows one
 * weapon model, turns toward the nearest live enemy and takes damage from enemies it collides
 * with. Start finds the child objects and the Animator that every other method relies on, so
 * nothing here may be called before it has run. Each frame, Update aims while a weapon is in use
 * and the joystick is idle, then pins the character model in place. Collision is the only path
 * into SetDamage; HP, endurance, weapon and animation are otherwise changed through the public
 * setters and play methods.
 */
using UnityEngine;
using System.Collections.Generic;
using TouchControlsKit;

public class PlayerControl : MonoBehaviour {

    /// <summary>
    /// Child model that holds the Animator; UpdateFixedLocalPosition resets its local position
    /// every frame.
    /// </summary>
    private GameObject m_objCharacter = null;
    /// <summary>
    /// Joint that all weapon models hang from; SetWeapon moves and rotates it for each weapon using
    /// m_wtTransform.
    /// </summary>
    private GameObject m_objWeaponRootJnt = null;
    private GameObject m_objWeaponPistol = null;
    private GameObject m_objWeaponShotgun = null;
    private GameObject m_objWeaponM4 = null;
    private GameObject m_objWeaponAK47 = null;
    private GameObject m_objWeaponUZI = null;
    private GameObject m_objWeaponRifle = null;
    private GameObject m_objWeaponSniper = null;

    protected Collider m_Collider = null;
    protected Animator m_Animator = null;
    protected Rigidbody m_Rigidbody = null;

    /// <summary>
    /// Per-weapon position and rotation offsets read by SetWeapon.
    /// </summary>
    private WeaponTransform m_wtTransform = new WeaponTransform();

    /// <summary>
    /// Live enemies sorted nearest first; GetZombie rebuilds the list at most every half second,
    /// and GetZombieFireButton rebuilds it on every call.
    /// </summary>
    private List<GameObject> m_lstTargetZombies = new List<GameObject>();
    /// <summary>
    /// Seconds accumulated since the last GetZombie rescan.
    /// </summary>
    private float m_fZombieFindTime = 0.0f;

    /// <summary>
    /// Auto-aim in Update and GetZombie work only while this is true; it is set through
    /// SetUsedWeapon.
    /// </summary>
    private bool m_bUsedWeapon = false;
    private bool m_bEnableWeapon = false;
    private WEAPON_TYPE m_eSelectWeapon = WEAPON_TYPE.e_PISTOL;

    //Status
    private int m_nID;
    private int m_nSelectSlot;
    private int m_nLevel;
    private float m_fMaxHP;
    private float m_fHP;
    private float m_fMaxEndurance;
    private float m_fEndurance;
    private float m_fSpeed;
    /// <summary>
    /// Once true, SetDamage ignores further hits; nothing here sets it back to false.
    /// </summary>
    private bool m_bDead = false;
    /// <summary>
    /// Set when the player touches an object tagged Exit and read through IsCollExit.
    /// </summary>
    private bool m_bOnClearTag = false;

    private GameObject m_objEnemy;
    private float m_fTempEnemyDist = 0f;

    /// <summary>
    /// Four clips each, filled by LoadSound according to the object's layer; SetDamage picks from
    /// them by a random index from 0 to 3.
    /// </summary>
    private AudioClip[] m_acPlayerHit = new AudioClip[4];
    private AudioClip[] m_acPlayerDeath = new AudioClip[4];

    void Start ()
    {
        LoadSound();

        // These names must match children in the player hierarchy exactly; otherwise
        // GetChildObject returns null, and later calls on that object would throw.
        m_objCharacter = GetChildObject("SimpleMilitary_Characters");
        m_objWeaponRootJnt = GetChildObject("Weapons_Root_jnt");
        m_objWeaponPistol = GetChildObject("Weapon_Pistol");
        m_objWeaponShotgun = GetChildObject("Weapon_Shotgun");
        m_objWeaponM4 = GetChildObject("Weapon_AssultRifle02");
        m_objWeaponAK47 = GetChildObject("Weapon_AssultRifle01");
        m_objWeaponUZI = GetChildObject("Weapon_SubMachineGun");
        m_objWeaponRifle = GetChildObject("Weapon_Rifle");
        m_objWeaponSniper = GetChildObject("Weapon_SniperRifle");

        m_Collider = this.GetComponent<CapsuleCollider>();
        m_Rigidbody = GetComponent<Rigidbody>();
        // The Animator sits on the character child, not on this object.
        m_Animator = m_objCharacter.GetComponent<Animator>();
        m_Animator.Play("Idle");

        //Load Player Status
        m_nSelectSlot = DataManager.Instance.GetAccount().m_nCharSelectSlot;
        // Character IDs are slot-based: slot 0 maps to 1001, slot 1 to 1002.
        m_nID = 1001 + m_nSelectSlot;

        m_nLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
        // Max HP grows by base * (0.15 + level * 0.01) for each level above 1; base 100 at level 5
        // gives 100 + 100 * 0.20 * 4 = 180, and level 1 gives the base value.
        m_fMaxHP = DataManager.Instance.GetPlayerData().GetHP(m_nID) + DataManager.Instance.GetPlayerData().GetHP(m_nID) * (0.15f + m_nLevel * 0.01f) * (m_nLevel-1);
        m_fHP = m_fMaxHP;

        // Endurance gains 10% of its base per level above 1, so base 50 at level 3 gives 60; the
        // current value starts full.
        m_fEndurance = DataManager.Instance.GetPlayerData().GetEndurance(m_nID) + DataManager.Instance.GetPlayerData().GetEndurance(m_nID)*0.1f * (m_nLevel - 1);
        m_fMaxEndurance = m_fEndurance;

        // Speed gains 1.5% of its base per level above 1 and is then scaled by 0.01, so base 300
        // at level 1 gives 3.0.
        m_fSpeed = (DataManager.Instance.GetPlayerData().GetSpeed(m_nID) + DataManager.Instance.GetPlayerData().GetSpeed(m_nID) * 0.015f * (m_nLevel - 1)) * 0.01f;


        // The weapon type comes from GameControl on the Main Camera; passing false keeps the model
        // hidden until SetWeapon is called again with true.
        GameControl objGameCtrl = GameObject.Find("Main Camera").GetComponent<GameControl>();
        if (objGameCtrl)
        {
            SetWeapon( objGameCtrl.m_eWeaponType, false );
        }
    }
    /// <summary>
    /// Picks the voice set from the object's layer: layers 22, 21, 23 and 24 each load their own
    /// hit and death clips, and any other layer loads none, leaving both arrays holding null.
    /// </summary>
    void LoadSound()
    {
        if (gameObject.layer == 22)
        {
            m_acPlayerHit[0] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_hit_00");
            m_acPlayerHit[1] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_hit_01");
            m_acPlayerHit[2] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_hit_02");
            m_acPlayerHit[3] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_hit_03");

            m_acPlayerDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_death_00");
            m_acPlayerDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_death_01");
            m_acPlayerDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_death_02");
            m_acPlayerDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_death_03");
        }
        else if (gameObject.layer == 21)
        {
            m_acPlayerHit[0] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_hit_00");
            m_acPlayerHit[1] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_hit_01");
            m_acPlayerHit[2] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_hit_02");
            m_acPlayerHit[3] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_hit_03");

            m_acPlayerDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_death_00");
            m_acPlayerDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_death_01");
            m_acPlayerDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_death_02");
            m_acPlayerDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_death_03");
        }
        //boy1
        else if (gameObject.layer == 23)
        {
            m_acPlayerHit[0] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_hit_00");
            m_acPlayerHit[1] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_hit_01");
            m_acPlayerHit[2] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_hit_02");
            m_acPlayerHit[3] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_hit_03");

            m_acPlayerDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_death_00");
            m_acPlayerDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_death_01");
            m_acPlayerDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_death_02");
            m_acPlayerDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_death_03");
        }
        //boy2
        else if (gameObject.layer == 24)
        {
            m_acPlayerHit[0] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_hit_00");
            m_acPlayerHit[1] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_hit_01");
            m_acPlayerHit[2] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_hit_02");
            m_acPlayerHit[3] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_hit_03");

            m_acPlayerDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_death_00");
            m_acPlayerDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_death_01");
            m_acPlayerDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_death_02");
            m_acPlayerDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_death_03");
        }
    }

    void Update ()
    {
        UpdateAutoLockEnemy();
        UpdateHP();
        UpdateFixedLocalPosition();
    }
    
    /// <summary>
    /// Turns toward the target only while a weapon is in use and the on-screen joystick named
    /// Joystick0 is untouched, so manual steering always wins over auto-aim.
    /// </summary>
    private void UpdateAutoLockEnemy()
    {
        if (m_bUsedWeapon == false)
            return;

        TCKTouchPhase phase = TCKInput.GetTouchPhase("Joystick0");
        if (phase == TCKTouchPhase.NoTouch)
        {
            GameObject objZombie = GetZombie();
            if (objZombie)
            {
                // The target's height is replaced by the player's, so LookAt rotates only around
                // the vertical axis and the player never tilts.
                Vector3 relativePos = objZombie.transform.position;
                relativePos.y = transform.position.y;
                transform.LookAt(relativePos);
            }
        }
    }

    /// <summary>
    /// Makes the same turn as the per-frame aim, but GetZombieFireButton rescans at once instead of
    /// waiting for the half-second refresh, so a press aims at the current nearest enemy.
    /// </summary>
    public void AutoLockFireButton()
    {
        TCKTouchPhase phase = TCKInput.GetTouchPhase("Joystick0");
        if (phase == TCKTouchPhase.NoTouch)
        {
            GameObject objZombie = GetZombieFireButton();
            if (objZombie)
            {
                Vector3 relativePos = objZombie.transform.position;
                relativePos.y = transform.position.y;
                transform.LookAt(relativePos);
            }
        }
    }

    /// <summary>
    /// Turns toward the first collider tagged Enemy within 15 units, in the order OverlapSphere
    /// returns them, which is not necessarily the nearest, and stops there.
    /// </summary>
    private void UpdateAutoLock()
    {
        if (m_bUsedWeapon == false)
            return;

        TCKTouchPhase phase = TCKInput.GetTouchPhase("Joystick0");
        if (phase == TCKTouchPhase.NoTouch)
        {
            Collider[] colliders = Physics.OverlapSphere(transform.position, 15.0f);
            foreach (Collider col in colliders)
            {
                if (col.tag == "Enemy")
                {
                    Vector3 relativePos = col.gameObject.transform.position;
                    relativePos.y = transform.position.y;
                    transform.LookAt( relativePos );
                    return;
                }
            }
        }
    }

    private void UpdateHP()
    {
    }

    /// <summary>
    /// Resets the character model to its parent's origin every frame, so animation cannot move the
    /// visible body away from this object and its collider.
    /// </summary>
    private void UpdateFixedLocalPosition()
    {
        m_objCharacter.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Reached only from OnCollisionEnter with the colliding enemy's ZombieManager. Damage applies
    /// only while that enemy reports that it is attacking and the game is not in the tutorial
    /// state.
    /// </summary>
    void SetDamage(ZombieManager objMonster)
    {
        if (m_bDead)
            return;

        if(objMonster.IsAttack())
        {
            if (DataManager.Instance.m_nGameState == GAME_STATE.E_TUTORIAL )
                return;

            // The blood effect is spawned 1.8 units above the player's origin.
            GameObject objDamageEffect = (GameObject)Instantiate(Resources.Load("Effect/CFXM3_Hit_Misc_Blood_Gravity"));
            Vector3 vecPos = new Vector3(transform.position.x, transform.position.y + 1.8f, transform.position.z);
            objDamageEffect.transform.position = vecPos;

            // Base damage is looked up by the current day stored in DataManager.
            float fDamage = DataManager.Instance.GetMonsterData().GetAttack( DataManager.Instance.m_nDay );

            // The enemy's attack flag scales the hit: 0 deals a quarter, 1 the full amount and 2
            // half, so an attack of 20 removes 5, 20 or 10 HP; any other flag deals nothing.
            int nAttackFlag = objMonster.GetAttackFlag();
            if(nAttackFlag == 0)
            {
                m_fHP -= fDamage / 4;
            }
            else if(nAttackFlag == 1)
            {
                m_fHP -= fDamage;
            }
            else if (nAttackFlag == 2)
            {
                m_fHP -= fDamage / 2;
            }

            if(m_fHP > 0.0f)
            {
                // Integer Random.Range excludes the upper bound, so values run from 0 to 11 and
                // only 0 to 3 play a hit clip: a one-in-three chance, with the value doubling as
                // the clip index.
                int nPlayerHit = Random.Range(0, 12);
                if(nPlayerHit <= 3)
                    SoundManager.Instance.PlayAudioClip(m_acPlayerHit[nPlayerHit]);
            }
        }

        // This check runs on every enemy collision, attacking or not, so HP already lowered to
        // zero or below elsewhere, e.g. through SetHP, also triggers death here.
        if(m_fHP <= 0)
        {
            m_bDead = true;
            // Making the body kinematic stops physics from pushing the dead player around.
            m_Rigidbody.isKinematic = true;

            // Picks one of two death animations with equal chance.
            if (Random.Range(0, 2) == 0)
            {
                m_Animator.CrossFade("Death_01", 0.5f);
            }
            else
            {
                m_Animator.CrossFade("Death_02", 0.5f);
            }

            // Index 0 to 3, matching the four death clips.
            int nDeathSound = Random.Range(0, 4);
            SoundManager.Instance.PlayAudioClip(m_acPlayerDeath[nDeathSound]);
        }
    }

    public float GetSpeed()
    {
        return m_fSpeed;
    }

    /// <summary>
    /// Returns HP as a fraction of max, e.g. 45 of 180 gives 0.25.
    /// </summary>
    public float GetHP()
    {
        return m_fHP / m_fMaxHP;
    }

    public float GetCurrentHP()
    {
        return m_fHP;
    }

    public float GetMaxHP()
    {
        return m_fMaxHP;
    }

    /// <summary>
    /// Sets HP with no clamping, unlike AddHP, and does not trigger death by itself; that check
    /// runs on the next enemy collision.
    /// </summary>
    public void SetHP(float fHP)
    {
        m_fHP = fHP;
    }
    /// <summary>
    /// Heals but never past max HP; negative amounts lower HP with no floor.
    /// </summary>
    public void AddHP(float fHP)
    {
        m_fHP += fHP;
        if (m_fHP > m_fMaxHP)
            m_fHP = m_fMaxHP;
    }

    public float GetEndurance()
    {
        return m_fEndurance / m_fMaxEndurance;
    }

    public float GetCurrentEndurance()
    {
        return m_fEndurance;
    }

    public float GetMaxEndurance()
    {
        return m_fMaxEndurance;
    }

    /// <summary>
    /// Sets endurance directly, with no clamping to 0 or to the max.
    /// </summary>
    public void SetEndurance(float fEndurance)
    {
        m_fEndurance = fEndurance;
    }
    /// <summary>
    /// Restores endurance, capped at the max.
    /// </summary>
    public void AddEndurance(float fEndurance)
    {
        m_fEndurance += fEndurance;
       
        if (m_fEndurance > m_fMaxEndurance)
            m_fEndurance = m_fMaxEndurance;
    }
    /// <summary>
    /// Spends endurance, floored at zero.
    /// </summary>
    public void RemoveEndurance(float fEndurance)
    {
        m_fEndurance -= fEndurance;
       
        if (m_fEndurance < 0)
            m_fEndurance = 0f;
    }

    public bool IsDead()
    {
        return m_bDead;
    }

    public void AnimationPlay(string strName)
    {
        m_Animator.Play(strName);
    }

    public void AnimationPlayFade(string strName)
    {
        m_Animator.CrossFade(strName, 0.5f);
    }

    /// <summary>
    /// Plays the shoot clip for the selected weapon; the rifle and sniper clips include the reload.
    /// The state names must exist in the character's Animator.
    /// </summary>
    public void WeaponAniPlay()
    {
        if(m_eSelectWeapon == WEAPON_TYPE.e_PISTOL)
        {
            m_Animator.Play("Handgun_Shoot");
        }else if(m_eSelectWeapon == WEAPON_TYPE.e_SHOTGUN)
        {
            m_Animator.Play("Shotgun_Shoot");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_M4)
        {
            m_Animator.Play("M4_Auto_FullAuto_Shoot");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_AK47)
        {
            m_Animator.Play("AK47_Auto_FullAuto_Shoot");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_UZI)
        {
            m_Animator.Play("UZI_FullAuto_Shoot");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_RIPLE)
        {
            m_Animator.Play("Rifle_Shoot_Reload");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_SNIPER)
        {
            m_Animator.Play("SniperRifle_Shoot_Reload");
        }
    }

    /// <summary>
    /// The sniper shares the rifle's reload clip.
    /// </summary>
    public void WeaponAniReloadPlay()
    {
        if (m_eSelectWeapon == WEAPON_TYPE.e_PISTOL)
        {
            m_Animator.Play("Handgun_Reload");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_SHOTGUN)
        {
            m_Animator.Play("Shotgun_Reload");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_M4)
        {
            m_Animator.Play("M4_Auto_Reload");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_AK47)
        {
            m_Animator.Play("AK47_Auto_Reload");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_UZI)
        {
            m_Animator.Play("UZI_Reload");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_RIPLE)
        {
            m_Animator.Play("Rifle_Reload");
        }
        else if (m_eSelectWeapon == WEAPON_TYPE.e_SNIPER)
        {
            m_Animator.Play("Rifle_Reload");
        }
    }

    public void PunchAniPlay()
    {
        m_Animator.Play("Punch");
    }

    public void AnimationStop()
    {
        m_Animator.Stop();
    }

    /// <summary>
    /// Searches this object and its active descendants and returns the first one whose name
    /// matches, or null. Inactive children are skipped, so Start must look up the weapons before
    /// SetWeapon hides them.
    /// </summary>
    public GameObject GetChildObject(string strName)
    {
        Transform[] arrTransform = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform tran in arrTransform)
        {
            if (tran.name == strName)
                return tran.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Returns the nearest live enemy while a weapon is in use, or null. The list is rebuilt at
    /// most every half second, so between refreshes this returns the cached first entry even if
    /// that enemy has since moved.
    /// </summary>
    public GameObject GetZombie()
    {
        if (m_bUsedWeapon == false)
            return null;

        m_fZombieFindTime += Time.deltaTime;
        if (m_fZombieFindTime >0.5f)
        {
            if (m_lstTargetZombies.Count > 0)
            { 
                m_lstTargetZombies.Clear();
                m_lstTargetZombies = new List<GameObject>();
            }
                GameObject[] arrZombie = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject obj in arrZombie)
            {
                // Every object tagged Enemy must carry a ZombieManager; dead ones are left out of
                // the list.
                if (obj.tag == "Enemy" && obj.GetComponent<ZombieManager>().IsDead() == false)
                {
                    m_lstTargetZombies.Add(obj);
                }
            }

            SortZombieByDistance();

            m_fZombieFindTime = 0;
        }

        // Also returns null when the last scan found no live enemies.
        if (m_lstTargetZombies.Count <= 0)
            return null;

        return m_lstTargetZombies[0];
    }

    /// <summary>
    /// Rebuilds the target list on every call and leaves the half-second timer untouched.
    /// </summary>
    public GameObject GetZombieFireButton()
    {
        if (m_lstTargetZombies.Count > 0)
        {
            m_lstTargetZombies.Clear();
            m_lstTargetZombies = new List<GameObject>();
        }

        GameObject[] arrZombie = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject obj in arrZombie)
        {
            if (obj.tag == "Enemy"  && obj.GetComponent<ZombieManager>().IsDead() == false)
            {
                m_lstTargetZombies.Add(obj);
            }
        }

        SortZombieByDistance();

        if (m_lstTargetZombies.Count <= 0)
            return null;

        return m_lstTargetZombies[0];
    }

    /// <summary>
    /// Sorts ascending by straight-line distance from the player, so index 0 is the nearest;
    /// distances are recomputed on each comparison.
    /// </summary>
    private void SortZombieByDistance()
    {
        m_lstTargetZombies.Sort( delegate( GameObject obj1, GameObject obj2 )
        {
            return Vector3.Distance(obj1.transform.position, this.transform.position).CompareTo(Vector3.Distance(obj2.transform.position, this.transform.position));
        });
    }

    /// <summary>
    /// Hides every weapon model, moves the weapon joint to the requested weapon's offsets, then
    /// shows that model only when bEnable is true. The selection is recorded even while hidden, so
    /// shoot and reload animations still follow it; an unmatched type leaves everything hidden and
    /// keeps the previous selection.
    /// </summary>
    public void SetWeapon(WEAPON_TYPE eWeapon, bool bEnable)
    {
        m_bEnableWeapon = bEnable;

        m_objWeaponPistol.SetActive(false);
        m_objWeaponShotgun.SetActive(false);
        m_objWeaponM4.SetActive(false);
        m_objWeaponAK47.SetActive(false);
        m_objWeaponUZI.SetActive(false);
        m_objWeaponRifle.SetActive(false);
        m_objWeaponSniper.SetActive(false);

        if ( eWeapon == WEAPON_TYPE.e_PISTOL)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.PistolPos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.PistolRot.x, m_wtTransform.PistolRot.y, m_wtTransform.PistolRot.z);
            m_objWeaponPistol.SetActive(bEnable);
            m_eSelectWeapon = WEAPON_TYPE.e_PISTOL;
        }
        else if (eWeapon == WEAPON_TYPE.e_SHOTGUN)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.ShotgunPos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.ShotgunRot.x, m_wtTransform.ShotgunRot.y, m_wtTransform.ShotgunRot.z);
            m_objWeaponShotgun.SetActive(bEnable);
            m_eSelectWeapon = WEAPON_TYPE.e_SHOTGUN;
        }
        else if (eWeapon == WEAPON_TYPE.e_M4)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.M4Pos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.M4Rot.x, m_wtTransform.M4Rot.y, m_wtTransform.M4Rot.z);
            m_objWeaponM4.SetActive(bEnable);
            m_eSelectWeapon = WEAPON_TYPE.e_M4;
        }
        else if (eWeapon == WEAPON_TYPE.e_AK47)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.AK47Pos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.AK47Rot.x, m_wtTransform.AK47Rot.y, m_wtTransform.AK47Rot.z);
            m_objWeaponAK47.SetActive(bEnable);
            m_eSelectWeapon = WEAPON_TYPE.e_AK47;
        }
        else if (eWeapon == WEAPON_TYPE.e_UZI)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.UZIPos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.UZIRot.x, m_wtTransform.UZIRot.y, m_wtTransform.UZIRot.z);
            m_objWeaponUZI.SetActive(bEnable);
            m_eSelectWeapon = WEAPON_TYPE.e_UZI;
        }
        else if (eWeapon == WEAPON_TYPE.e_RIPLE)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.RiflePos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.RifleRot.x, m_wtTransform.RifleRot.y, m_wtTransform.RifleRot.z);
            m_objWeaponRifle.SetActive(bEnable);
            m_eSelectWeapon = WEAPON_TYPE.e_RIPLE;
        }
        else if (eWeapon == WEAPON_TYPE.e_SNIPER)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.SniperPos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.SniperRot.x, m_wtTransform.SniperRot.y, m_wtTransform.SniperRot.z);
            m_objWeaponSniper.SetActive(bEnable);
            m_eSelectWeapon = WEAPON_TYPE.e_SNIPER;
        }
    }

    public bool IsWeaponEnable()
    {
        return m_bEnableWeapon;
    }

    public WEAPON_TYPE GetSelectedWeapon()
    {
        return m_eSelectWeapon;
    }

    public void SetUsedWeapon(bool bUsed)
    {
        m_bUsedWeapon = bUsed;
    }

    public bool GetUsedWeapon()
    {
        return m_bUsedWeapon;
    }


    /// <summary>
    /// True once the player has touched an object tagged Exit; nothing here resets it.
    /// </summary>
    public bool IsCollExit()
    {
        return m_bOnClearTag;
    }
    /// <summary>
    /// Enemy contact goes to SetDamage, which expects the enemy to carry a ZombieManager.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            SetDamage(col.gameObject.GetComponent<ZombieManager>());
        }
        else if(col.gameObject.tag == "Exit")
        {
            m_bOnClearTag = true;
        }
    }

    /// <summary>
    /// Returns the slot-based ID set in Start, e.g. 1001 for slot 0.
    /// </summary>
    public int GetCharacterID( )
    {
        return m_nID;
    }
}
