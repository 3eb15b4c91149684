/*
 * Runs one stage of play: it builds the player and the HUD from the saved account, turns
 * touch-joystick, keyboard and button input into a player state, and each frame moves, fires,
 * punches, spawns zombies and advances the stage clock. Shared per-stage figures (score, exp,
 * gold, combo, kill and fire counts, day number, night flag) live on DataManager.Instance. Start
 * must run its init steps before it calls SetEquipWeapon and then SetWeapon with bFirstLoad set,
 * because only that first load fills every slot's ammo. Update calls a fixed chain of subsystems,
 * and once m_bResult is set most of them stop. After that only UpdateResult keeps working: it
 * animates the result popup. Then SetResult or OnPressResultPopup pays out the rewards, saves
 * l4d.bin and loads another scene.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using TouchControlsKit;

//***************************************************************************
// 게임 중 Player, Object, UI 컨트롤 관련 스크립트
//***************************************************************************
public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Holds the localized confirmation text that OnpressBackToLobby passes to SetMessageBox.
    /// </summary>
    private string m_strMessage = string.Empty;

    /// <summary>
    /// Offset added to the player's position every frame in ControlCamera, so the main camera
    /// follows at a fixed height and angle. The minimap camera is then placed 19 units below the
    /// main camera.
    /// </summary>
    private Vector3 m_vecCameraFixedPos = new Vector3(9.0f, 10.0f, 0.0f); // 카메라 고정 위치

    public Camera m_MiniMapCamera; // 미니맵 카메라

    // 미니맵 //------------------------------

    public GameObject m_objPauseMenu; // 일시정지 메뉴 오브젝트
    /// <summary>
    /// Set together with Time.timeScale in OnPressPauseMenu and OnPressResume.
    /// </summary>
    private bool m_bPauseEnable; // 일시정지 메뉴 on/off

    public GameObject m_objMessageBox; // 메시지 박스 오브젝트
    public UIButton m_ibMessageNo; // 메시지 박스 버튼 no
    public UIButton m_ibMessageYes; // 메시지 박스 버튼 yes
    public UIButton m_ibMessageOK; // 메시지 박스 버튼 ok
    public UILabel m_lbMessage; // 메시지 박스 텍스트
    /// <summary>
    /// Kind of box now shown. Only e_Disable boxes close by themselves, after 2 seconds, in
    /// UpdateMessageBox.
    /// </summary>
    private MessageBoxType m_eMessageBoxType;
    /// <summary>
    /// Remembers which action the Yes button confirms. SetMessageBox(false) leaves it unchanged, so
    /// OnPressMessageBoxButton can still read it after hiding the box.
    /// </summary>
    private MESSAGE_TYPE m_eMessageType;
    /// <summary>
    /// Seconds the current message has been visible. SetMessageBox resets it to zero on every call.
    /// </summary>
    private float m_fMessageTime;

    // 결과창 //------------------------------

    public GameObject m_objResultPopup; // 결과 팝업창 오브젝트
    public UISprite m_sprResultPopup; // 결과 팝업창
    public UISprite m_sprResultText; // 결과 팝업창 텍스트
    public UISprite m_sprResultStar1; // 결과 팝업창 스타1
    public UISprite m_sprResultStar2; // 결과 팝업창 스타2
    public UISprite m_sprResultStar3; // 결과 팝업창 스타3
    public UISprite m_sprResultCheck1; // 결과 팝업창 layerSurvive
    public UISprite m_sprResultCheck2; // 결과 팝업창 layerSkilled
    public UISprite m_sprResultCheck3; // 결과 팝업창 perfectionist
    public UISprite m_sprResultCheck4; // 결과 팝업창 perfectionist
    public UISprite m_sprResultExp; // 결과 팝업창 경험치 바
    public UILabel m_lbResultLv; // 결과 팝업창 레벨 텍스트
    public UILabel m_lbResultExpReward; // 결과 팝업창 경험치 레벨텍스트
    public UILabel m_lbResultGoldReward; // 결과 팝업창 골드 레벨텍스트
    public UILabel m_lbResultScoreReward; // 결과 팝업창 점수 레벨텍스트
    public UILabel m_lbHitRate; // 결과 팝업창 정확도
    public UILabel m_lbZombieKill; // 결과 팝업창 좀비 킬
    public UILabel m_lbCombo; // 결과 팝업창 콤보 수

    /// <summary>
    /// Set once by SetResult. From then on the fire, action, spawn, timer, combo and input updates
    /// return early, and SetResult ignores further calls.
    /// </summary>
    private bool m_bResult;
    /// <summary>
    /// Becomes true the first frame the popup opens, so the result sounds play only once.
    /// </summary>
    private bool m_bResultPopup;
    /// <summary>
    /// Seconds since the result began: nothing for 2.0 s, then the popup opens, and from 2.2 s the
    /// reward counters roll.
    /// </summary>
    private float m_fResultOpenCount;
    /// <summary>
    /// Displayed score, gold and exp. Each climbs 2000 per second toward the DataManager total and
    /// is clamped there.
    /// </summary>
    private float m_fResultScore;
    private float m_fResultExp;
    /// <summary>
    /// Receives the stage exp in SetResult.
    /// </summary>
    private float m_fResultExpGauge;
    private float m_fResultGold;
    /// <summary>
    /// The player's exp at stage start. UpdateResult writes this plus the counted stage exp back to
    /// the player every frame.
    /// </summary>
    private int m_nStartExp;
    /// <summary>
    /// Whole stars earned, 0 when the player died. Only the first three are drawn.
    /// </summary>
    private int m_nResultStarCount;

    /// <summary>
    /// Each star and the result text start at 2.5× scale and shrink to 1× at 5 units per second,
    /// which takes 0.3 s. The next piece appears only after the previous one lands.
    /// </summary>
    private float m_fResultStar1Scale = 2.5f;
    private float m_fResultStar2Scale = 2.5f;
    private float m_fResultStar3Scale = 2.5f;
    private float m_fResultTextScale = 2.5f;

    // Misson & Timer //------------------------------

    float m_fTimerRate = 1.0f; // 타이머 속도
    public UILabel m_lbInstanceMessage; // 각 미션을 위한 인테스트 메세지
    /// <summary>
    /// Seconds the mission message has been visible. UpdateInstanceMessage hides it after 5 s.
    /// </summary>
    private float m_fInstanceMessageTime;

    /// <summary>
    /// Two-digit sprite displays for the day number and the in-game clock; their sprite names are
    /// "InGame_Timer_" plus the digit.
    /// </summary>
    public UISprite m_sprDay10;
    public UISprite m_sprDay01;
    public UISprite m_sprHour10;
    public UISprite m_sprHour01;
    public UISprite m_sprMin10;
    public UISprite m_sprMin01;
    public UISprite m_sprSecPoint;
    public UILabel m_lbPlayTimerMin;
    public UILabel m_lbPlayTimerSec;
    public UILabel m_lbPlayTimerPoint;
    /// <summary>
    /// Real-time countdown from 300 s, shown as minutes and two-digit seconds. Reaching zero only
    /// clamps it here.
    /// </summary>
    private float m_fPlayTimer; // 플레이타이머
    /// <summary>
    /// In-game clock. It rises at 0.8 × m_fTimerRate per second and is shown as minutes in the Hour
    /// sprites and seconds in the Min sprites.
    /// </summary>
    private float m_fTimerPlayTimer; // 밤타이머
    /// <summary>
    /// Stage countdown, reduced by m_fTimerRate per second. At zero, day stages enter the day-over
    /// phase and night stages end.
    /// </summary>
    private float m_fTimerPlayCount; // 해일보이게 조절
    /// <summary>
    /// Phase of the blinking clock separator, from 0 to 1 s.
    /// </summary>
    private float m_fTimeSecPoint;

    // Combo UI //------------------------------

    public UISprite m_sprComboText;
    /// <summary>
    /// Tens and ones digits of the combo counter, filled by SetCombo.
    /// </summary>
    public UISprite m_sprComboCount10;
    public UISprite m_sprComboCount1;

    /// <summary>
    /// Night overlay, enabled only for night stages.
    /// </summary>
    public UISprite m_sprNight;
    /// <summary>
    /// Black overlay. It is visible from the start at night, and by day it fades in during the
    /// day-over phase.
    /// </summary>
    public UISprite m_sprDayOverBG;

    // HP //------------------------------

    public UISprite m_sprPicture; // 초상화
    /// <summary>
    /// HP and EXP text sprites shown next to the portrait.
    /// </summary>
    public UISprite m_sprHP; // HP 텍스트
    public UISprite m_sprExp; // EXP 텍스트
    public UISprite m_sprHeartBeat; // 하트비트
    /// <summary>
    /// Takes the value of PlayerControl.GetHP each frame. UpdateHP compares that value with 0.1 and
    /// 0.3 to drive the heartbeat warning.
    /// </summary>
    public UISlider m_sldHPBar; // HP 바
    /// <summary>
    /// Takes the value of PlayerControl.GetEndurance each frame.
    /// </summary>
    public UISlider m_sldEnduranceBar; // 스테미나 바
    public UILabel m_lbName; // 이름 텍스트
    public UILabel m_lbLevel; // HP 텍스트
    /// <summary>
    /// Reload label and radial sprite. They are shown only while m_bReload is true, and the
    /// sprite's fill drains from 1 to 0 over the reload time.
    /// </summary>
    public UILabel m_lbReload;
    public UISprite m_sprReload;

    /// <summary>
    /// Set by SetEquipItem when any equipped item has type e_STAMINA. Endurance then recovers at 7
    /// per second instead of 5 and drains at 1.6 instead of 2.
    /// </summary>
    private bool m_bHaveStaminaItem; // 스테미나 아이템 유무. 버프 용

    // Player Control //------------------------------

    private GameObject m_objPlayer;
    /// <summary>
    /// Player state machine: STOP, MOVE, FIRE or PUNCH. Input handlers write it and UpdateAction
    /// acts on it every frame.
    /// </summary>
    private PLAYER_STATUS m_ePlayerStatus; // 이동 상태
    private Vector3 m_vecPlayerPos; // 이동 좌표

    /// <summary>
    /// Seconds spent standing still. After 3 s a random idle animation plays and the weapon is put
    /// away.
    /// </summary>
    private float m_fIdleTime;
    /// <summary>
    /// Heartbeat pulse value, used directly as the heartbeat sprite's alpha. m_bHeartBeat says
    /// whether it is falling (true) or rising (false).
    /// </summary>
    private float m_fHeartBeatTime;
    private bool m_bHeartBeat;
    /// <summary>
    /// Copied from PlayerControl.IsDead at the top of each Update, so later steps in the same frame
    /// see the current state.
    /// </summary>
    private bool m_bPlayerDead;

    /// <summary>
    /// Set whenever HP drops below 0.3 and never cleared here. A stage without it earns half a star
    /// and the perfectionist check.
    /// </summary>
    private bool m_bCritical;

    // Item Control //------------------------------

    public UIButton[] m_ibItemSlot = new UIButton[3]; // 아이템 슬롯 버튼
    /// <summary>
    /// Icon, item id and usable flag for each of the three item slots. A true m_bItemTypeConsume
    /// entry means the slot's consumable can still be used once this stage.
    /// </summary>
    public UISprite[] m_sprItemSlotIcon = new UISprite[3]; // 아이템 슬롯 아이콘
    public int[] m_nItemSlot = new int[3]; // 아이템 슬롯 사용 아이템 넘버
    public bool[] m_bItemTypeConsume = new bool[3]; // 아이템이 소비품이면 true 아니면 false
    /// <summary>
    /// True while the idle animation is in charge, so Walk and Idle each start only on the frame
    /// the state changes.
    /// </summary>
    private bool m_bMoveStop = true; // 이동 중지

    // Gun Control //------------------------------

    public UISprite m_sprGunPic; // 총기 그림
    /// <summary>
    /// Ammo labels, refreshed at most every 0.1 s by ControlWeapon.
    /// </summary>
    public UILabel m_lbMagazine; // 탄창
    public UILabel m_lbBullet; // 총알

    /// <summary>
    /// The player's "GunFirePoint" child. SetWeapon moves it per weapon type, and bullets and
    /// muzzle effects spawn at its position.
    /// </summary>
    private Transform m_objGunfirePosition; // 총알 발사 위치
    /// <summary>
    /// Supplies the local muzzle offset for each weapon type.
    /// </summary>
    private FirePosition m_FirePosition = new FirePosition(); // 무기별 FirePosition 초기화
    private bool m_bUsedWeapon;
    /// <summary>
    /// Minimum seconds between shots. SetWeapon overwrites this default with the weapon's fRefire.
    /// </summary>
    private float m_fReFire = 0.2f; // 연사단위
    /// <summary>
    /// Seconds since the last shot. m_bReFire stays false until this exceeds m_fReFire.
    /// </summary>
    private float m_fReFireTime; // 연사타임
    private bool m_bReFire = true; // 연사 가능 유무
    /// <summary>
    /// Reload duration and elapsed time. While m_bReload is true, movement, firing, joystick input
    /// and combo timing all pause.
    /// </summary>
    private float m_fReload = 3.0f; // 장전시간
    private float m_fReloadTime; // 장전타임
    private bool m_bReload; // 장전 유무
    /// <summary>
    /// Accumulator that limits ammo label updates to one every 0.1 s.
    /// </summary>
    private float m_fUpdateBullet; // 장전 타임 반영

    /// <summary>
    /// Stats for the three equipped weapons, computed by SetEquipWeapon. Each also holds the live
    /// clip and magazine counts.
    /// </summary>
    private Weapons[] m_stWeapon = new Weapons[3]; // 무기를 넣을 변수
    /// <summary>
    /// Starts at slot 1. Start and OnButtonChangeWeapon step forward from here, past empty slots.
    /// </summary>
    private int m_nWeaponSelectSlot = 1; // 무기변경 슬롯
    /// <summary>
    /// Type of the selected weapon. (int)m_eWeaponType - 1 indexes the seven-entry fire and reload
    /// sound arrays.
    /// </summary>
    public WEAPON_TYPE m_eWeaponType = WEAPON_TYPE.e_PISTOL; // 무기의 종류
    /// <summary>
    /// Reserve bullets for each slot, not counting the loaded clip. Reloads draw from it.
    /// </summary>
    private int[] m_nLeftBullet = new int[3]; // 무기당 남은 총알
    /// <summary>
    /// Accuracy and critical chance of the selected weapon, overwritten in SetWeapon. The critical
    /// value is a percent compared with a roll from 0 to 99.
    /// </summary>
    private int m_nAccurate = 70; // 명중률
    private float m_fCritical = 10.0f; // 치명타
    private int m_nAttackSpeed = 5; // 공격속도
    private float m_fMoveSpeed = 3.0f; // 이동속도

    // Camera Shake //------------------------------

    public UIButton m_ibPunch;
    /// <summary>
    /// True from a punch press until 0.48 s have passed or the button is released. m_fPunchTime
    /// counts that time.
    /// </summary>
    private bool m_bPunch;
    private float m_fPunchTime;
    /// <summary>
    /// The camera's starting local Z, captured once if this object's root is tagged "Player".
    /// </summary>
    private bool m_bPunchCameraInit;
    private float m_fPunchCameraPosZ;

    // Spawn Monster Event //------------------------------

    private float m_fZombieSpawnCount;
    private int m_nZombieSpawnAddCount;
    /// <summary>
    /// Seconds into the car alarm event, which ends after 5 s.
    /// </summary>
    private float m_fCarAlarmTime;

    /// <summary>
    /// True once the day countdown has run out. From then on zombies auto-spawn every second and
    /// spawned zombies get the day-over event.
    /// </summary>
    private bool m_bDayOver;
    /// <summary>
    /// True once the day-over overlay has reached full black and the large wave has spawned. It
    /// stops the fade logic from running again.
    /// </summary>
    private bool m_bDayOverBG;
    /// <summary>
    /// Accumulator for timed automatic spawns: 1 s after day-over, 1.5 s at night.
    /// </summary>
    private float m_fAutoMonsterSpawnCount;

    // Joypad Control

    float m_JoyStickX;
    /// <summary>
    /// Joystick axes read from the TouchControlsKit joystick "Joystick0".
    /// </summary>
    float m_JoyStickY;

    // Audio //------------------------------

    private AudioClip[] m_acResult = new AudioClip[2]; // 창 결과 음

    /// <summary>
    /// Clips loaded once in LoadSound.
    /// </summary>
    private AudioClip m_acBGM; // 배경음
    private AudioClip m_acAmbiance; // 환경음
    private AudioClip m_acHeartBeat; // 하트비트음

    /// <summary>
    /// Indexed by (int)m_eWeaponType - 1. The last two entries share a clip.
    /// </summary>
    private AudioClip[] m_acWeaponFire = new AudioClip[7]; // 무기 발사음
    private AudioClip[] m_acWeaponReload = new AudioClip[7]; // 무기 장전음
    /// <summary>
    /// One of the four swing sounds is picked at random for each punch.
    /// </summary>
    private AudioClip[] m_acSwing = new AudioClip[4]; // 손 휘두른음

    /// <summary>
    /// Graphics and culling come first, then stage state, sounds, the player, equipment and the
    /// first weapon. The order matters because SetWeapon reads the records that SetEquipWeapon
    /// fills and moves the fire point that is found on the new player.
    /// </summary>
    void Start()
    {
        // Runs first so the resolution is capped before anything else sets up.
        InitGraphicsOption();

        DataManager.Instance.m_nGameState = (int)GAME_STATE.e_GameControl;

        // Every one of the 32 layers gets the same cull distance. The main camera stops drawing
        // objects beyond 36 units and the minimap camera beyond 8.
        float[] fCullDistances = new float[32];
        float[] fMiniMapCullDistances = new float[32];
        for (int j = 0; j < 32; j++)
        {
            fCullDistances[j] = 36;
            fMiniMapCullDistances[j] = 8;
        }

        Camera.main.layerCullDistances = fCullDistances;
        m_MiniMapCamera.layerCullDistances = fMiniMapCullDistances;

        InitResult();
        InitStageTimer();
        InitPlayUI();

        // Clears any car alarm flag left over on the shared DataManager from an earlier stage.
        DataManager.Instance.m_bVehicleAlarmEvent = false;

        LoadSound();

        // Set Player
        int nSelect = DataManager.Instance.GetAccount().m_nCharSelectSlot + 1;
        // The character slot (0–3) plus one picks a player prefab and a portrait. The prefab and
        // face numbers do not follow slot order, so keep the two chains in step when adding
        // characters.
        if (nSelect == 1)
            m_objPlayer = Instantiate(Resources.Load("Character/Player_04")) as GameObject;
        else if (nSelect == 2)
            m_objPlayer = Instantiate(Resources.Load("Character/Player_05")) as GameObject;
        else if (nSelect == 3)
            m_objPlayer = Instantiate(Resources.Load("Character/Player_02")) as GameObject;
        else if (nSelect == 4)
            m_objPlayer = Instantiate(Resources.Load("Character/Player_03")) as GameObject;

        if (nSelect == 1)
            m_sprPicture.spriteName = "ui_face_02";
        else if (nSelect == 2)
            m_sprPicture.spriteName = "ui_face_03";
        else if (nSelect == 3)
            m_sprPicture.spriteName = "ui_face_01";
        else if (nSelect == 4)
            m_sprPicture.spriteName = "ui_face_00";

        // Default spawn point, replaced by the position of an object tagged "Start" if the scene
        // has one.
        m_objPlayer.transform.position = new Vector3(-133.0f, 0.0f, 125.0f);

        GameObject objstart = GameObject.FindGameObjectWithTag("Start");

        if (objstart != null)
        {
            m_objPlayer.transform.position = objstart.transform.position;
        }

        // Character data ids start at 1001 for slot 0, so slot 2 reads name id 1003.
        int nCharNum = DataManager.Instance.GetAccount().m_nCharSelectSlot + 1001;
        m_lbName.text = DataManager.Instance.GetPlayerData().GetName(nCharNum);
        m_lbLevel.text = "Lv." + DataManager.Instance.GetAccount().GetPlayer().GetLevel().ToString();
        m_sprHeartBeat.enabled = false;
        m_sprHeartBeat.alpha = 0;

        // Must run before SetWeapon, which moves this transform.
        m_objGunfirePosition = m_objPlayer.transform.Find("GunFirePoint");

        // SetEquipWeapon fills m_stWeapon, and the empty-slot loop and SetWeapon below depend on
        // it.
        SetEquipWeapon();
        SetEquipItem();

        int nCount = 0;
        // Steps past slots whose weapon id is 0 or less, wrapping at the player's weapon slot
        // count. For example, with 3 slots and slot 1 empty it tries slot 2, then slot 0. After 30
        // steps it returns, skipping SetWeapon and SetPunch.
        while (m_stWeapon[m_nWeaponSelectSlot].nID <= 0)
        {
            m_nWeaponSelectSlot += 1;
            if (m_nWeaponSelectSlot >= DataManager.Instance.GetAccount().GetPlayer().GetWeaponSlotCount())
                m_nWeaponSelectSlot = 0;
            nCount++;
            if (nCount > 30)
                return;
        }
        // bFirstLoad fills every slot's clip and reserve and does not call
        // PlayerControl.SetWeapon.
        SetWeapon(m_nWeaponSelectSlot, false, true);

        SetPunch();
    }

    /// <summary>
    /// Picks a day or night BGM track with even odds, maybe adds an ambiance loop, and caches every
    /// result, heartbeat, weapon and punch clip for later playback.
    /// </summary>
    private void LoadSound()
    {
        // Set Audio
        int nRandom = Random.Range(0, 10);

        if (DataManager.Instance.m_bNight == false)
        {
            if (nRandom < 5)
                m_acBGM = SoundManager.Instance.LoadAudioClip("Music/bgm_day_01");
            else
                m_acBGM = SoundManager.Instance.LoadAudioClip("Music/bgm_day_02");
        }
        else if (DataManager.Instance.m_bNight == true)
            if (nRandom < 5)
                m_acBGM = SoundManager.Instance.LoadAudioClip("Music/bgm_night_01");
            else
                m_acBGM = SoundManager.Instance.LoadAudioClip("Music/bgm_night_02");
        SoundManager.Instance.PlayAudioClipBGM(m_acBGM, 1.0f);

        // A roll of 0–6 (7 in 10) loads "Ambiance_0" plus the roll, so a roll of 3 loads
        // Ambiance_03. Rolls of 7–9 play no ambiance.
        int nRandom2 = Random.Range(0, 10);

        if (nRandom2 < 7)
        {
            m_acAmbiance = SoundManager.Instance.LoadAudioClip("Ambiance/Ambiance_0" + nRandom2.ToString());
            SoundManager.Instance.PlayAudioClipBGM(m_acAmbiance, 1.0f);
        }

        // Index 0 plays when the player survives, index 1 after death.
        m_acResult[0] = SoundManager.Instance.LoadAudioClip("Sound/ui/result_success"); // 결과창 여는 소리
        m_acResult[1] = SoundManager.Instance.LoadAudioClip("Sound/ui/result_fail"); // 결과창 여는 소리

        m_acHeartBeat = SoundManager.Instance.LoadAudioClip("Sound/player/heartbeat"); // 하트비트 소리

        // The order must match the WEAPON_TYPE values, because playback indexes this array with
        // (int)m_eWeaponType - 1.
        m_acWeaponFire[0] = SoundManager.Instance.LoadAudioClip("Sound/weapon/shot_pistol"); // 무기 발사음
        m_acWeaponFire[1] = SoundManager.Instance.LoadAudioClip("Sound/weapon/shot_shotgun"); // 무기 발사음
        m_acWeaponFire[2] = SoundManager.Instance.LoadAudioClip("Sound/weapon/shot_AK"); // 무기 발사음
        m_acWeaponFire[3] = SoundManager.Instance.LoadAudioClip("Sound/weapon/shot_M4"); // 무기 발사음
        m_acWeaponFire[4] = SoundManager.Instance.LoadAudioClip("Sound/weapon/shot_uzi"); // 무기 발사음
        m_acWeaponFire[5] = SoundManager.Instance.LoadAudioClip("Sound/weapon/shot_rifle"); // 무기 발사음
        m_acWeaponFire[6] = SoundManager.Instance.LoadAudioClip("Sound/weapon/shot_rifle"); // 무기 발사음

        // Same indexing as the fire sounds; index 2 onward share one reload clip.
        m_acWeaponReload[0] = SoundManager.Instance.LoadAudioClip("Sound/weapon/reload_pistol"); // 무기 장전음
        m_acWeaponReload[1] = SoundManager.Instance.LoadAudioClip("Sound/weapon/reload_shotgun"); // 무기 장전음
        m_acWeaponReload[2] = SoundManager.Instance.LoadAudioClip("Sound/weapon/reload_Asualt_Sniper_Rifle"); // 무기 장전음
        m_acWeaponReload[3] = SoundManager.Instance.LoadAudioClip("Sound/weapon/reload_Asualt_Sniper_Rifle"); // 무기 장전음
        m_acWeaponReload[4] = SoundManager.Instance.LoadAudioClip("Sound/weapon/reload_Asualt_Sniper_Rifle"); // 무기 장전음
        m_acWeaponReload[5] = SoundManager.Instance.LoadAudioClip("Sound/weapon/reload_Asualt_Sniper_Rifle"); // 무기 장전음
        m_acWeaponReload[6] = SoundManager.Instance.LoadAudioClip("Sound/weapon/reload_Asualt_Sniper_Rifle"); // 무기 장전음

        m_acSwing[0] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_swing_1");
        m_acSwing[1] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_swing_2");
        m_acSwing[2] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_swing_3");
        m_acSwing[3] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_swing_4");
    }

    /// <summary>
    /// Tiers are tested from lowest up with &lt;=, so the first tier the setting fits decides.
    /// Lower tiers turn off vignette, bloom and SSAO on this camera and cap the resolution. The cap
    /// applies only when width and height both exceed it, and it sets bChangeResolution. For
    /// example, 1920×1080 on MEDIUM becomes 1024×600.
    /// </summary>
    void InitGraphicsOption()
    {
        int nWidth = DataManager.Instance.m_Resolution.nWidth;
        int nHeight = DataManager.Instance.m_Resolution.nHeight;

        VignetteAndChromaticAberration cameraVC = GetComponent<VignetteAndChromaticAberration>();
        BloomAndFlares cameraBF = GetComponent<BloomAndFlares>();
        ScreenSpaceAmbientOcclusion cameraSAO = GetComponent<ScreenSpaceAmbientOcclusion>();
        Light dir = GameObject.Find("Directional light").GetComponent<Light>();

        // LOW disables all three post effects and caps at 640×360.
        if (DataManager.Instance.GetAccount().m_nGraphics <= (int)eGraphicsOption.LOW)
        {
            if (cameraVC)
                cameraVC.enabled = false;

            if (cameraBF)
                cameraBF.enabled = false;

            if (cameraSAO)
                cameraSAO.enabled = false;

            if (nWidth > 640 && nHeight > 360)
            {
                Screen.SetResolution(640, 360, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= (int)eGraphicsOption.MEDIUM_LOW)
        {
            if (cameraBF)
                cameraBF.enabled = false;

            if (cameraSAO)
                cameraSAO.enabled = false;

            if (nWidth > 800 && nHeight > 480)
            {
                Screen.SetResolution(800, 480, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= (int)eGraphicsOption.MEDIUM)
        {
            if (cameraBF)
                cameraBF.enabled = false;

            if (cameraSAO)
                cameraSAO.enabled = false;

            if (nWidth > 1024 && nHeight > 600)
            {
                Screen.SetResolution(1024, 600, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= (int)eGraphicsOption.NORMAL)
        {
            if (cameraSAO)
                cameraSAO.enabled = false;

            if (nWidth > 1024 && nHeight > 600)
            {
                Screen.SetResolution(1024, 600, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else
        {
            if (nWidth > 1280 && nHeight > 720)
            {
                Screen.SetResolution(1280, 720, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
    }

    /// <summary>
    /// Zeroes the stage counters shared on DataManager, hides every result widget at its starting
    /// scale, and sets the exp bar to the player's current progress. The popup then opens from this
    /// state.
    /// </summary>
    void InitResult()
    {
        // 변수 초기화 //------------------------------

        m_bResult = false;
        m_bResultPopup = false;
        m_fResultOpenCount = 0.0f;
        m_fResultScore = 0.0f;
        m_fResultExp = 0.0f;
        m_fResultExpGauge = 0.0f;
        m_fResultGold = 0.0f;

        // These shared counters are filled by other game objects during play and read back by
        // SetResult and UpdateResult.
        DataManager.Instance.m_nScore = 0;
        DataManager.Instance.m_nExp = 0;
        DataManager.Instance.m_nGold = 0;
        DataManager.Instance.m_nFreeCash = 0;
        DataManager.Instance.m_nZombieCount = 0;
        DataManager.Instance.m_nKillZombie = 0;
        DataManager.Instance.m_nHitZombie = 0;
        DataManager.Instance.m_nFireCount = 0;
        DataManager.Instance.m_nCombo = 0;
        DataManager.Instance.m_nMaxCombo = 0;
        DataManager.Instance.m_fComboFlagCount = 0.0f;
        DataManager.Instance.m_bComboFlag = false;
        DataManager.Instance.m_bResult = false;

        // Restores the 2.5× starting size used by the shrink animation in UpdateResult.
        m_fResultStar1Scale = 2.5f;
        m_fResultStar2Scale = 2.5f;
        m_fResultStar3Scale = 2.5f;
        m_nResultStarCount = 0;
        m_fResultTextScale = 2.5f;

        // 결과창 UI 초기화 //------------------------------

        m_sprResultText.enabled = false;
        m_sprResultStar1.enabled = false;
        m_sprResultStar2.enabled = false;
        m_sprResultStar3.enabled = false;

        m_sprResultCheck1.enabled = false;
        m_sprResultCheck2.enabled = false;
        m_sprResultCheck3.enabled = false;
        m_sprResultCheck4.enabled = false;

        m_lbResultLv.text = string.Empty;
        m_lbResultExpReward.text = string.Empty;
        m_lbResultGoldReward.text = string.Empty;
        m_lbResultScoreReward.text = string.Empty;

        m_sprResultText.transform.localScale = new Vector3(m_fResultTextScale, m_fResultTextScale, 1.0f);
        m_sprResultStar1.transform.localScale = new Vector3(m_fResultStar1Scale, m_fResultStar1Scale, 1.0f);
        m_sprResultStar2.transform.localScale = new Vector3(m_fResultStar2Scale, m_fResultStar2Scale, 1.0f);
        m_sprResultStar3.transform.localScale = new Vector3(m_fResultStar3Scale, m_fResultStar3Scale, 1.0f);

        // Fill is progress within the current level. Level 1 measures from zero, levels 2–29
        // measure between the previous and next threshold, and level 30+ shows full. For example,
        // thresholds 600 and 1000 with 800 exp give (800-600)/(1000-600) = 0.5.
        int nLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
        float fNextLvEXP = DataManager.Instance.GetAccount().GetMaxExp(nLevel);
        float fCurrEXP = DataManager.Instance.GetAccount().GetPlayer().GetExp();
        // Saved so UpdateResult can add the counted stage exp to a fixed base instead of adding it
        // again every frame.
        m_nStartExp = DataManager.Instance.GetAccount().GetPlayer().GetExp();

        if (nLevel <= 1)
            m_sprResultExp.fillAmount = fCurrEXP / fNextLvEXP;
        else if (nLevel < 30)
        {
            float fPrevLvEXP = DataManager.Instance.GetAccount().GetMaxExp(nLevel - 1);
            m_sprResultExp.fillAmount = (fCurrEXP - fPrevLvEXP) / (fNextLvEXP - fPrevLvEXP);
        }
        else
            m_sprResultExp.fillAmount = 1;

        m_objResultPopup.SetActive(false);
    }

    /// <summary>
    /// Day stages run the countdown at double rate from 600, so it ends after 300 real seconds, and
    /// the clock starts at 600 (shown as 10:00). Night stages count 300 at normal rate, also 300 s,
    /// with the clock starting at 120. Both show a 300 s play timer.
    /// </summary>
    void InitStageTimer()
    {
        m_fTimeSecPoint = 0.0f;

        if (DataManager.Instance.m_bNight == false)
        {
            m_fTimerRate = 2.0f;
            m_fTimerPlayCount = 600.0f;
            m_fTimerPlayTimer = 600.0f;
            m_fPlayTimer = 300.0f;

            m_sprNight.enabled = false;
            m_sprDayOverBG.enabled = false;
        }
        else if (DataManager.Instance.m_bNight == true)
        {
            m_fTimerRate = 1.0f;
            m_fTimerPlayCount = 300.0f;
            m_fTimerPlayTimer = 120.0f;
            m_fPlayTimer = 300.0f;

            m_sprNight.enabled = true;
            m_sprDayOverBG.enabled = true;
        }
    }

    /// <summary>
    /// Hides the combo, mission message, pause menu and message box so they appear only when their
    /// update logic turns them on.
    /// </summary>
    void InitPlayUI()
    {
        m_lbInstanceMessage.enabled = false;
        m_fInstanceMessageTime = 0.0f;

        m_sprComboText.enabled = false;
        m_sprComboCount10.enabled = false;
        m_sprComboCount1.enabled = false;

        m_objPauseMenu.SetActive(false);
        m_bPauseEnable = false;

        InitMessageBox();
    }

    /// <summary>
    /// Hides the box and all three buttons. SetMessageBox later turns on only the buttons its type
    /// needs.
    /// </summary>
    void InitMessageBox()
    {
        m_objMessageBox.SetActive(false);
        m_ibMessageNo.gameObject.SetActive(false);
        m_ibMessageYes.gameObject.SetActive(false);
        m_ibMessageOK.gameObject.SetActive(false);
        m_lbMessage.enabled = false;
    }

    /// <summary>
    /// Shows a combo of at most 99 as two digit sprites at the given alpha; bEnable false hides all
    /// three. For example, 47 gives "text_combo_4" and "text_combo_7", and 120 is shown as 99.
    /// </summary>
    void SetCombo(int nCombo, float fAlpha, bool bEnable = true)
    {
        if (nCombo >= 100)
            nCombo = 99;

        m_sprComboText.enabled = bEnable;
        m_sprComboCount10.enabled = bEnable;
        m_sprComboCount1.enabled = bEnable;

        m_sprComboText.color = new Color(255.0f, 255.0f, 255.0f, fAlpha);
        m_sprComboCount10.color = new Color(255.0f, 255.0f, 255.0f, fAlpha);
        m_sprComboCount1.color = new Color(255.0f, 255.0f, 255.0f, fAlpha);

        int nCombo10 = nCombo / 10;
        int nCombo1 = nCombo - (nCombo10 * 10);

        m_sprComboCount10.spriteName = "text_combo_" + nCombo10.ToString();
        m_sprComboCount1.spriteName = "text_combo_" + nCombo1.ToString();
    }

    /// <summary>
    /// One-shot end of stage. On day 25 or later with the player alive it pays out, unlocks the
    /// next stage, saves and loads the ending scene at once. Otherwise it works out the hit rate,
    /// kill ratio and star count for UpdateResult to animate.
    /// </summary>
    void SetResult(bool bEnable)
    {
        // Ignores repeat calls. Update calls this every frame while the player is dead.
        if (m_bResult == true)
            return;

        float fStarScore = 0;

        // Set before the ending branch too, so the stage stops updating during the scene load.
        m_bResult = bEnable;
        DataManager.Instance.m_bResult = bEnable;

        // Score 골드 무기치 계산
        if (DataManager.Instance.m_nDay >= 25 && m_objPlayer.GetComponent<PlayerControl>().GetHP() > 0)
        {
            // Gold and free cash earned this stage go to the account, then the server is told the
            // amounts (type 0 for gold, type 2 for free cash).
            DataManager.Instance.GetAccount().AddGold(DataManager.Instance.m_nGold);
            DataManager.Instance.GetAccount().AddFreeCash(DataManager.Instance.m_nFreeCash);

            PHP.Instance.SendPacket("http://game-server.example/l4d/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0" + "&money=" + DataManager.Instance.m_nGold.ToString());
            PHP.Instance.SendPacket("http://game-server.example/l4d/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=2" + "&money=" + DataManager.Instance.m_nFreeCash.ToString());

            if (DataManager.Instance.m_bNight == false)
            {
                // Unlocks the next day only when the stage played is the furthest one reached. For
                // example, account day 5 and stage day 5 gives 6, while replaying day 3 leaves it
                // at 5. The night branch does the same with m_nNight.
                if (DataManager.Instance.m_nDay >= DataManager.Instance.GetAccount().m_nDay)
                    DataManager.Instance.GetAccount().m_nDay += 1;

                PHP.Instance.SendPacket("http://game-server.example/l4d/updateStage.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0" + "&stage=" + DataManager.Instance.GetAccount().m_nDay.ToString());
            }
            else if (DataManager.Instance.m_bNight == true)
            {
                if (DataManager.Instance.m_nDay >= DataManager.Instance.GetAccount().m_nNight)
                    DataManager.Instance.GetAccount().m_nNight += 1;

                PHP.Instance.SendPacket("http://game-server.example/l4d/updateStage.php?id=" + DataManager.Instance.GetIdentifier() + "&type=1" + "&stage=" + DataManager.Instance.GetAccount().m_nNight.ToString());
            }

            // Copies the account into the save data and writes l4d.bin before the scene changes.
            DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
            DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), "l4d.bin");

            Application.LoadLevel("Ending_Airport");

            return;
        }

        // Stores the stage exp.
        m_fResultExpGauge = DataManager.Instance.m_nExp;

        if (m_bPlayerDead == false)
            m_objPlayer.SendMessage("AnimationPlay", "Idle");

        // Raised to 1 so a stage with no shots gives a hit rate of 0 instead of a division by
        // zero.
        if (DataManager.Instance.m_nFireCount <= 0)
            DataManager.Instance.m_nFireCount = 1;

        float fHitRate = (float)DataManager.Instance.m_nHitZombie / DataManager.Instance.m_nFireCount;
        // Kills divided by the zombie count kept on DataManager.
        float fZombieKill = (float)DataManager.Instance.m_nKillZombie / DataManager.Instance.m_nZombieCount;
        m_lbHitRate.text = "Hit Rate : " + ((int)(fHitRate * 100)).ToString() + "%";
        m_lbZombieKill.text = "Zombies Kills : " + DataManager.Instance.m_nKillZombie.ToString();
        m_lbCombo.text = "Max Combo : " + DataManager.Instance.m_nMaxCombo.ToString();

        // Star points are 0.5 for never dropping below 30% HP; 1 or 0.5 for a hit rate of at least
        // 0.7 or 0.5; 1 or 0.5 for a kill ratio of at least 0.6 or 0.4; 1, 0.5 or 0.3 for a max
        // combo of 70, 50 or 30; and 0.5 for surviving. The total is cut to a whole number. For
        // example, 0.5+0.5+1+0.3+0.5 = 2.8 gives 2 stars.
        if (m_bCritical == false)
        {
            fStarScore += 0.5f;
            m_sprResultCheck3.enabled = true;
        }

        if (fHitRate >= 0.7f)
        {
            fStarScore += 1;
            m_sprResultCheck2.enabled = true;
        }
        else if (fHitRate >= 0.5f)
            fStarScore += 0.5f;


        if (fZombieKill >= 0.6f)
        {
            fStarScore += 1;
            m_sprResultCheck4.enabled = true;
        }
        else if (fZombieKill >= 0.4f)
            fStarScore += 0.5f;


        if (DataManager.Instance.m_nMaxCombo >= 70)
            fStarScore += 1;
        else if (DataManager.Instance.m_nMaxCombo >= 50)
            fStarScore += 0.5f;
        else if (DataManager.Instance.m_nMaxCombo >= 30)
            fStarScore += 0.3f;

        // Death sets zero stars no matter what else was earned. The total can reach 4, but
        // UpdateResult draws at most three.
        if (m_objPlayer.GetComponent<PlayerControl>().GetHP() > 0)
        {
            fStarScore += 0.5f;
            m_nResultStarCount = (int)fStarScore;
            m_sprResultCheck1.enabled = true;
        }
        else
            m_nResultStarCount = 0;

        // Zero stars tint the popup frame dark red.
        if (m_nResultStarCount <= 0)
            m_sprResultPopup.color = new Color(128.0f / 255.0f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Fills the three item slot buttons from the player's equipped items. Consumables enable their
    /// button for one use, and a stamina item sets m_bHaveStaminaItem. Every other non-empty item
    /// has one stack used up at stage start, and is removed from the slot and inventory when its
    /// stack runs out. The account is saved after each non-empty slot.
    /// </summary>
    void SetEquipItem()
    {
        for (int i = 0; i < 3; i++)
        {
            m_ibItemSlot[i].isEnabled = false;
            m_sprItemSlotIcon[i].enabled = false;
            m_bItemTypeConsume[i] = false;
            m_nItemSlot[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nID;
            // An empty slot stays disabled and hidden and skips the save below.
            if (m_nItemSlot[i] <= 0)
                continue;

            m_sprItemSlotIcon[i].enabled = true;
            m_sprItemSlotIcon[i].spriteName = DataManager.Instance.GetItemData().GetPicture(m_nItemSlot[i]);

            if (DataManager.Instance.GetItemData().GetType(m_nItemSlot[i]) == ITEM_TYPE.e_CONSUME)
            {
                m_bItemTypeConsume[i] = true;
                m_ibItemSlot[i].isEnabled = true;
            }
            if (DataManager.Instance.GetItemData().GetType(m_nItemSlot[i]) == ITEM_TYPE.e_STAMINA)
            {
                m_bHaveStaminaItem = true;
            }
            // Consumables are charged when used, in OnPressItemSlot. Every other equipped item
            // costs one stack per stage start.
            if (m_bItemTypeConsume[i] == false)
            {
                DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nStack -= 1;

                if (DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nStack <= 0)
                {
                    DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nID = 0;
                    
                    // Clears every one of the 100 inventory entries holding this item id, not just
                    // the first.
                    for (int j = 0; j < 100; j++)
                    {
                        if (m_nItemSlot[i] == DataManager.Instance.GetAccount().m_InventoryItems[j].nID)
                        {
                            DataManager.Instance.GetAccount().m_InventoryItems[j].nID = 0;
                            DataManager.Instance.GetAccount().m_InventoryItems[j].nStack = 0;
                            DataManager.Instance.GetAccount().m_InventoryItems[j].nChar = 0;
                            DataManager.Instance.GetAccount().m_InventoryItems[j].nEquipedSlot = 0;
                            DataManager.Instance.GetAccount().m_InventoryItems[j].bNew = false;
                        }
                    }
                }
            }
            DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
            DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), "l4d.bin");
        }
    }

    void SetPunch()
    {
        m_bPunch = false;
        m_fPunchTime = 0;

    }

    /// <summary>
    /// Computes all three weapon records. The items with ids 1201–1203 add their gauge values to
    /// every weapon's magazine count. Each weapon type has a matching item id whose gauge adds a
    /// percent of damage, and one character slot per type gets a flat 5% bonus. The weapon level
    /// then scales bullets, reload, refire, damage, accuracy and critical chance.
    /// </summary>
    void SetEquipWeapon()
    {
        int[] nEquipItemId = new int[3];
        int nAddMagazine = 0;

        for (int i = 0; i < 3; i++)
        {
            nEquipItemId[i] = DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[i].nID;
        }

        // These checks stack: every listed id that is equipped adds its gauge, whatever slot it
        // sits in.
        if (nEquipItemId[0] == 1201 || nEquipItemId[1] == 1201 || nEquipItemId[2] == 1201)
        {
            nAddMagazine += DataManager.Instance.GetItemData().GetGauge(1201);
        }
        if (nEquipItemId[0] == 1202 || nEquipItemId[1] == 1202 || nEquipItemId[2] == 1202)
        {
            nAddMagazine += DataManager.Instance.GetItemData().GetGauge(1202);
        }
        if (nEquipItemId[0] == 1203 || nEquipItemId[1] == 1203 || nEquipItemId[2] == 1203)
        {
            nAddMagazine += DataManager.Instance.GetItemData().GetGauge(1203);
        }

        for (int i = 0; i < 3; i++)
        {
            int nWeaponId = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nID;
            int nLevel = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nLevel;
            float fDamage = 1.0f;
            float fDamageAdd = 1.0f;
            WEAPON_TYPE eType = DataManager.Instance.GetWeaponData().GetType(nWeaponId);

            // The gauge is a percent, so gauge 20 gives fDamage (100+20)×0.01 = 1.2. Character
            // slot 0 gets 5% extra with the AK47 and M4, slot 1 with the UZI, slot 3 with the
            // shotgun and slot 2 with rifles and sniper rifles.
            if (eType == WEAPON_TYPE.e_AK47)
            {
                if (nEquipItemId[0] == 1001 || nEquipItemId[1] == 1001 || nEquipItemId[2] == 1001)
                {
                    fDamage = (100 + DataManager.Instance.GetItemData().GetGauge(1001)) * 0.01f;
                }
                if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 0)
                {
                    fDamageAdd = 1.05f;
                }
            }
            else if (eType == WEAPON_TYPE.e_M4)
            {
                if (nEquipItemId[0] == 1002 || nEquipItemId[1] == 1002 || nEquipItemId[2] == 1002)
                {
                    fDamage = (100 + DataManager.Instance.GetItemData().GetGauge(1002)) * 0.01f;
                }
                if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 0)
                {
                    fDamageAdd = 1.05f;
                }
            }
            else if (eType == WEAPON_TYPE.e_UZI)
            {
                if (nEquipItemId[0] == 1003 || nEquipItemId[1] == 1003 || nEquipItemId[2] == 1003)
                {
                    fDamage = (100 + DataManager.Instance.GetItemData().GetGauge(1003)) * 0.01f;
                }
                if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 1)
                {
                    fDamageAdd = 1.05f;
                }
            }
            else if (eType == WEAPON_TYPE.e_SHOTGUN)
            {
                if (nEquipItemId[0] == 1004 || nEquipItemId[1] == 1004 || nEquipItemId[2] == 1004)
                {
                    fDamage = (100 + DataManager.Instance.GetItemData().GetGauge(1004)) * 0.01f;
                }
                if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 3)
                {
                    fDamageAdd = 1.05f;
                }
            }
            else if (eType == WEAPON_TYPE.e_RIPLE || eType == WEAPON_TYPE.e_SNIPER)
            {
                if (nEquipItemId[0] == 1005 || nEquipItemId[1] == 1005 || nEquipItemId[2] == 1005)
                {
                    fDamage = (100 + DataManager.Instance.GetItemData().GetGauge(1005)) * 0.01f;
                }
                if (DataManager.Instance.GetAccount().m_nCharSelectSlot == 2)
                {
                    fDamageAdd = 1.05f;
                }
            }

            m_stWeapon[i].nID = nWeaponId; // 무기 넘버
            m_stWeapon[i].nLevel = nLevel; // 무기 레벨
            m_stWeapon[i].strName = DataManager.Instance.GetWeaponData().GetName(nWeaponId); // 무기 이름
            m_stWeapon[i].strPicture = DataManager.Instance.GetWeaponData().GetPicture(nWeaponId); // 무기 그림
            m_stWeapon[i].nDurability = DataManager.Instance.GetAccount().GetPlayer().m_EquipWeapon[i].nDurability; // 무기 내구도
            // Bullets per clip grow 10% per level above 1 and are cut to a whole number. For
            // example, base 30 at level 3 gives 30×1.2 = 36.
            m_stWeapon[i].nBullet = (int)(DataManager.Instance.GetWeaponData().GetBullet(nWeaponId) * (1 + ((nLevel - 1) * 0.1f))); // 총알
            m_stWeapon[i].nMagazine = DataManager.Instance.GetWeaponData().GetMagazine(nWeaponId) + nAddMagazine; // 탄창
            // Reload and refire times shrink 5% per level above 1, so level 5 uses 0.8× the base
            // times.
            m_stWeapon[i].fReload = DataManager.Instance.GetWeaponData().GetReload(nWeaponId) * (1 - ((nLevel - 1) * 0.05f)); // 장전속도
            m_stWeapon[i].fRefire = DataManager.Instance.GetWeaponData().GetRefire(nWeaponId) * (1 - ((nLevel - 1) * 0.05f)); // 연사속도   
            // Base damage × character bonus × item bonus × 0.9 × (1 + 5% per level above 1), cut
            // to a whole number. For example, 100 × 1.05 × 1.2 × 0.9 × 1.1 = 124.74 gives 124.
            m_stWeapon[i].nDamage = (int)(DataManager.Instance.GetWeaponData().GetDamage(nWeaponId) * fDamageAdd * fDamage * 0.9f * (1 + ((nLevel - 1) * 0.05f))); // 공격력
            // Accuracy gains 1 point and critical chance 0.5 points per level above 1.
            m_stWeapon[i].nAccurate = DataManager.Instance.GetWeaponData().GetAccurate(nWeaponId) + (nLevel - 1); // 명중률
            m_stWeapon[i].fCritical = DataManager.Instance.GetWeaponData().GetCritical(nWeaponId) + (nLevel - 1) * 0.5f; // 치명타 //
            m_stWeapon[i].nDamageRange = DataManager.Instance.GetWeaponData().GetDamageRange(nWeaponId); // 데미지 범위 //
            m_stWeapon[i].eType = eType; // 타입
        }
    }

    /// <summary>
    /// Makes slot nSlot the live weapon. It copies the slot's timings and stats, cancels any reload
    /// in progress, swaps the HUD picture and moves the muzzle point. On the first load it fills
    /// ammo for all slots; otherwise it tells PlayerControl to show the weapon.
    /// </summary>
    void SetWeapon(int nSlot, bool WeaponView = true, bool bFirstLoad = false)
    {
        // 무기 Status 변수 삽입
        // GameControl 변수
        m_fReFire = m_stWeapon[nSlot].fRefire;
        m_fReFireTime = 0.0f;
        m_bReFire = true;
        m_fReload = m_stWeapon[nSlot].fReload;
        m_fReloadTime = 0.0f;
        // A reload in progress is dropped here without refilling the clip.
        m_bReload = false;
        m_lbReload.enabled = m_bReload;
        m_sprReload.enabled = m_bReload;
        m_nAccurate = m_stWeapon[nSlot].nAccurate;
        m_fCritical = m_stWeapon[nSlot].fCritical;
        m_eWeaponType = m_stWeapon[nSlot].eType;

        // UI Update
        m_sprGunPic.spriteName = "Gun_" + m_stWeapon[nSlot].strPicture;

        // Weapon types outside these seven leave the fire point where it was.
        if (m_eWeaponType == WEAPON_TYPE.e_PISTOL)
            m_objGunfirePosition.localPosition = m_FirePosition.PistolPos;
        else if (m_eWeaponType == WEAPON_TYPE.e_SHOTGUN)
            m_objGunfirePosition.localPosition = m_FirePosition.ShotgunPos;
        else if (m_eWeaponType == WEAPON_TYPE.e_M4)
            m_objGunfirePosition.localPosition = m_FirePosition.M4Pos;
        else if (m_eWeaponType == WEAPON_TYPE.e_AK47)
            m_objGunfirePosition.localPosition = m_FirePosition.AK47Pos;
        else if (m_eWeaponType == WEAPON_TYPE.e_UZI)
            m_objGunfirePosition.localPosition = m_FirePosition.UZIPos;
        else if (m_eWeaponType == WEAPON_TYPE.e_RIPLE)
            m_objGunfirePosition.localPosition = m_FirePosition.RiflePos;
        else if (m_eWeaponType == WEAPON_TYPE.e_SNIPER)
            m_objGunfirePosition.localPosition = m_FirePosition.SniperPos;

        if (bFirstLoad == false)
        {
            m_objPlayer.GetComponent<PlayerControl>().SetWeapon(m_eWeaponType, WeaponView);
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                // Magazines are the weapon's count (including item bonuses) plus the player's
                // per-slot extra. The reserve is bullets per clip times magazines, with the loaded
                // clip counted apart from it. For example, 12 bullets and 3 magazines give a full
                // clip of 12 and a reserve of 36.
                m_stWeapon[i].nCurrMagazine = m_stWeapon[i].nMagazine + DataManager.Instance.GetAccount().GetPlayer().GetAddMagazine(i);
                m_stWeapon[i].nCurrBullet = m_stWeapon[i].nBullet;
                m_nLeftBullet[i] = m_stWeapon[i].nCurrBullet * m_stWeapon[i].nCurrMagazine;
            }
        }
    }

    /// <summary>
    /// Rolls the damage of one shot and stores it on the player with SetAttack. The weapon damage
    /// moves up or down, with even odds, by a random percent below nDamageRange, then doubles when
    /// a 0–99 roll falls under the critical chance. For example, 100 damage with a roll of 4 on the
    /// down side gives 96, or 192 on a critical.
    /// </summary>
    void SetPlayerToMonsterDamage(int nWeaponSlot)
    {
        float fDamage = 0;
        float fAttack = m_stWeapon[nWeaponSlot].nDamage;
        // The integer overload excludes its upper bound, so a range of 10 varies damage by 0–9
        // percent.
        float fRange = Random.Range(0, m_stWeapon[nWeaponSlot].nDamageRange);
        if (Random.Range(0, 2) == 0)
        {
            fDamage = fAttack + (fAttack * fRange / 100);
        }
        else
        {
            fDamage = fAttack - (fAttack * fRange / 100);
        }

        int nRandom = Random.Range(0, 100);
        if (nRandom < m_fCritical)
        {
            fDamage *= 2;
        }

        DataManager.Instance.GetAccount().GetPlayer().SetAttack((int)fDamage);
    }

    /// <summary>
    /// Builds a prefab name from one of 7 bodies and 3 colours and picks one of the player's four
    /// facing directions. A zombie is spawned 24 units that way only when a raycast of the same
    /// length hits nothing; otherwise this call spawns nothing. Day-over, night and car alarm
    /// states are passed on to the new zombie.
    /// </summary>
    private void SpawnMonster()
    {
        string strNameBody = string.Empty;
        string strNameColor = string.Empty;
        int nRandomBody = Random.Range(0, 7);
        int nRandomColor = Random.Range(0, 3);

        if (nRandomBody == 0)
            strNameBody = "SimpleZombies_01";
        else if (nRandomBody == 1)
            strNameBody = "SimpleZombies_02";
        else if (nRandomBody == 2)
            strNameBody = "SimpleZombies_03";
        else if (nRandomBody == 3)
            strNameBody = "SimpleZombies_Punk";
        else if (nRandomBody == 4)
            strNameBody = "SimpleZombies_BusinessMan";
        else if (nRandomBody == 5)
            strNameBody = "SimpleZombies_Sherif";
        else if (nRandomBody == 6)
            strNameBody = "SimpleZombies_Police";

        if (nRandomColor == 0)
            strNameColor = "_Blue";
        else if (nRandomColor == 1)
            strNameColor = "_Green";
        else if (nRandomColor == 2)
            strNameColor = "_Grey";

        // Every branch below replaces this starting value.
        Vector3 vecMonsterDir = m_objPlayer.transform.position;
        int nRandomDir = Random.Range(0, 4);
        if (nRandomDir == 0)
            vecMonsterDir = m_objPlayer.transform.forward;
        else if (nRandomDir == 1)
            vecMonsterDir = -m_objPlayer.transform.forward;
        else if (nRandomDir == 2)
            vecMonsterDir = m_objPlayer.transform.right;
        else if (nRandomDir == 3)
            vecMonsterDir = -m_objPlayer.transform.right;

        // The ray keeps zombies from spawning inside or behind walls within 24 units.
        if (Physics.Raycast(m_objPlayer.transform.position, vecMonsterDir, 24.0f) == false)
        {
            GameObject objMonster = Instantiate(Resources.Load("Monster/" + strNameBody + strNameColor)) as GameObject;
            objMonster.transform.position = m_objPlayer.transform.position + (vecMonsterDir * 24.0f);

            if (m_bDayOver == true)
            {
                objMonster.GetComponent<ZombieManager>().SetDayOverEvent(true);
            }
            if (DataManager.Instance.m_bNight == true)
            {
                objMonster.GetComponent<ZombieManager>().SetNightEvent(true);
            }
            if (DataManager.Instance.m_bVehicleAlarmEvent == true)
            {
                objMonster.GetComponent<ZombieManager>().SetAlarmEvent(true);
            }
        }
    }

    /// <summary>
    /// Refreshes the death state, starts the result when the player is dead, then runs every
    /// subsystem in a fixed order each frame.
    /// </summary>
    private void Update()
    {
        m_bPlayerDead = m_objPlayer.GetComponent<PlayerControl>().IsDead();

        if (m_bPlayerDead == true)
        {
            SetResult(true);
        }

        // Records the camera's local Z once, only when this object's root is tagged "Player".
        if (m_bPunchCameraInit == false)
        {
            if (transform.root.tag == "Player")
            {
                m_fPunchCameraPosZ = Camera.main.transform.localPosition.z;
                m_bPunchCameraInit = true;
            }
        }

        // UpdateFire runs before UpdateAction, so a reload or cooldown that finishes this frame
        // can allow a shot in the same frame. ControlPlayer runs after UpdateAction, so new input
        // takes effect on the next frame. The camera follows after movement.
        UpdateHP();
        UpdateFire();
        UpdateAction();
        UpdateSpawnMonster();
        UpdateAutoSpawnMonster();
        ControlPlayer();
        ControlCamera();
        UpdateResult();
        UpdateStageTimer();
        UpdateCombo();
        UpdateInstanceMessage();
        UpdateMessageBox();
        UpdateCarAlarmEvent();
    }

    /// <summary>
    /// Boxes without buttons close by themselves after 2 seconds. Yes/no and OK boxes stay until a
    /// button is pressed.
    /// </summary>
    private void UpdateMessageBox()
    {
        if (m_eMessageBoxType == MessageBoxType.e_Disable)
        {
            if (m_lbMessage.enabled == true)
            {
                m_fMessageTime += Time.deltaTime;
                if (m_fMessageTime > 2.0f)
                {
                    SetMessageBox(false);
                }
            }
        }
    }

    /// <summary>
    /// Hides the mission message 5 seconds after SetInstanceMessage last showed it.
    /// </summary>
    private void UpdateInstanceMessage()
    {
        if (m_lbInstanceMessage.enabled == false)
            return;

        m_fInstanceMessageTime += Time.deltaTime;

        if (m_fInstanceMessageTime > 5.0f)
        {
            m_fInstanceMessageTime = 0.0f;
            m_lbInstanceMessage.enabled = false;
        }
    }

    /// <summary>
    /// By day, zombies keep coming only after the day-over point, one attempt per second. At night
    /// they come all stage, one attempt every 1.5 s. Resetting to zero drops any leftover time.
    /// </summary>
    private void UpdateAutoSpawnMonster()
    {
        if (m_bResult == true)
            return;

        if (DataManager.Instance.m_bNight == false)
        {
            if (m_bDayOver == true)
            {
                m_fAutoMonsterSpawnCount += Time.deltaTime;

                if (m_fAutoMonsterSpawnCount >= 1.0f)
                {
                    m_fAutoMonsterSpawnCount = 0.0f;
                    SpawnMonster();
                }
            }
        }
        else if (DataManager.Instance.m_bNight == true)
        {
            m_fAutoMonsterSpawnCount += Time.deltaTime;

            if (m_fAutoMonsterSpawnCount >= 1.5f)
            {
                m_fAutoMonsterSpawnCount = 0.0f;
                SpawnMonster();
            }
        }
    }

    /// <summary>
    /// Runs the car alarm, which is started elsewhere through DataManager's flag. For 5 s, zombies
    /// are spawned inside short windows near each half second, with falling odds. The check runs
    /// every frame inside a window, so the number of spawns grows with frame rate. For example, the
    /// 0.3–0.5 s window is about 12 frames at 60 fps.
    /// </summary>
    private void UpdateCarAlarmEvent()
    {
        if (m_bResult == true)
            return;

        if (DataManager.Instance.m_bVehicleAlarmEvent == false)
            return;

        m_fCarAlarmTime += Time.deltaTime;

        // The event ends after 5 s. Its clock is reset first, so the rest of this frame falls into
        // the first, empty window.
        if (m_fCarAlarmTime > 5.0f)
        {
            m_fCarAlarmTime = 0.0f;
            DataManager.Instance.m_bVehicleAlarmEvent = false;
        }

        if (m_fCarAlarmTime <= 0.3f)
        {
        }
        else if (m_fCarAlarmTime <= 0.5f)
        {
            SpawnMonster();
        }
        else if (m_fCarAlarmTime <= 0.9f)
        {
        }
        else if (m_fCarAlarmTime <= 1.0f)
        {
            // Random.Range(0, 10) <= 8 passes 9 times in 10. Later windows lower the limit, down
            // to 4 in 10.
            if (Random.Range(0, 10) <= 8)
                SpawnMonster();
        }

        else if (m_fCarAlarmTime <= 1.4f)
        {

        }
        else if (m_fCarAlarmTime <= 1.5f)
        {
            if (Random.Range(0, 10) <= 7)
                SpawnMonster();
        }

        else if (m_fCarAlarmTime <= 1.9f)
        {
        }
        else if (m_fCarAlarmTime <= 2.0f)
        {
            if (Random.Range(0, 10) <= 6)
                SpawnMonster();
        }

        else if (m_fCarAlarmTime <= 2.4f)
        {
        }
        else if (m_fCarAlarmTime <= 2.5f)
        {
            if (Random.Range(0, 10) <= 5)
                SpawnMonster();
        }

        else if (m_fCarAlarmTime <= 2.9f)
        {
        }
        else if (m_fCarAlarmTime <= 3.0f)
        {
            if (Random.Range(0, 10) <= 4)
                SpawnMonster();
        }

        else if (m_fCarAlarmTime <= 3.4f)
        {
        }
        else if (m_fCarAlarmTime <= 3.5f)
        {
            if (Random.Range(0, 10) <= 4)
                SpawnMonster();
        }

        else if (m_fCarAlarmTime <= 3.9f)
        {
        }
        else if (m_fCarAlarmTime <= 4.0f)
        {
            if (Random.Range(0, 10) <= 3)
                SpawnMonster();
        }

        else if (m_fCarAlarmTime <= 4.4f)
        {
        }
        else if (m_fCarAlarmTime <= 4.5f)
        {
            if (Random.Range(0, 10) <= 3)
                SpawnMonster();
        }

        else if (m_fCarAlarmTime <= 4.9f)
        {
        }
        else if (m_fCarAlarmTime <= 5.0f)
        {
            if (Random.Range(0, 10) <= 3)
                SpawnMonster();
        }
    }

    /// <summary>
    /// Shows a mission message for 5 seconds, restarting the timer when a new message replaces the
    /// old one.
    /// </summary>
    public void SetInstanceMessage(string strMessage)
    {
        m_lbInstanceMessage.enabled = true;
        m_fInstanceMessageTime = 0.0f;
        m_lbInstanceMessage.text = strMessage;
    }

    /// <summary>
    /// Stages the result screen. For 2 s nothing happens. Next the popup opens with its sound. Then
    /// score, gold and exp roll up, and the exp bar and level are updated live. Once every counter
    /// reaches its total, the stars and the result text shrink into place one after another.
    /// </summary>
    private void UpdateResult()
    {
        if (m_bResult == false)
            return;

        m_fResultOpenCount += Time.deltaTime;

        if (m_fResultOpenCount < 2.0f)
            return;
        else if (m_fResultOpenCount < 2.2f || m_bResultPopup == false)
        {
            // Plays the success or failure sting plus its clip, only on the frame the popup first
            // opens.
            if (m_bResultPopup == false)
            {
                SoundManager.Instance.PlayResultSound(!m_bPlayerDead);

                if (m_bPlayerDead == false)
                    SoundManager.Instance.PlayAudioClip(m_acResult[0], 10.0f, false);
                else
                    SoundManager.Instance.PlayAudioClip(m_acResult[1], 10.0f, false);
            }

            // The minimap camera is turned off once the popup is open.
            m_MiniMapCamera.enabled = false;
            m_objResultPopup.SetActive(true);
            m_bResultPopup = true;
        }
        else if (m_fResultOpenCount >= 2.2f)
        {
            // All three counters rise 2000 per second, so a score of 5000 takes 2.5 s to finish.
            float fSpeed = Time.deltaTime * 2000.0f;

            m_fResultScore += fSpeed;
            if (m_fResultScore >= DataManager.Instance.m_nScore)
                m_fResultScore = DataManager.Instance.m_nScore;

            m_fResultGold += fSpeed;
            if (m_fResultGold >= DataManager.Instance.m_nGold)
                m_fResultGold = DataManager.Instance.m_nGold;

            m_fResultExp += fSpeed;
            if (m_fResultExp >= DataManager.Instance.m_nExp)
                m_fResultExp = DataManager.Instance.m_nExp;

            // Writes start exp plus counted exp to the player every frame, so level-ups happen
            // while the bar fills.
            DataManager.Instance.GetAccount().GetPlayer().SetExp(m_nStartExp + (int)m_fResultExp);

            int nLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
            float fNextLvEXP = DataManager.Instance.GetAccount().GetMaxExp(nLevel);
            float fCurrEXP = DataManager.Instance.GetAccount().GetPlayer().GetExp();

            if (nLevel <= 1)
            {
                m_sprResultExp.fillAmount = fCurrEXP / fNextLvEXP;
            }
            else if (nLevel < 30)
            {
                float fPrevLvEXP = DataManager.Instance.GetAccount().GetMaxExp(nLevel - 1);
                m_sprResultExp.fillAmount = (fCurrEXP - fPrevLvEXP) / (fNextLvEXP - fPrevLvEXP);
            }
            else
            {
                m_sprResultExp.fillAmount = 1;
            }

            // Reaching the next threshold caps exp at that threshold and raises the level by one.
            // The next frame writes the full sum again, so large rewards can gain one level per
            // frame.
            if (fCurrEXP >= fNextLvEXP)
            {
                DataManager.Instance.GetAccount().GetPlayer().SetExp((int)fNextLvEXP);
                DataManager.Instance.GetAccount().GetPlayer().SetLevel(nLevel + 1);
            }

            // Both labels show the level read before any level-up this frame.
            m_lbLevel.text = "Lv." + nLevel.ToString();
            m_lbResultLv.text = "Lv." + nLevel.ToString();
            m_lbResultExpReward.text = ((int)m_fResultExp).ToString();
            m_lbResultGoldReward.text = ((int)m_fResultGold).ToString();
            m_lbResultScoreReward.text = "StageScore : " + ((int)m_fResultScore).ToString();

            // The star sequence starts only after all three counters have finished.
            if ((int)m_fResultScore >= DataManager.Instance.m_nScore &&
                m_fResultGold >= DataManager.Instance.m_nGold &&
                m_fResultExp >= DataManager.Instance.m_nExp)
            {
                // With no stars, the result text appears at once with the "result_text_dead"
                // sprite.
                if (m_nResultStarCount >= 1)
                {
                    if (m_sprResultStar1.enabled == false)
                        m_sprResultStar1.enabled = true;
                }
                else
                {
                    if (m_sprResultText.enabled == false)
                        m_sprResultText.enabled = true;
                    m_sprResultText.spriteName = "result_text_dead";
                }

                // Star 1 shrinks to 1×. When it lands, star 2 appears if two stars were earned;
                // otherwise the result text does.
                if (m_sprResultStar1.enabled == true && m_fResultStar1Scale > 1)
                {
                    m_fResultStar1Scale -= Time.deltaTime * 5.0f;

                    if (m_fResultStar1Scale <= 1.0f)
                    {
                        m_fResultStar1Scale = 1.0f;

                        if (m_nResultStarCount >= 2)
                        {
                            if (m_sprResultStar2.enabled == false)
                                m_sprResultStar2.enabled = true;
                        }
                        else
                        {
                            if (m_sprResultText.enabled == false)
                                m_sprResultText.enabled = true;
                        }
                    }
                    m_sprResultStar1.transform.localScale = new Vector3(m_fResultStar1Scale, m_fResultStar1Scale, 1.0f);
                }

                // Star 2 lands, then shows star 3 or the result text.
                if (m_sprResultStar2.enabled == true && m_fResultStar2Scale > 1)
                {
                    m_fResultStar2Scale -= Time.deltaTime * 5.0f;

                    if (m_fResultStar2Scale <= 1.0f)
                    {
                        m_fResultStar2Scale = 1.0f;

                        if (m_nResultStarCount >= 3)
                        {
                            if (m_sprResultStar3.enabled == false)
                                m_sprResultStar3.enabled = true;
                        }
                        else
                        {
                            if (m_sprResultText.enabled == false)
                                m_sprResultText.enabled = true;
                        }
                    }

                    m_sprResultStar2.transform.localScale = new Vector3(m_fResultStar2Scale, m_fResultStar2Scale, 1.0f);
                }

                // Star 3 lands, then shows the result text.
                if (m_sprResultStar3.enabled == true && m_fResultStar3Scale > 1)
                {
                    m_fResultStar3Scale -= Time.deltaTime * 5.0f;

                    if (m_fResultStar3Scale <= 1.0f)
                    {
                        m_fResultStar3Scale = 1.0f;

                        if (m_sprResultText.enabled == false)
                            m_sprResultText.enabled = true;
                    }

                    m_sprResultStar3.transform.localScale = new Vector3(m_fResultStar3Scale, m_fResultStar3Scale, 1.0f);
                }

                // The text shrinks last and stops at 1×.
                if (m_sprResultText.enabled == true && m_fResultTextScale > 1)
                {
                    m_fResultTextScale -= Time.deltaTime * 5.0f;

                    if (m_fResultTextScale <= 1.0f)
                    {
                        m_fResultTextScale = 1.0f;
                    }

                    m_sprResultText.transform.localScale = new Vector3(m_fResultTextScale, m_fResultTextScale, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Advances the stage countdown, in-game clock and play timer, then updates the clock digits.
    /// It also handles the day-over phase, the night time-out and reaching the exit by day.
    /// </summary>
    private void UpdateStageTimer()
    {
        if (m_bResult == true)
            return;

        m_fTimerPlayCount -= Time.deltaTime * m_fTimerRate;
        // The clock climbs at 0.8 × the countdown rate: 1.6 per second by day and 0.8 at night.
        m_fTimerPlayTimer += Time.deltaTime * m_fTimerRate * 0.8f;
    
        m_fPlayTimer -= Time.deltaTime;

        if (m_fPlayTimer <= 0.0f)
            m_fPlayTimer = 0.0f;

        // By day, the first frame past zero drops the rate to 1, shows a clear black overlay,
        // spawns 3 zombies and plays the day-over sound. The overlay's alpha is then -count/16, so
        // at -8 it is 0.5. Below -16, which takes 16 s, the overlay goes fully black, 12 more
        // zombies spawn and the countdown is parked at 0. m_bDayOverBG stops any of this from
        // repeating.
        if (m_fTimerPlayCount <= 0.0f)
        {
            if (DataManager.Instance.m_bNight == false)
            {
                if (m_bDayOverBG == false)
                {
                    if (m_bDayOver == false)
                    {
                        m_fTimerRate = 1.0f;

                        m_sprDayOverBG.enabled = true;
                        m_sprDayOverBG.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);

                        for (int i = 0; i < 3; i++)
                            SpawnMonster();

                        SoundManager.Instance.PlayDayOverSound();
                    }

                    m_bDayOver = true;

                    float fAlpha = -m_fTimerPlayCount / 16.0f;
                    m_sprDayOverBG.color = new Color(0.0f, 0.0f, 0.0f, fAlpha);

                    if (m_fTimerPlayCount < -16.0f)
                    {
                        SoundManager.Instance.PlayDayOverBG();

                        m_bDayOverBG = true;
                        m_sprDayOverBG.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);

                        for (int i = 0; i < 12; i++)
                            SpawnMonster();

                        m_fTimerPlayCount = 0.0f;
                    }
                }
            }
            else if (DataManager.Instance.m_bNight == true)
            {
                // At night, outlasting the countdown ends the stage with the player alive.
                SetResult(true);
                m_fTimerPlayCount = 0.0f;
            }
        }

        // By day, the stage ends when PlayerControl reports contact with the exit.
        if (DataManager.Instance.m_bNight == false)
        {
            if (m_objPlayer.GetComponent<PlayerControl>().IsCollExit() == true)
            {
                SetResult(true);
            }
        }

        // Splits the day into two digits, so day 17 gives 1 and 7. Only two digits are shown.
        int nDay10 = DataManager.Instance.m_nDay / 10;
        int nDay01 = (DataManager.Instance.m_nDay - (nDay10 * 10));
        m_sprDay10.spriteName = "InGame_Timer_" + nDay10.ToString();
        m_sprDay01.spriteName = "InGame_Timer_" + nDay01.ToString();

        // Minutes of the clock go into the Hour sprites and seconds into the Min sprites. For
        // example, 754.3 gives 12 and 34, shown as 1,2 and 3,4.
        int nTimerMin = (int)(m_fTimerPlayTimer / 60);
        int nTimerHour10 = nTimerMin / 10;
        int nTimerHour01 = (nTimerMin - (nTimerHour10 * 10));
        m_sprHour10.spriteName = "InGame_Timer_" + nTimerHour10.ToString();
        m_sprHour01.spriteName = "InGame_Timer_" + nTimerHour01.ToString();


        int nTimerSec = (int)(m_fTimerPlayTimer % 60);
        int nTimerMin10 = nTimerSec / 10;
        int nTimerMin01 = (nTimerSec - (nTimerMin10 * 10));
        m_sprMin10.spriteName = "InGame_Timer_" + nTimerMin10.ToString();
        m_sprMin01.spriteName = "InGame_Timer_" + nTimerMin01.ToString();

        // The separator is shown for the first 0.5 s and hidden until 1 s, then the phase
        // restarts. The reset frame leaves the previous visibility.
        m_fTimeSecPoint += Time.deltaTime;

        if (m_fTimeSecPoint <= 0.5f)
        {
            m_sprSecPoint.enabled = true;
            m_lbPlayTimerPoint.enabled = true;
        }
        else if (m_fTimeSecPoint < 1.0f)
        {
            m_sprSecPoint.enabled = false;
            m_lbPlayTimerPoint.enabled = false;
        }
        else if (m_fTimeSecPoint >= 1.0f)
        {
            m_fTimeSecPoint = 0.0f;
        }

        nTimerMin = (int)(m_fPlayTimer / 60);
        nTimerSec = (int)(m_fPlayTimer % 60);

        m_lbPlayTimerMin.text = nTimerMin.ToString();
        // "D2" pads the seconds, so 65 s shows 1 and 05.
        m_lbPlayTimerSec.text = nTimerSec.ToString("D2"); // 두자리로 표시 60초 이상은 1분으로 표시
    }

    /// <summary>
    /// Mirrors HP and endurance on the sliders. At or below 0.1, the heartbeat overlay pulses
    /// between 0 and 1 at 1 per second with a sound at each peak and trough. Below 0.3 it pulses
    /// between 0 and 0.5 at half speed with a sound only at the peak. Above that it is hidden.
    /// Either warning marks the stage as critical.
    /// </summary>
    private void UpdateHP()
    {
        // Unity's object test, so this returns when the player does not exist.
        if (!m_objPlayer)
            return;

        m_sldHPBar.value = m_objPlayer.GetComponent<PlayerControl>().GetHP();
        m_sldEnduranceBar.value = m_objPlayer.GetComponent<PlayerControl>().GetEndurance();

        if (m_sldHPBar.value <= 0.1f)
        {
            m_bCritical = true;

            if (m_sprHeartBeat.enabled == false)
                m_sprHeartBeat.enabled = true;

            if (m_sprHeartBeat.enabled == true)
            {
                if (m_bHeartBeat == false)
                {
                    m_fHeartBeatTime += Time.deltaTime * 1.0f;

                    if (m_fHeartBeatTime >= 1.0f)
                    {
                        m_fHeartBeatTime = 1.0f;
                        m_bHeartBeat = true;

                        SoundManager.Instance.PlayAudioClip(m_acHeartBeat, 10.0f, false);
                    }
                }
                if (m_bHeartBeat == true)
                {
                    m_fHeartBeatTime -= Time.deltaTime * 1.0f;

                    if (m_fHeartBeatTime <= 0.0f)
                    {
                        m_fHeartBeatTime = 0.0f;
                        m_bHeartBeat = false;

                        SoundManager.Instance.PlayAudioClip(m_acHeartBeat, 10.0f, false);
                    }
                }
                m_sprHeartBeat.alpha = m_fHeartBeatTime;
            }
        }
        else if (m_sldHPBar.value < 0.3f)
        {
            m_bCritical = true;

            if (m_sprHeartBeat.enabled == false)
                m_sprHeartBeat.enabled = true;

            if (m_sprHeartBeat.enabled == true)
            {
                if (m_bHeartBeat == false)
                {
                    m_fHeartBeatTime += Time.deltaTime * 0.5f;

                    if (m_fHeartBeatTime >= 0.5f)
                    {
                        m_fHeartBeatTime = 0.5f;
                        m_bHeartBeat = true;

                        SoundManager.Instance.PlayAudioClip(m_acHeartBeat, false);
                    }
                }
                if (m_bHeartBeat == true)
                {
                    m_fHeartBeatTime -= Time.deltaTime * 0.5f;

                    if (m_fHeartBeatTime <= 0.0f)
                    {
                        m_fHeartBeatTime = 0.0f;
                        m_bHeartBeat = false;
                    }
                }
                m_sprHeartBeat.alpha = m_fHeartBeatTime;
            }
        }
        else
            m_sprHeartBeat.enabled = false;
    }

    /// <summary>
    /// Times the combo display after a hit raises DataManager's combo flag. Up to 0.7 s it is fully
    /// opaque, up to 1.2 s it fades with alpha (1.2 - t) × 2 (0.5 at t = 0.95), then it hides.
    /// After 1.5 s the combo drops to zero. Combos under 2 are not shown, and the timer pauses
    /// during a reload.
    /// </summary>
    private void UpdateCombo()
    {
        if (m_bResult == true)
            return;

        if (m_bReload == true)
            return;

        if (DataManager.Instance.m_bComboFlag == false)
            return;

        DataManager.Instance.m_fComboFlagCount += Time.deltaTime;

        if (DataManager.Instance.m_fComboFlagCount <= 1.2f)
        {
            if (DataManager.Instance.m_nCombo >= 2)
            {
                if (DataManager.Instance.m_fComboFlagCount <= 0.7f)
                    SetCombo(DataManager.Instance.m_nCombo, 1.0f);
                else
                    SetCombo(DataManager.Instance.m_nCombo, (1.2f - DataManager.Instance.m_fComboFlagCount) * 2.0f);
            }
        }
        else if (DataManager.Instance.m_fComboFlagCount > 1.2f)
        {
            if (m_sprComboText.enabled == true)
                SetCombo(0, 1.0f, false);
        }

        if (DataManager.Instance.m_fComboFlagCount > 1.5f)
        {
            DataManager.Instance.m_nCombo = 0;
            DataManager.Instance.m_fComboFlagCount = 0.0f;
            DataManager.Instance.m_bComboFlag = false;
        }
    }

    /// <summary>
    /// Counts down the refire cooldown, and finishes a reload once its time passes by moving
    /// bullets from the reserve into the clip.
    /// </summary>
    private void UpdateFire()
    {
        if (m_bResult == true)
            return;

        if (m_bPlayerDead == true)
            return;

        // 연사 //
        if (m_bReFire == false)
        {
            m_fReFireTime += Time.deltaTime;

            if (m_fReFireTime > m_fReFire)
            {
                m_fReFireTime = 0.0f;
                m_bReFire = true;
            }
        }

        // 장전 //
        if (m_bReload == true)
        {
            m_fReloadTime += Time.deltaTime;

            if (m_fReloadTime > m_fReload)
            {
                m_fReloadTime = 0.0f;

                m_bReload = false;

                m_lbReload.enabled = m_bReload;
                m_sprReload.enabled = m_bReload;

                // When the reserve covers the missing bullets, it gives exactly that many. For
                // example, a clip of 30 with 5 left and a reserve of 100 leaves 30 loaded and 75
                // in reserve. Otherwise the whole reserve goes in: 5 loaded plus 10 in reserve
                // becomes 15 and 0.
                if (m_nLeftBullet[m_nWeaponSelectSlot] >= (m_stWeapon[m_nWeaponSelectSlot].nBullet - m_stWeapon[m_nWeaponSelectSlot].nCurrBullet))
                {
                    m_nLeftBullet[m_nWeaponSelectSlot] -= (m_stWeapon[m_nWeaponSelectSlot].nBullet - m_stWeapon[m_nWeaponSelectSlot].nCurrBullet);
                    m_stWeapon[m_nWeaponSelectSlot].nCurrBullet = m_stWeapon[m_nWeaponSelectSlot].nBullet;
                }
                else if (m_stWeapon[m_nWeaponSelectSlot].nBullet >= (m_nLeftBullet[m_nWeaponSelectSlot] + m_stWeapon[m_nWeaponSelectSlot].nCurrBullet))
                {
                    m_stWeapon[m_nWeaponSelectSlot].nCurrBullet = m_nLeftBullet[m_nWeaponSelectSlot] + m_stWeapon[m_nWeaponSelectSlot].nCurrBullet;
                    m_nLeftBullet[m_nWeaponSelectSlot] = 0;
                }
                else
                {
                    m_nLeftBullet[m_nWeaponSelectSlot] -= m_stWeapon[m_nWeaponSelectSlot].nCurrBullet;
                    m_stWeapon[m_nWeaponSelectSlot].nCurrBullet = m_stWeapon[m_nWeaponSelectSlot].nBullet;
                }
            }

            // The radial drains from 1 to 0 over the reload time.
            m_sprReload.fillAmount = 1 - (m_fReloadTime / m_fReload);
        }
    }

    /// <summary>
    /// Carries out the current player state. STOP regains endurance and runs idle animations and
    /// idle spawn timing. MOVE walks forward and spends endurance. FIRE spawns a bullet and
    /// effects, rolls damage and starts automatic reloads. PUNCH spawns a hit object once. After
    /// the state is handled, a running punch is timed out.
    /// </summary>
    private void UpdateAction()
    {
        if (m_bResult == true)
            return;

        if (m_bPlayerDead == true)
            return;

        bool bWeaponUse = m_objPlayer.GetComponent<PlayerControl>().IsWeaponEnable();

        // Standing still regains endurance, but nothing here runs during a reload. The first frame
        // after moving plays Idle and draws a new spawn delay. Idle time and the idle zombie spawn
        // counter grow only while standing with the weapon ready.
        if (m_ePlayerStatus == PLAYER_STATUS.e_STOP)
        {
            if (m_bReload == true)
                return;

            if (m_bHaveStaminaItem == true)
                m_objPlayer.GetComponent<PlayerControl>().AddEndurance(Time.deltaTime * 7.0f);
            else
                m_objPlayer.GetComponent<PlayerControl>().AddEndurance(Time.deltaTime * 5.0f);

            if (m_bMoveStop == false)
            {
                m_objPlayer.SendMessage("AnimationPlay", "Idle");
                m_fIdleTime = 0.0f;
                m_nZombieSpawnAddCount = Random.Range(0, 5);
                m_bMoveStop = true;
            }
            else
            {
                if (m_bReload == true || m_bReFire == false)
                    return;

                m_fIdleTime += Time.deltaTime;
                m_fZombieSpawnCount += Time.deltaTime;

                if (m_fIdleTime > 3.0f)
                {
                    // Rolls 1–4 pick a special idle animation; 0, 5 and 6 (3 in 7) pick plain
                    // Idle.
                    int nRandom = Random.Range(0, 7);

                    if (nRandom == 1)
                        m_objPlayer.SendMessage("AnimationPlayFade", "Idle_CheckWatch");
                    else if (nRandom == 2)
                        m_objPlayer.SendMessage("AnimationPlayFade", "Idle_WipeMouth");
                    else if (nRandom == 3)
                        m_objPlayer.SendMessage("AnimationPlayFade", "Idle_HandOnHips");
                    else if (nRandom == 4)
                        m_objPlayer.SendMessage("AnimationPlayFade", "Idle_CrossedArms");
                    else
                        m_objPlayer.SendMessage("AnimationPlayFade", "Idle");

                    // A shown weapon is put away when an idle animation plays.
                    if (bWeaponUse == true)
                        m_objPlayer.GetComponent<PlayerControl>().SetWeapon(WEAPON_TYPE.e_NONE, false);

                    m_fIdleTime = 0.0f;
                }
            }
        }
        else if (m_ePlayerStatus == PLAYER_STATUS.e_MOVE)
        {
            if (m_bReload == true)
                return;

            // Speed is 3.2 × PlayerControl's speed per second, halved once endurance reaches 0.
            // The move is along the player's local forward, so the facing set by input decides the
            // direction.
            float fEndurance = m_objPlayer.GetComponent<PlayerControl>().GetEndurance();
            float fSpeed = m_objPlayer.GetComponent<PlayerControl>().GetSpeed();

            if (fEndurance > 0)
                m_objPlayer.transform.Translate(Vector3.forward * Time.deltaTime * 3.2f * fSpeed);
            else
                m_objPlayer.transform.Translate(Vector3.forward * Time.deltaTime * 3.2f * fSpeed * 0.5f);

            if (m_bHaveStaminaItem == true)
                m_objPlayer.GetComponent<PlayerControl>().RemoveEndurance(Time.deltaTime * 1.6f);
            else
                m_objPlayer.GetComponent<PlayerControl>().RemoveEndurance(Time.deltaTime * 2.0f);

            if (m_bMoveStop == true)
            {
                m_objPlayer.SendMessage("AnimationPlay", "Walk 0");
                m_bMoveStop = false;
            }
        }
        else if (m_ePlayerStatus == PLAYER_STATUS.e_FIRE)
        {
            // One shot fires on each frame the player is in FIRE with the cooldown done and the
            // clip not empty. Holding fire therefore shoots once every m_fReFire seconds.
            if (m_bReload == true)
                return;

            if (m_bReFire == false)
                return;

            if (m_stWeapon[m_nWeaponSelectSlot].nCurrBullet <= 0)
                return;

            GameObject objBullet = null;

            // Rifles and sniper rifles share one bullet prefab. Any weapon type not listed falls
            // back to the rifle bullet.
            if (m_eWeaponType == WEAPON_TYPE.e_RIPLE ||
                m_eWeaponType == WEAPON_TYPE.e_SNIPER)
                objBullet = Instantiate(Resources.Load("Bullet/bullet_sniper")) as GameObject;
            else if (m_eWeaponType == WEAPON_TYPE.e_PISTOL)
                objBullet = Instantiate(Resources.Load("Bullet/bullet_pistol")) as GameObject;
            else if (m_eWeaponType == WEAPON_TYPE.e_SHOTGUN)
                objBullet = Instantiate(Resources.Load("Bullet/bullet_shotgun")) as GameObject;
            else
                objBullet = Instantiate(Resources.Load("Bullet/bullet_rifle")) as GameObject;

            objBullet.GetComponent<bulletController>().SetAccurate(m_stWeapon[m_nWeaponSelectSlot].nAccurate);
            objBullet.transform.position = m_objGunfirePosition.position;
            objBullet.transform.rotation = m_objGunfirePosition.rotation;

            GameObject objFire = Instantiate(Resources.Load("Effect/GunFire_01")) as GameObject;
            GameObject objEffect = null;
            if (m_eWeaponType == WEAPON_TYPE.e_SHOTGUN)
            {
                objEffect = Instantiate(Resources.Load("Effect/GunFire_Shotgun")) as GameObject;
                objBullet.GetComponent <bulletController>().m_eType = BulletType.e_SHOTGUN;
            }
            else if (m_eWeaponType == WEAPON_TYPE.e_RIPLE ||
                     m_eWeaponType == WEAPON_TYPE.e_SNIPER)
            {
                objEffect = Instantiate(Resources.Load("Effect/GunFire")) as GameObject;
                objBullet.GetComponent<bulletController>().m_eType = BulletType.e_SNIPER;
            }
            else
                objEffect = Instantiate(Resources.Load("Effect/GunFire")) as GameObject;

            objEffect.transform.position = m_objGunfirePosition.position;
            objFire.transform.position = m_objGunfirePosition.position;

            // The muzzle effects face the opposite way to the fire point, turned 180 degrees about
            // Y.
            Vector3 vecBulletDir = new Vector3(m_objGunfirePosition.rotation.eulerAngles.x, m_objGunfirePosition.rotation.eulerAngles.y + 180.0f,
                                               m_objGunfirePosition.rotation.eulerAngles.z);
            
            objEffect.transform.rotation = Quaternion.Euler(vecBulletDir.x, vecBulletDir.y, vecBulletDir.z);
            objFire.transform.rotation = Quaternion.Euler(vecBulletDir.x, vecBulletDir.y, vecBulletDir.z);

            m_objPlayer.SendMessage("SetUsedWeapon", true);
            m_bUsedWeapon = true;
            m_fIdleTime = 0.0f;

            // Makes the selected weapon visible if an idle animation had put it away.
            WEAPON_TYPE eWeaponType = m_objPlayer.GetComponent<PlayerControl>().GetSelectedWeapon();

            if (bWeaponUse == false)
                m_objPlayer.GetComponent<PlayerControl>().SetWeapon(eWeaponType, true);

            SoundManager.Instance.PlayAudioClip(m_acWeaponFire[(int)m_eWeaponType - 1], 0.5f, false);

            m_bReFire = false;
            // Damage is rolled for every shot and handed to the player object through SetAttack.
            SetPlayerToMonsterDamage(m_nWeaponSelectSlot);
            m_stWeapon[m_nWeaponSelectSlot].nCurrBullet--;

            // An empty clip with reserve left starts a reload at once. m_bReFire is set true so
            // firing can resume as soon as the reload ends. With no reserve, later shots stop at
            // the empty-clip check.
            if ((m_stWeapon[m_nWeaponSelectSlot].nCurrBullet <= 0) && (m_nLeftBullet[m_nWeaponSelectSlot] > 0))
            {
                m_bReload = true;
                m_bReFire = true;

                m_lbReload.enabled = m_bReload;
                m_sprReload.enabled = m_bReload;
                m_sprReload.fillAmount = 1;
                SoundManager.Instance.PlayAudioClip(m_acWeaponReload[(int)m_eWeaponType - 1], 1.7f, false);
            }

            if (m_bReload == true)
                m_objPlayer.SendMessage("WeaponAniReloadPlay");
            else
                m_objPlayer.SendMessage("WeaponAniPlay");
        }
        else if (m_ePlayerStatus == PLAYER_STATUS.e_PUNCH)
        {
            // The hit object spawns only while m_fPunchTime is exactly 0, which is the first frame
            // after the press, because the block below advances the time.
            if (m_bPunch == true && m_fPunchTime == 0.0f)
            {
                GameObject objBullet = Instantiate(Resources.Load("Bullet/punch")) as GameObject;

                // Placed at height 1, one unit in front of the player along its facing.
                Vector3 vecPos = new Vector3(m_objPlayer.transform.position.x, 1.0f, m_objPlayer.transform.position.z);
                objBullet.transform.position = vecPos;
                objBullet.transform.rotation = m_objPlayer.transform.rotation;
                objBullet.transform.Translate(Vector3.forward * 1.0f);

                m_fIdleTime = 0.0f;

                WEAPON_TYPE eWeaponType = m_objPlayer.GetComponent<PlayerControl>().GetSelectedWeapon();

                if (bWeaponUse == false)
                    m_objPlayer.GetComponent<PlayerControl>().SetWeapon(eWeaponType, true);

                m_objPlayer.SendMessage("PunchAniPlay");

                int nRandom = Random.Range(0, 4);

                SoundManager.Instance.PlayAudioClip(m_acSwing[nRandom], false);

            }
        }

        // A punch lasts 0.48 s whatever the state, then returns the player to STOP and Idle.
        if (m_bPunch == true)
        {
            if (m_fPunchTime >= 0.48f)
            {
                SetPunch();

                m_ePlayerStatus = PLAYER_STATUS.e_STOP;
                m_objPlayer.SendMessage("AnimationPlay", "Idle");
            }

            m_fPunchTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Idle spawn. Once standing still has built up more than 5 + 0–4 s, it tries one zombie 24
    /// units away in a random facing direction. The counter resets only when the raycast is clear,
    /// so a blocked try repeats next frame.
    /// </summary>
    private void UpdateSpawnMonster()
    {
        if (m_bResult == true)
            return;

        if (m_bPlayerDead == true)
            return;

        // For example, an extra delay of 3 means the spawn comes after more than 8 idle seconds.
        if (m_fZombieSpawnCount > 5 + m_nZombieSpawnAddCount)
        {
            string[] strBodies = { "SimpleZombies_01", "SimpleZombies_02", "SimpleZombies_03", "SimpleZombies_Punk",
                                   "SimpleZombies_BusinessMan", "SimpleZombies_Sherif", "SimpleZombies_Police" };
            string[] strColors = { "_Blue", "_Green", "_Grey" };
            // Same 7 bodies × 3 colours naming as SpawnMonster.
            string strName = strBodies[Random.Range(0, 7)] + strColors[Random.Range(0, 3)];

            Vector3 vecMonsterDir;
            switch (Random.Range(0, 4))
            {
                case 0: vecMonsterDir = m_objPlayer.transform.forward; break;
                case 1: vecMonsterDir = -m_objPlayer.transform.forward; break;
                case 2: vecMonsterDir = m_objPlayer.transform.right; break;
                default: vecMonsterDir = -m_objPlayer.transform.right; break;
            }

            // 일반 스폰은 이벤트 상태를 적용하지 않음
            if (Physics.Raycast(m_objPlayer.transform.position, vecMonsterDir, 24.0f) == false)
            {
                m_fZombieSpawnCount = 0.0f;
                GameObject objMonster = Instantiate(Resources.Load("Monster/" + strName)) as GameObject;
                objMonster.transform.position = m_objPlayer.transform.position + (vecMonsterDir * 24.0f);
                m_nZombieSpawnAddCount = Random.Range(0, 5);
            }
        }
    }

    /// <summary>
    /// Reads touch input before keyboard input, so on a frame with both the keyboard facing wins.
    /// </summary>
    private void ControlPlayer()
    {
        if (m_bResult == true)
            return;

        if (m_bPlayerDead == true)
            return;

        ControlJoyStick();
        ControlKeyBoard();
    }

    /// <summary>
    /// Steers with the on-screen joystick while it is being dragged and stops moving when it is let
    /// go. Nothing changes during a reload.
    /// </summary>
    private void ControlJoyStick()
    {
        if (m_bReload == true)
            return;

        m_JoyStickX = TCKInput.GetAxis("Joystick0", "Horizontal");
        m_JoyStickY = TCKInput.GetAxis("Joystick0", "Vertical");
        
        if (TCKInput.GetTouchPhase("Joystick0") == TCKTouchPhase.Moved)
        {
            m_JoyStickX = TCKInput.GetAxis("Joystick0", "Horizontal");
            m_JoyStickY = TCKInput.GetAxis("Joystick0", "Vertical");

            // Converts the stick to a yaw that matches the keyboard headings. Right (x=1, y=0)
            // gives -90+90 = 0°, and up (x=0, y=1) gives 180+90 = 270°.
            float Angle = Mathf.Atan2(-m_JoyStickX, -m_JoyStickY) * Mathf.Rad2Deg;

            m_objPlayer.transform.eulerAngles = new Vector3(0, Angle + 90.0f, 0);

            // Only a standing player starts moving, so firing or punching is not overridden.
            if (m_ePlayerStatus == PLAYER_STATUS.e_STOP)
                m_ePlayerStatus = PLAYER_STATUS.e_MOVE;
        }
        else if (TCKInput.GetTouchPhase("Joystick0") == TCKTouchPhase.NoTouch &&
            m_ePlayerStatus == PLAYER_STATUS.e_MOVE)
        {
            m_ePlayerStatus = PLAYER_STATUS.e_STOP;
        }
    }

    /// <summary>
    /// Keeps the main camera at its fixed offset from the player, with the minimap camera 19 units
    /// below it. When the player dies the cameras stop following.
    /// </summary>
    private void ControlCamera()
    {
        if (m_bPlayerDead == true) // 죽었을때 부드럽게 이동
            return;

        Vector3 vecMiniMapPos = new Vector3(0.0f, 19.0f, 0.0f);
        Camera.main.transform.position = m_objPlayer.transform.position + m_vecCameraFixedPos;
        m_MiniMapCamera.transform.position = Camera.main.transform.position - vecMiniMapPos;
    }

    /// <summary>
    /// Refreshes the ammo labels at most every 0.1 s. Space fires, Return punches, and releasing
    /// Space stops firing.
    /// </summary>
    private void ControlWeapon()
    {
        m_fUpdateBullet += Time.deltaTime;

        if (m_fUpdateBullet >= 0.1f)
        {
            m_fUpdateBullet = 0.0f;

            // A magazine count over 1000 shows fixed text with wider letter spacing instead of the
            // reserve number.
            if (m_stWeapon[m_nWeaponSelectSlot].nCurrMagazine > 1000)
            {
                m_lbMagazine.text = "B    :    OO";
                m_lbMagazine.spacingX = -4;
            }
            else
            {
                m_lbMagazine.text = "B:" + m_nLeftBullet[m_nWeaponSelectSlot].ToString();
                m_lbMagazine.spacingX = 0;
            }

            m_lbBullet.text = m_stWeapon[m_nWeaponSelectSlot].nCurrBullet.ToString() + "/" + m_stWeapon[m_nWeaponSelectSlot].nBullet.ToString();
        }

        // 무기 발사 연출 //
        if (m_bReFire == true &&
           Input.GetKeyDown(KeyCode.Space))
        {
            // A press counts only when the cooldown is done. Holding Space keeps the FIRE state
            // until it is released.
            OnButtonFirePress();
        }

        // 펀치 //
        if (m_bPunch == false &&
            Input.GetKeyDown(KeyCode.Return))
        {
            OnButtonPunchPress();
        }

        // 발사버튼 누르기 혹은 땔때 하나만 작동됨
        if (Input.GetKeyUp(KeyCode.Space))
        {
            // Does the same as OnButtonFireRelease.
            m_ePlayerStatus = PLAYER_STATUS.e_STOP;
            m_objPlayer.SendMessage("SetUsedWeapon", false);
            m_bUsedWeapon = false;
        }
    }

    /// <summary>
    /// Weapon keys and labels are handled before the reload check, so they still work while
    /// reloading. Arrow keys and WASD then set the facing and start or stop movement.
    /// </summary>
    private void ControlKeyBoard()
    {
        ControlWeapon();

        if (m_bReload == true)
            return;

        // 방향 보정
        if ((Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.RightArrow)) ||
                 (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D)))
        {
            // Diagonal pairs are tested before single keys. Yaw is 0 for right, 90 for down, 180
            // for left and 270 for up, with diagonals halfway between.
            m_objPlayer.transform.eulerAngles = new Vector3(0.0f, 315.0f, 0.0f);
        }
        else if ((Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.DownArrow)) ||
                 (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.S)))
        {
            m_objPlayer.transform.eulerAngles = new Vector3(0.0f, 45.0f, 0.0f);
        }
        else if ((Input.GetKey(KeyCode.DownArrow) && Input.GetKey(KeyCode.LeftArrow)) ||
                 (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A)))
        {
            m_objPlayer.transform.eulerAngles = new Vector3(0.0f, 135.0f, 0.0f);
        }
        else if ((Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.UpArrow)) ||
                 (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.W)))
        {
            m_objPlayer.transform.eulerAngles = new Vector3(0.0f, 225.0f, 0.0f);
        }
        else if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {
            m_objPlayer.transform.eulerAngles = new Vector3(0.0f, 270.0f, 0.0f);
        }
        else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            m_objPlayer.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }
        else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            m_objPlayer.transform.eulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
        }
        else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            m_objPlayer.transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
        }

        // Holding any direction key turns STOP into MOVE, but never overrides FIRE or PUNCH.
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W) ||
            Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) ||
            Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S) ||
            Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            if (m_ePlayerStatus == PLAYER_STATUS.e_STOP)
                m_ePlayerStatus = PLAYER_STATUS.e_MOVE;
        }
        // Releasing any one key stops the player. If another key is still held, the check above
        // sets MOVE again on the next frame.
        if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W) ||
                Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D) ||
                Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S) ||
                Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A))
        {
            if (m_ePlayerStatus == PLAYER_STATUS.e_MOVE)
            {
                m_ePlayerStatus = PLAYER_STATUS.e_STOP;
            }
        }
    }

    /// <summary>
    /// Only switches to FIRE; the shot itself happens in UpdateAction. Presses during a punch,
    /// after the result or after death are ignored.
    /// </summary>
    public void OnButtonFirePress() // 발사 버튼 누르기
    {

        if (m_bResult == true)
            return;

        if (m_bPlayerDead == true)
            return;

        if (m_bPunch == true)
            return;

        m_objPlayer.GetComponent<PlayerControl>().AutoLockFireButton();

        m_ePlayerStatus = PLAYER_STATUS.e_FIRE;

    }

    /// <summary>
    /// Ends firing and tells the player object the weapon is no longer in use.
    /// </summary>
    public void OnButtonFireRelease() // 발사 버튼 릴리즈
    {
        m_ePlayerStatus = PLAYER_STATUS.e_STOP;
        m_objPlayer.SendMessage("SetUsedWeapon", false);
        m_bUsedWeapon = false;
    }

    /// <summary>
    /// Starts a punch unless one is already running. UpdateAction spawns the hit on the next frame
    /// and ends the punch after 0.48 s.
    /// </summary>
    public void OnButtonPunchPress() // 펀치 버튼 누르기
    {
        if (m_bResult == true)
            return;

        if (m_bPlayerDead == true)
            return;

        if (m_bPunch == true)
            return;

        m_bPunch = true;
        m_fPunchTime = 0.0f;

        m_objPlayer.GetComponent<PlayerControl>().AutoLockFireButton();

        m_ePlayerStatus = PLAYER_STATUS.e_PUNCH;
    }

    /// <summary>
    /// Letting go ends the punch early and returns to Idle.
    /// </summary>
    public void OnButtonPunchRelease() // 펀치 버튼 릴리즈
    {
        SetPunch();

        m_ePlayerStatus = PLAYER_STATUS.e_STOP;
        m_objPlayer.SendMessage("AnimationPlayFade", "Idle");
    }

    /// <summary>
    /// Starts a manual reload only when the clip is not full and the reserve is not empty.
    /// UpdateFire finishes it.
    /// </summary>
    public void OnButtonReloadWeapon() // 재장전버튼
    {
        if ((m_stWeapon[m_nWeaponSelectSlot].nCurrBullet < m_stWeapon[m_nWeaponSelectSlot].nBullet) && (m_nLeftBullet[m_nWeaponSelectSlot] > 0))
        {
            m_bReload = true;
            m_bReFire = true;

            m_lbReload.enabled = m_bReload;
            m_sprReload.enabled = m_bReload;
            m_sprReload.fillAmount = 1;
            SoundManager.Instance.PlayAudioClip(m_acWeaponReload[(int)m_eWeaponType - 1], 1.7f, false);
            m_objPlayer.SendMessage("WeaponAniReloadPlay");
        }
    }

    /// <summary>
    /// Moves to the next slot holding a weapon, wrapping around the weapon slot count and giving up
    /// after 30 steps. Switching drops any reload in progress, then starts a reload at once if the
    /// new weapon's clip is empty and it has reserve.
    /// </summary>
    public void OnButtonChangeWeapon() // 무기 교체 버튼
    {
        int nError = 0;

        if (m_bResult == true)
            return;

        if (m_bPlayerDead == true)
            return;

        m_nWeaponSelectSlot += 1;

        if (m_nWeaponSelectSlot >= DataManager.Instance.GetAccount().GetPlayer().GetWeaponSlotCount())
            m_nWeaponSelectSlot = 0;

        while (m_stWeapon[m_nWeaponSelectSlot].nID <= 0)
        {
            m_nWeaponSelectSlot += 1;
            if (m_nWeaponSelectSlot >= DataManager.Instance.GetAccount().GetPlayer().GetWeaponSlotCount())
                m_nWeaponSelectSlot = 0;
            nError++;
            if (nError > 30)
                return;
        }

        SetWeapon(m_nWeaponSelectSlot);

        if ((m_stWeapon[m_nWeaponSelectSlot].nCurrBullet <= 0) && (m_nLeftBullet[m_nWeaponSelectSlot] > 0))
        {
            m_bReload = true;
            m_bReFire = true;
            m_lbReload.enabled = m_bReload;
            m_sprReload.enabled = m_bReload;
            m_sprReload.fillAmount = 1;
            SoundManager.Instance.PlayAudioClip(m_acWeaponReload[(int)m_eWeaponType - 1], 1.7f, false);
            m_objPlayer.SendMessage("WeaponAniReloadPlay");
        }
    }

    /// <summary>
    /// Works out the slot from the button name; a name that matches none uses slot 0. Each
    /// consumable can be used once per stage. It heals its gauge as a percent of max HP, so gauge
    /// 30 with max HP 200 adds 60. It also uses up one stack, and at zero clears the slot and every
    /// matching inventory entry. Nothing is saved here; the save happens when the stage result is
    /// handled.
    /// </summary>
    public void OnPressItemSlot(GameObject Button) // 아이템 버튼
    {
        int nSelect = 0;
        if (Button.name == "ib_ItemSlot01Button")
            nSelect = 0;
        else if (Button.name == "ib_ItemSlot02Button")
            nSelect = 1;
        else if (Button.name == "ib_ItemSlot03Button")
            nSelect = 2;

        if (m_bItemTypeConsume[nSelect] == false)
            return;

        if (DataManager.Instance.GetItemData().GetType(m_nItemSlot[nSelect]) == ITEM_TYPE.e_CONSUME && m_bItemTypeConsume[nSelect] == true)
        {
            m_bItemTypeConsume[nSelect] = false;
            m_ibItemSlot[nSelect].isEnabled = false;
            m_sprItemSlotIcon[nSelect].enabled = false;

            float fGauge = DataManager.Instance.GetItemData().GetGauge(m_nItemSlot[nSelect]) * 0.01f;
            float fMaxHP = m_objPlayer.GetComponent<PlayerControl>().GetMaxHP();
            float fAddHP = fMaxHP * fGauge;

            m_objPlayer.GetComponent<PlayerControl>().AddHP(fAddHP);

            DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[nSelect].nStack -= 1;

            if (DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[nSelect].nStack <= 0)
            {
                DataManager.Instance.GetAccount().GetPlayer().m_EquipedItems[nSelect].nID = 0;

                for (int i = 0; i < 100; i++)
                {
                    if (m_nItemSlot[nSelect] == DataManager.Instance.GetAccount().m_InventoryItems[i].nID)
                    {
                        DataManager.Instance.GetAccount().m_InventoryItems[i].nID = 0;
                        DataManager.Instance.GetAccount().m_InventoryItems[i].nStack = 0;
                        DataManager.Instance.GetAccount().m_InventoryItems[i].nChar = 0;
                        DataManager.Instance.GetAccount().m_InventoryItems[i].nEquipedSlot = 0;
                        DataManager.Instance.GetAccount().m_InventoryItems[i].bNew = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pays out gold and free cash and tells the server, as SetResult does. It unlocks the next day
    /// or night only when at least one star was earned, then saves and returns to the lobby.
    /// </summary>
    public void OnPressResultPopup() // 결과버튼
    {
        DataManager.Instance.GetAccount().AddGold(DataManager.Instance.m_nGold);
        DataManager.Instance.GetAccount().AddFreeCash(DataManager.Instance.m_nFreeCash);

        PHP.Instance.SendPacket("http://game-server.example/l4d/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0" + "&money=" + DataManager.Instance.m_nGold.ToString());
        PHP.Instance.SendPacket("http://game-server.example/l4d/updateMoney.php?id=" + DataManager.Instance.GetIdentifier() + "&type=2" + "&money=" + DataManager.Instance.m_nFreeCash.ToString());

        if (m_nResultStarCount >= 1)
        {
            if (DataManager.Instance.m_bNight == false)
            {
                if (DataManager.Instance.m_nDay >= DataManager.Instance.GetAccount().m_nDay)
                    DataManager.Instance.GetAccount().m_nDay += 1;

                PHP.Instance.SendPacket("http://game-server.example/l4d/updateStage.php?id=" + DataManager.Instance.GetIdentifier() + "&type=0" + "&stage=" + DataManager.Instance.GetAccount().m_nDay.ToString());
            }
            else
            {
                if (DataManager.Instance.m_nDay >= DataManager.Instance.GetAccount().m_nNight)
                    DataManager.Instance.GetAccount().m_nNight += 1;

                PHP.Instance.SendPacket("http://game-server.example/l4d/updateStage.php?id=" + DataManager.Instance.GetIdentifier() + "&type=1" + "&stage=" + DataManager.Instance.GetAccount().m_nNight.ToString());
            }
        }
        DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
        DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), "l4d.bin");
        
        Application.LoadLevel("Lobby");
    }

    /// <summary>
    /// Setting timeScale to 0 freezes every timer here that is driven by Time.deltaTime.
    /// </summary>
    public void OnPressPauseMenu() // 일시정지 버튼
    {
        Time.timeScale = 0;
        m_bPauseEnable = true;
        m_objPauseMenu.SetActive(true);
    }

    public void OnPressResume() // 계속하기
    {
        Time.timeScale = 1;
        m_bPauseEnable = false;
        m_objPauseMenu.SetActive(false);
    }

    /// <summary>
    /// Asks for confirmation with text 1033, in Korean when that language option is set, through a
    /// yes/no box tagged e_InGame_BacktoLobby.
    /// </summary>
    public void OnpressBackToLobby() // 일시정지 메뉴에서 로비로 가기
    {
        if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
            m_strMessage = DataManager.Instance.GetTextData().GetComment_kr(1033);
        else if (DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
            m_strMessage = DataManager.Instance.GetTextData().GetComment(1033);

        SetMessageBox(true, MessageBoxType.e_YESNO, m_strMessage, MESSAGE_TYPE.e_InGame_BacktoLobby);
    }

    /// <summary>
    /// Shows or hides the message box. Buttons are always hidden first, then the yes/no pair or the
    /// OK button is turned on to match Type. When hiding, it returns before m_eMessageType is
    /// written, so the last action stays readable.
    /// </summary>
    void SetMessageBox(bool bEnable, MessageBoxType Type = MessageBoxType.e_Disable, string strMessage = "", MESSAGE_TYPE eMessageType = MESSAGE_TYPE.e_None)
    {
        m_objMessageBox.SetActive(bEnable);
        m_lbMessage.enabled = bEnable;

        m_ibMessageNo.gameObject.SetActive(false);
        m_ibMessageYes.gameObject.SetActive(false);
        m_ibMessageOK.gameObject.SetActive(false);

        m_eMessageBoxType = Type;
        m_fMessageTime = 0;

        if (bEnable == false)
            return;

        m_eMessageType = eMessageType;

        if (Type == MessageBoxType.e_YESNO)
        {
            m_ibMessageNo.gameObject.SetActive(bEnable);
            m_ibMessageYes.gameObject.SetActive(bEnable);
        }
        else if (Type == MessageBoxType.e_OK)
        {
            m_ibMessageOK.gameObject.SetActive(bEnable);
        }
        m_lbMessage.text = strMessage;
    }

    /// <summary>
    /// The box is closed first. Only Yes acts, and only for the back-to-lobby confirmation.
    /// </summary>
    public void OnPressMessageBoxButton(GameObject Button)
    {
        SetMessageBox(false);

        if (Button.name == "ib_Yes")
        {
            if (m_eMessageType == MESSAGE_TYPE.e_InGame_BacktoLobby)
            {
                // Restores normal time, because the pause menu set timeScale to 0 and the lobby
                // would otherwise start frozen.
                Time.timeScale = 1;
                Application.LoadLevel("Lobby");
            }
        }
    }
}
