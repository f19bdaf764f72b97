/*
 * Persists one saved game as a fixed 654-byte record. A lazily created singleton loads it on first
 * access; if the length is wrong, it falls back to defaults and rewrites the record. Every mutator
 * rewrites the whole record through Flush. Cube cells are kept in a flat array in row-major order,
 * and SaveGame and ReadCubeDataFromRecord copy them to and from a two-dimensional board.
 */
using UnityEngine;
using System;

public class RecordManager {
	private const string RECORD_NAME = "CubeDataRecord";
	private const int RECORD_LEN = 654;
	private static RecordManager _instance = null;
	
	private bool hasRecord;
	private int _scoreFactor;
	private int lastScore;
	private bool newCubes;
	private int totalJewels;
	private int[] _cubes;
	
	private RecordManager()
	{
		// The array is sized from the board dimensions when the singleton is first created, so the
		// engine must already have its row and column counts by then.
		_cubes = new int[TOTAL_CUBE_NUM];
		Init ();
	}
	
	private int TOTAL_CUBE_NUM{
		get{
			return GameEngine.GetInstance().colum * GameEngine.GetInstance().row;
		}
	}
	
	public static RecordManager GetInstance()
	{
		if (_instance == null) {
			_instance = new RecordManager();
		}
		
		return _instance;
	}
	
	private void InitDefault()
	{
		hasRecord = false;
		_scoreFactor = 1;
		lastScore = 0;
		newCubes = false;
		this.totalJewels = 0;
		for (int i=0; i<TOTAL_CUBE_NUM; i++) {
			_cubes[i] = -2;
		}
	}
	
	private void Init()
	{
		byte[] data = DataManager.loadRecord(RECORD_NAME);
		
		ParseRecord(data);
	}

	private void ParseRecord(byte[] data){
		if (data.Length == 0 || data.Length != RECORD_LEN) {
			Debug.Log ("Record cube data parse failed.");
			InitDefault();
			Flush();
			return;
		}
		
		Debug.Log ("User data parse record succeed.");
		// Layout: cell i is a 4-byte int at offset 4*i, so the cell block must fit in the first
		// 640 bytes, which allows at most 160 cells. Then come hasRecord at 640 (1 byte), the
		// score factor at 641, the last score at 645, the new-cubes flag at 649 and the jewels at
		// 650, ending at 654.
		for (int i = 0; i < TOTAL_CUBE_NUM; i++) {
			_cubes[i] = BitConverter.ToInt32(data, 4*i);
		}
			
		hasRecord = BitConverter.ToBoolean(data, 640);
		_scoreFactor = BitConverter.ToInt32(data, 641);
		lastScore = BitConverter.ToInt32(data, 645);
		newCubes = BitConverter.ToBoolean(data, 649);
		totalJewels = BitConverter.ToInt32(data, 650);
	}
	
	public void Flush()
	{
		byte[] tmp = new byte[RECORD_LEN];
		
		for (int i = 0; i < TOTAL_CUBE_NUM; i++) {
			BufferTool.CopyMemory (tmp, 4 * i, BitConverter.GetBytes ( _cubes[i]), 0, 4);
		}
		BufferTool.CopyMemory (tmp, 640, BitConverter.GetBytes ( hasRecord), 0, 1);
		BufferTool.CopyMemory (tmp, 641, BitConverter.GetBytes ( _scoreFactor), 0, 4);
		BufferTool.CopyMemory (tmp, 645, BitConverter.GetBytes ( lastScore), 0, 4);
		BufferTool.CopyMemory (tmp, 649, BitConverter.GetBytes ( newCubes), 0, 1);
		BufferTool.CopyMemory (tmp, 650, BitConverter.GetBytes ( totalJewels), 0, 4);
		DataManager.saveRecord (RECORD_NAME, tmp);
	}
	
	public void SaveGame(int sf, int tj, int score, int[,] cubeData, bool newC = false){
		hasRecord = true;
		_scoreFactor = sf;
		lastScore = score;
		newCubes = newC;
		totalJewels = tj;
		
		for (int i = 0; i < TOTAL_CUBE_NUM; i++) {
			// Row-major mapping: with 8 columns, index 19 goes to row 2, column 3.
			_cubes[i] = cubeData[i/GameEngine.GetInstance().colum, i%GameEngine.GetInstance().colum];
		}
		
		Flush();
	}
	
	public void SaveScore(int score)
	{
		lastScore = score;

		Flush();
	}
	
	public void RemoveSavedGame()
	{
		Debug.Log ("RecordManager RemoveSavedGame() enter");
		// Only the flag is cleared; the cube data and scores stay in the record.
		hasRecord = false;
		Flush ();
	}
		
	public bool HasRecord()
	{
		return hasRecord;
	}
	
	public int ScoreFactor{
		get {
			Debug.Log("RecordManager  _scoreFactor=" + _scoreFactor);
			return _scoreFactor;
		}
	}
	
	public int Score{
		get {
			return lastScore;
		}
	}
	
	public bool CubesAllNew{
		get {
			return newCubes;
		}
	}
	
	public int TotalJewels{
		get {
			return totalJewels;
		}
	}
	
	public void ReadCubeDataFromRecord(int[,] cubeData)
	{
		for (int i=0; i<TOTAL_CUBE_NUM; i++)
		{
			Debug.Log("[" + i + "]" + "=" + _cubes[i]);
			cubeData[i / GameEngine.GetInstance().colum, i % GameEngine.GetInstance().colum] = _cubes[i];
		}
	}
}
