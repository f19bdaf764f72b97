/*
 * Keeps three on/off settings (magic effects, background music and sound effects) in a lazily
 * created singleton. They are backed by a three-byte record holding one boolean byte each, at
 * offsets 0, 1 and 2. A record of any other length is replaced by all-enabled defaults, and every
 * setter writes the whole record back at once.
 */
using UnityEngine;
using System;

public class SettingManager {
	private const string RECORD_NAME = "SettingRecord";
	private const int RECORD_LEN = 3;
	
	private static SettingManager _instance = null;
	
	private bool _magicEffectEnable;
	private bool _bgmEnable;
	private bool _seEnable;
	
	private SettingManager()
	{
		// Because the instance is assigned before Init runs, any GetInstance call made during
		// loading returns this object rather than constructing another.
		_instance = this;
		
		Init ();
	}
	
	public static SettingManager GetInstance()
	{
		if (_instance == null) {
			_instance = new SettingManager();
		}
		
		return _instance;
	}
	
	private void InitDefault()
	{
		_magicEffectEnable = true;
		_bgmEnable = true;
		_seEnable = true;
	}
	
	private void Init()
	{
		byte[] data = DataManager.loadRecord(RECORD_NAME);
		
		ParseRecord(data);
	}
	
	private void ParseRecord(byte[] data){
		// A missing or wrong-sized record leaves all three settings enabled and is rewritten at
		// once in the correct size.
		if (data.Length == 0 || data.Length != RECORD_LEN) {
			InitDefault();	
			Debug.Log ("Setting data parse record failed.");
			Flush();
			return;
		}
		
		_magicEffectEnable = BitConverter.ToBoolean(data, 0);
		_bgmEnable = BitConverter.ToBoolean(data, 1);
		_seEnable = BitConverter.ToBoolean(data, 2);
	}
	
	public void Flush()
	{
		byte[] tmp = new byte[RECORD_LEN];
		
		BufferTool.CopyMemory (tmp, 0, BitConverter.GetBytes (_magicEffectEnable), 0, 1);
		BufferTool.CopyMemory (tmp, 1, BitConverter.GetBytes (_bgmEnable), 0, 1);
		BufferTool.CopyMemory (tmp, 2, BitConverter.GetBytes (_seEnable), 0, 1);
		
		DataManager.saveRecord (RECORD_NAME, tmp);
		Debug.Log ("Setting data Flush:" + _magicEffectEnable + "," + _bgmEnable + "," + _seEnable);
	}
	
	public bool IsMagicEffectEnable()
	{
		return _magicEffectEnable;
	}
	
	public bool IsBGMEnable()
	{
		return _bgmEnable;
	}
	
	public bool IsSEEnable()
	{
		return _seEnable;
	}
	
	public void SetMagicEffectEnable(bool enable)
	{
		_magicEffectEnable = enable;
		
		Flush ();
	}
	
	public void SetBGMEnable(bool enable)
	{
		_bgmEnable = enable;
		
		Flush ();
	}
	
	public void SetSEEnable(bool enable)
	{
		_seEnable = enable;
		
		Flush ();
	}
}
