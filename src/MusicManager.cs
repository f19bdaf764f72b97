using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects. Effects play on one of a few channels
/// (1-4), so a sound on one channel does not cut one on another. The settings' music and sound
/// switches are honoured: nothing plays while a switch is off.
/// </summary>
public class MusicManager : MonoBehaviour {
	public enum SEIndex {
		SE_OBTAIN = 18
	}
	
	private const int SE_CHANNEL_NUM = 4;
	private const int SE_BUTTON_CLICK = 0;
	
	private static MusicManager _instance;
	//volumes as the setting buttons give them, 0-100
	private static float _bgmVolume = 80f;
	private static float _soundVolume = 80f;
	
	public AudioClip[] bgmClips;
	public AudioClip[] seClips;
	
	private AudioSource _bgmSource;
	private AudioSource[] _seSources;
	
	void Awake()
	{
		_instance = this;
		
		_bgmSource = gameObject.AddComponent<AudioSource>();
		_bgmSource.loop = true;
		_seSources = new AudioSource[SE_CHANNEL_NUM];
		for (int i = 0; i < SE_CHANNEL_NUM; i++) {
			_seSources[i] = gameObject.AddComponent<AudioSource>();
		}
		
		SetBGMVolume(SettingManager.GetInstance().IsBGMEnable() ? 80f : 0f);
		SetSoundVolume(SettingManager.GetInstance().IsSEEnable() ? 80f : 0f);
	}
	
	void Start()
	{
		//the game opens on the map
		PlayBGM(3);
	}
	
	public static MusicManager GetInstance()
	{
		return _instance;
	}
	
	public void PlayBGM(int index, float volume = 100f)
	{
		if (bgmClips == null || index < 0 || index >= bgmClips.Length) {
			return;
		}
		
		_bgmSource.clip = bgmClips[index];
		_bgmSource.volume = volume / 100f * _bgmVolume / 100f;
		if (SettingManager.GetInstance().IsBGMEnable()) {
			_bgmSource.Play();
		}
	}
	
	public void PlayButtonClickSound()
	{
		PlaySE(SE_BUTTON_CLICK, 100, 1);
	}
	
	public void PlaySE(int index, float volume = 100f, int channel = 1)
	{
		if (!SettingManager.GetInstance().IsSEEnable()) {
			return;
		}
		if (seClips == null || index < 0 || index >= seClips.Length) {
			return;
		}
		
		AudioSource source = _seSources[Mathf.Clamp(channel, 1, SE_CHANNEL_NUM) - 1];
		source.PlayOneShot(seClips[index], volume / 100f * _soundVolume / 100f);
	}
	
	/// <summary> Volume 0 stops the music; any other value sets it and resumes the music. </summary>
	public static void SetBGMVolume(float v)
	{
		_bgmVolume = v;
		if (_instance == null) {
			return;
		}
		
		_instance._bgmSource.volume = v / 100f;
		if (v <= 0f) {
			_instance._bgmSource.Stop();
		}
		else if (_instance._bgmSource.clip != null && !_instance._bgmSource.isPlaying) {
			_instance._bgmSource.Play();
		}
	}
	
	public static void SetSoundVolume(float v)
	{
		_soundVolume = v;
		if (_instance == null) {
			return;
		}
		
		foreach (AudioSource source in _instance._seSources) {
			source.volume = v / 100f;
		}
	}
}
