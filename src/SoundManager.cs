/*
 * Lazily created singleton that loads a fixed set of clips from Resources and plays each request
 * by adding a new AudioSource to its own GameObject. Callers reach it through Instance, which
 * creates a GameObject carrying this component on first use, and Awake then loads the default
 * clips. The play methods first check the account's sound or music option in DataManager and
 * return without playing when that option is off. One-shot sources are destroyed after their clip
 * length, while looping sources stay attached until something stops them.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	/// <summary>
	/// Set only by the Instance getter; cleared on quit and in the finalizer so the next access
	/// builds a new object.
	/// </summary>
	private static SoundManager s_Instance = null;
	
	private AudioClip m_acItemDrop;
	private AudioClip m_acItemDropWeapon;
	private AudioClip m_acItemPickup;
	private AudioClip m_acItemDestroy;
	private AudioClip m_acVehiclesAlarm;
	private AudioClip m_acVehiclesAlarm_chirp;
	private AudioClip m_acDayOver;
	private AudioClip m_acDayOverBG;
	/// <summary>
	/// Four slots, but LoadDefaultSound fills only indices 0 to 2.
	/// </summary>
	private AudioClip[] m_acMissHit = new AudioClip[4];
	private AudioClip[] m_acResult = new AudioClip[2];
	
	private AudioSource m_asDayOverBG;
	
	// Awake: the engine allows no resource loading from a component's constructor
	void Awake()
	{
		// AddComponent runs Awake before the Instance getter stores its result, so for the first
		// instance s_Instance is still null here and the clips load; a SoundManager added after
		// that skips loading and keeps null clips.
		if(s_Instance != null)
			return;
		
		LoadDefaultSound();
	}
	
	// Destructor
	~SoundManager()
	{
		s_Instance = null;
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	// Get Instance
	public static SoundManager Instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			}
			return s_Instance;
		}
	}
	
	void LoadDefaultSound()
	{
		// Miss Hit
		m_acMissHit[0] = LoadAudioClip("Sound/miss_hit1");
		m_acMissHit[1] = LoadAudioClip("Sound/miss_hit2");
		m_acMissHit[2] = LoadAudioClip("Sound/miss_hit3");
		
		// Item Drop Pickup
		m_acItemDrop = LoadAudioClip("Sound/ingame/itemdrop");
		m_acItemDropWeapon = LoadAudioClip("Sound/ingame/itemdrop_weapon");
		m_acItemPickup = LoadAudioClip("Sound/ingame/itempickup");
		m_acItemDestroy = LoadAudioClip("Sound/ingame/itemdestory");
		
		// Vehicles Alarm
		m_acVehiclesAlarm = LoadAudioClip("Sound/ingame/car_alarm");
		m_acVehiclesAlarm_chirp = LoadAudioClip("Sound/ingame/car_alarm_chirp");
		
		// Day Over
		m_acDayOver = LoadAudioClip("Sound/ingame/churchbell_begin");
		m_acDayOverBG = LoadAudioClip("Sound/ingame/MobRules");
	}
	
	public void StopSound(AudioClip ac)
	{
		// Matching sources are only stopped, not removed; passing null stops every source whose
		// clip is null.
		foreach (AudioSource SoundBox in GetComponents<AudioSource>())
			if (SoundBox.clip == ac) SoundBox.Stop();
	}
	
	void PlayDefaultSound(AudioClip ac, bool bLoop = false)
	{
		// Sound-effect gate: with the account's sound option off, no source is created.
		if( !DataManager.Instance.GetAccount().m_bSoundOption )
			return;
		
		// A fresh source per call lets overlapping effects play at once instead of cutting each
		// other off.
		AudioSource SoundBox = gameObject.AddComponent <AudioSource>();
		SoundBox.loop = bLoop;
		SoundBox.playOnAwake = false;
		SoundBox.clip = ac;
		SoundBox.spatialBlend = 0.5f;
		
		SoundBox.Play();	
		// A null clip gives a delay of 0, so the source is removed at once; looping sources are
		// left for StopSound.
		if (!bLoop) Destroy(SoundBox, ac ? ac.length : 0f);
	}
	
	public void PlayAlarmSound(bool bLongAlarm = false, bool bLoop = false)
	{
		if( !DataManager.Instance.GetAccount().m_bSoundOption )
			return;
		
		// PlayDefaultSound repeats the same option check, so the alarm is gated twice.
		if( bLongAlarm == false ) { PlayDefaultSound(m_acVehiclesAlarm_chirp, false); }
		else { PlayDefaultSound(m_acVehiclesAlarm, false); }
		
	}
	
	public void PlayDayOverSound()
	{
		PlayDefaultSound(m_acDayOver, false);
	}
	
	public void PlayDayOverBG()
	{
		// Background music follows the music option, not the sound option.
		if( !DataManager.Instance.GetAccount().m_bMusicOption )
			return;
		
		// Each call adds another looping source and overwrites the field, so StopDayOverBG can
		// reach only the most recent one.
		m_asDayOverBG = gameObject.AddComponent <AudioSource>();
		m_asDayOverBG.loop = true;
		m_asDayOverBG.playOnAwake = false;
		m_asDayOverBG.clip = m_acDayOverBG;
		m_asDayOverBG.spatialBlend = 0.5f;
		
		m_asDayOverBG.Play();	
	}
	
	public void StopDayOverBG()
	{
		if (m_asDayOverBG != null) m_asDayOverBG.Stop();	
	}
	
	public void PlayResultSound (bool bSuccess)
	{
		if(bSuccess == true) { PlayDefaultSound(m_acResult[0], false); }
		else { PlayDefaultSound(m_acResult[1], false); }
	}
	
	public void PlayAudioMissHit()
	{
		// The int overload excludes the upper bound, giving 0 to 3; a roll of 3 matches no loaded
		// clip, so about one call in four plays nothing.
		int nRand = Random.Range(0, 4);
		if(nRand <= 2) { PlayDefaultSound(m_acMissHit[nRand], false); }
	}
	
	public void PlayAudioItemDrop()
	{
		PlayDefaultSound(m_acItemDrop, false);
	}
	
	public void PlayAudioItemDropWeapon()
	{
		PlayDefaultSound(m_acItemDropWeapon, false);
	}
	
	public void PlayAudioItemPickup()
	{
		PlayDefaultSound(m_acItemPickup, false);
	}
	
	public void PlayAudioItemDestroy()
	{
		PlayDefaultSound(m_acItemDestroy, false);
	}
	
	public AudioClip LoadAudioClip(string strAudio)
	{
		// Path is relative to a Resources folder, without extension; a missing asset or non-clip
		// yields null, which the play methods pass on as a null clip.
		return Resources.Load(strAudio, typeof(AudioClip)) as AudioClip;	
	}
	
	public void PlayAudioClipBGM(AudioClip acSound, float fVolume)
	{
		if( !DataManager.Instance.GetAccount().m_bMusicOption )
			return;
		
		// Looping music with no automatic removal; it plays until StopSound is called with the
		// same clip.
		AudioSource SoundBox = gameObject.AddComponent <AudioSource>();
		SoundBox.loop = true;
		SoundBox.playOnAwake = false;
		SoundBox.clip = acSound;
		SoundBox.spatialBlend = 0.5f;
		SoundBox.volume = fVolume;
		
		SoundBox.Play();		
	}
	
	public void PlayAudioClip(AudioClip acSound, bool bLoop = false)
	{
		if( !DataManager.Instance.GetAccount().m_bSoundOption )
			return;
		
		AudioSource SoundBox = gameObject.AddComponent <AudioSource>();
		SoundBox.loop = bLoop;
		SoundBox.playOnAwake = false;
		SoundBox.clip = acSound;
		SoundBox.spatialBlend = 0.5f;
		
		SoundBox.Play();
		if (!bLoop) Destroy(SoundBox, acSound ? acSound.length : 0f);
	}

	/// <summary>
	/// The two volume overloads differ only in parameter order.
	/// </summary>
	public void PlayAudioClip(AudioClip acSound, float fVolume, bool bLoop = false)
	{
		if( !DataManager.Instance.GetAccount().m_bSoundOption )
			return;
		
		AudioSource SoundBox = gameObject.AddComponent <AudioSource>();
		SoundBox.loop = bLoop;
		SoundBox.playOnAwake = false;
		SoundBox.clip = acSound;
		SoundBox.spatialBlend = 0.5f;
		SoundBox.volume = fVolume;
		
		SoundBox.Play();
		if (!bLoop) Destroy(SoundBox, acSound ? acSound.length : 0f);
	}
	
	public void PlayAudioClip(AudioClip acSound, bool bLoop, float fVolume)
	{
		if( !DataManager.Instance.GetAccount().m_bSoundOption )
			return;
		
		AudioSource SoundBox = gameObject.AddComponent <AudioSource>();
		SoundBox.loop = bLoop;
		SoundBox.playOnAwake = false;
		SoundBox.clip = acSound;
		SoundBox.spatialBlend = 0.5f;
		SoundBox.volume = fVolume;
		
		SoundBox.Play();
		if (!bLoop) Destroy(SoundBox, acSound ? acSound.length : 0f);
	}
	
	public void PlayAudioClip(AudioClip acSound, bool bLoop, bool bAwake, float fPanLevel, float fVolume)
	{
		if( !DataManager.Instance.GetAccount().m_bSoundOption )
			return;
		
		AudioSource SoundBox = gameObject.AddComponent <AudioSource>();
		SoundBox.loop = bLoop;
		SoundBox.playOnAwake = bAwake;
		SoundBox.clip = acSound;
		// fPanLevel goes into spatialBlend, where 0 is fully 2D and 1 fully 3D; the other
		// overloads fix it at 0.5.
		SoundBox.spatialBlend = fPanLevel;
		SoundBox.volume = fVolume;
		
		SoundBox.Play();
		if (!bLoop) Destroy(SoundBox, acSound ? acSound.length : 0f);
	}
}
