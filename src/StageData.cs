/*
 * Stage layouts and goals, read from the level files Levels/<stage>.txt beside the game (codes in
 * CODES.md). A file holds "key n n ..." lines (mode, moves, colors, score, gather, gatherex,
 * diamond, egg, pig, boss, colorseq, rescue, ball, darts, sailboat, nodiamond, portal, and counts
 * that override the ones taken from the board) and grids: "cells" then optional "arrow", "border",
 * "color", "sand", "mud", "gold", each one row a line, top row first. Row 0 is the bottom row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class StageData
{
	static StageData _instance;
	static readonly string[] GRIDS = { "cells", "arrow", "border", "color", "sand", "mud", "gold" };

	int _stage;
	int _row;
	int _colum;
	Dictionary<string, int[]> _keys = new Dictionary<string, int[]>();
	List<int[]> _portals = new List<int[]>();
	Dictionary<string, int[,]> _grids = new Dictionary<string, int[,]>();

	public static StageData GetInstance()
	{
		if(_instance == null)
		{
			_instance = new StageData();
		}

		return _instance;
	}

	/// <summary>
	/// Number of the highest level file, counting up from 1 without gaps.
	/// </summary>
	public static int StageCount()
	{
		int n = 0;
		while(File.Exists(LevelPath(n + 1)))
		{
			n++;
		}

		return n;
	}

	static string LevelPath(int stage)
	{
		return Path.Combine(AppContext.BaseDirectory, "Levels", stage + ".txt");
	}

	/// <summary>
	/// Reads the level file. A stage with no file is refused: the stage loaded before stays.
	/// </summary>
	bool Load(int stage)
	{
		if(stage == _stage)
		{
			return true;
		}

		if(!File.Exists(LevelPath(stage)))
		{
			Debug.Log("StageData  no level file for stage " + stage);
			return false;
		}

		_keys.Clear();
		_portals.Clear();
		_grids.Clear();
		List<int[]> grid = null;
		string gridName = null;
		foreach(string line in File.ReadAllLines(LevelPath(stage)))
		{
			string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if(parts.Length == 0 || parts[0].StartsWith("#"))
			{
				continue;
			}

			if(!char.IsLetter(parts[0][0]))
			{
				grid.Add(Array.ConvertAll(parts, int.Parse));
				continue;
			}

			EndGrid(gridName, grid);
			gridName = null;
			int[] vals = Array.ConvertAll(parts[1..], int.Parse);
			if(Array.IndexOf(GRIDS, parts[0]) >= 0)
			{
				gridName = parts[0];
				grid = new List<int[]>();
			}
			else if(parts[0] == "portal")
			{
				_portals.Add(vals);
			}
			else
			{
				_keys[parts[0]] = vals;
			}
		}
		EndGrid(gridName, grid);

		_stage = stage;
		_row = _grids["cells"].GetLength(0);
		_colum = _grids["cells"].GetLength(1);
		LinkArrows();
		return true;
	}

	void EndGrid(string name, List<int[]> grid)
	{
		if(name == null)
		{
			return;
		}

		// The file lists the top row first; row 0 of the board is the bottom one.
		int[,] g = new int[grid.Count, grid[0].Length];
		for(int i = 0; i < grid.Count; i++)
		{
			for(int j = 0; j < grid[i].Length; j++)
			{
				g[grid.Count - 1 - i, j] = grid[i][j];
			}
		}
		_grids[name] = g;
	}

	/// <summary>
	/// Walks each belt from its start (flag 1) to its end (flag 2) and writes each one's partner
	/// cell into the other's code.
	/// </summary>
	void LinkArrows()
	{
		int[,] a;
		if(!_grids.TryGetValue("arrow", out a))
		{
			return;
		}

		for(int x = 0; x < _row; x++)
		{
			for(int y = 0; y < _colum; y++)
			{
				if(a[x, y] % 100 / 10 != 1)
				{
					continue;
				}

				int cx = x, cy = y;
				for(int step = 0; step < _row * _colum; step++)
				{
					int d = a[cx, cy] % 10;
					cx += d == 1 ? 1 : (d == 2 ? -1 : 0);
					cy += d == 3 ? -1 : (d == 4 ? 1 : 0);
					if(cx < 0 || cx >= _row || cy < 0 || cy >= _colum || a[cx, cy] == 0)
					{
						break;
					}

					if(a[cx, cy] % 100 / 10 == 2)
					{
						a[x, y] += (cx * 100 + cy) * 100;
						a[cx, cy] += (x * 100 + y) * 100;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Loads the stage into the seven layer grids and gives its mode, moves and cube type count.
	/// Returns the number of wall cells.
	/// </summary>
	public int GetStageData(int stage, ref int[,] data, ref int[,] arrow, ref int[,] border, ref int[,] color, ref int[,] volution, ref int[,] sand, ref int[,] mud, out int mode, out int moves, out int cubeTypeCount)
	{
		Load(stage);

		Fill(data, "cells");
		Fill(arrow, "arrow");
		Fill(border, "border");
		Fill(color, "color");
		Fill(sand, "sand");
		Fill(mud, "mud");
		Array.Clear(volution, 0, volution.Length);
		foreach(int[] p in _portals)
		{
			// portal sourceRow sourceColum exitRow exitColum
			if(p[0] >= 1)
			{
				volution[p[0] - 1, p[1]] = (p[2] * 100 + p[3]) * 10 + 1;
			}
			if(p[2] + 1 < volution.GetLength(0))
			{
				volution[p[2] + 1, p[3]] = (p[0] * 100 + p[1]) * 10 + 2;
			}
		}

		mode = Key("mode", 0, StageManager.STAGE_MODE_SCORE);
		moves = Key("moves", 0, 0);
		cubeTypeCount = Key("colors", 0, 5);

		return Count(c => c == GameCube.C_WALL);
	}

	void Fill(int[,] target, string name)
	{
		Array.Clear(target, 0, target.Length);
		int[,] g;
		if(!_grids.TryGetValue(name, out g))
		{
			return;
		}

		for(int x = 0; x < g.GetLength(0); x++)
		{
			for(int y = 0; y < g.GetLength(1); y++)
			{
				target[x, y] = g[x, y];
			}
		}
	}

	int Key(string name, int index, int def)
	{
		int[] v;
		if(_keys.TryGetValue(name, out v) && index >= 0 && index < v.Length)
		{
			return v[index];
		}

		return def;
	}

	int Count(Func<int, bool> match)
	{
		int num = 0;
		int[,] g = _grids["cells"];
		for(int x = 0; x < _row; x++)
		{
			for(int y = 0; y < _colum; y++)
			{
				if(match(g[x, y]))
				{
					num++;
				}
			}
		}

		return num;
	}

	int CountLayer(string name)
	{
		int num = 0;
		int[,] g;
		if(_grids.TryGetValue(name, out g))
		{
			foreach(int v in g)
			{
				if(v != 0)
				{
					num++;
				}
			}
		}

		return num;
	}

	// A count key in the file overrides the count taken from the board.
	int Target(string name, Func<int, bool> match)
	{
		return Key(name, 0, Count(match));
	}

	static bool In(int c, int lo, int hi)
	{
		return c >= lo && c <= hi;
	}

	bool Wall(int x, int y)
	{
		return _grids["cells"][x, y] == GameCube.C_WALL;
	}

	public int GetStageRow()
	{
		return _row;
	}

	public int GetStageColum()
	{
		return _colum;
	}

	public int GetActuralRowNum()
	{
		int n = 0;
		for(int x = 0; x < _row; x++)
		{
			for(int y = 0; y < _colum; y++)
			{
				if(!Wall(x, y))
				{
					n++;
					break;
				}
			}
		}

		return n;
	}

	public int GetActuralColumNum()
	{
		int n = 0;
		for(int y = 0; y < _colum; y++)
		{
			for(int x = 0; x < _row; x++)
			{
				if(!Wall(x, y))
				{
					n++;
					break;
				}
			}
		}

		return n;
	}

	/// <summary>
	/// Highest row holding a cell; new tiles enter there.
	/// </summary>
	public int GetToppestRow()
	{
		for(int x = _row - 1; x >= 0; x--)
		{
			for(int y = 0; y < _colum; y++)
			{
				if(!Wall(x, y))
				{
					return x;
				}
			}
		}

		return 0;
	}

	public int GetBottomRow()
	{
		for(int x = 0; x < _row; x++)
		{
			for(int y = 0; y < _colum; y++)
			{
				if(!Wall(x, y))
				{
					return x;
				}
			}
		}

		return 0;
	}

	public int GetBottomRow(int colIndex)
	{
		for(int x = 0; x < _row && colIndex >= 0 && colIndex < _colum; x++)
		{
			if(!Wall(x, colIndex))
			{
				return x;
			}
		}

		return 0;
	}

	public void GetStageTargetScore(out int targetScore, out int fullScore)
	{
		targetScore = Key("score", 0, 0);
		fullScore = Key("score", 1, targetScore);
	}

	// gather type1 target1 type2 target2 ...; slots are numbered 1 to 4.
	public int GetGatherType(int i)
	{
		return Key("gather", (i - 1) * 2, 0);
	}

	public int GetGatherTypeEx(int i)
	{
		return Key("gatherex", i - 1, GetGatherType(i));
	}

	public void GetStageGatherTarget(out int t1, out int t2, out int t3, out int t4)
	{
		t1 = Key("gather", 1, 0);
		t2 = Key("gather", 3, 0);
		t3 = Key("gather", 5, 0);
		t4 = Key("gather", 7, 0);
	}

	// rescue count credit1 credit2 credit3 credit4
	public int GetRescueTarget(out int c1, out int c2, out int c3, out int c4)
	{
		c1 = Key("rescue", 1, 0);
		c2 = Key("rescue", 2, c1);
		c3 = Key("rescue", 3, c1);
		c4 = Key("rescue", 4, c1);
		return Key("rescue", 0, Count(c => c == ItemType.BACKGROUND_BLANK_TRAPPED_FRUIT || c == ItemType.BACKGROUND_BLANK_TRAPPED_INMUD_FRUIT));
	}

	public int GetDiamondTarget()
	{
		return Key("diamond", 0, 0);
	}

	public int GetEggTarget()
	{
		return Key("egg", 0, 0);
	}

	public int GetPigTarget()
	{
		return Key("pig", 0, 0);
	}

	// boss target cubeType1 cubeType2 cubeType3
	public int GetBossTarget()
	{
		return Key("boss", 0, 0);
	}

	public int GetBossCubeType(int i)
	{
		return Key("boss", i, 0);
	}

	public int GetColorSeq()
	{
		return Key("colorseq", 0, 0);
	}

	public int GetMushroomTarget()
	{
		return Target("mushroom", c => In(c, 8, 12) || In(c, 39, 58));
	}

	public int GetEnemyTarget()
	{
		return Target("enemy", c => In(c, 24, 26) || In(c, 623, 634));
	}

	public int GetFlowerTarget()
	{
		return Target("flower", c => In(c, 36, 38));
	}

	public int GetStageTargetMud()
	{
		return Key("mud", 0, Count(c => In(c, 14, 21) || In(c, 39, 58) || In(c, 66, 85) || In(c, 99, 110) || In(c, 607, 658) || In(c, 791, 794)) + CountLayer("mud"));
	}

	public int GetStageTargetFoam()
	{
		return Target("foam", c => In(c, 666, 701));
	}

	public int GetStageTargetFoamFix()
	{
		return Target("foamfix", c => In(c, 702, 713));
	}

	public int GetTargetSand()
	{
		return Key("sand", 0, CountLayer("sand"));
	}

	public int GetStageCandyPotNum()
	{
		return Target("candypot", c => In(c, 721, 744));
	}

	public int GetStageJewelsNum()
	{
		return Key("jewels", 0, CountLayer("gold"));
	}

	public int GetStageKeyNum()
	{
		return Target("key", c => c == GameCube.C_KEY || In(c, 93, 95) || In(c, 647, 658));
	}

	public int GetStageCaseNum()
	{
		return Target("case", c => In(c, 881, 930));
	}

	public int GetStageCaseTarget()
	{
		return Key("casetarget", 0, GetStageCaseNum());
	}

	public int GetChainLockTarget()
	{
		return Target("chainlock", c => c == 866);
	}

	public int GetChainedTarget()
	{
		return Target("chained", c => In(c, 66, 85) || In(c, 211, 215) || In(c, 217, 600) || In(c, 967, 971) || In(c, 938, 942));
	}

	public int GetCloudWallTarget()
	{
		return Target("cloudwall", c => In(c, 96, 110));
	}

	public int GetMuskTarget()
	{
		return Target("musk", c => In(c, 602, 622));
	}

	public int GetBlackHoleTarget()
	{
		return Target("blackhole", c => c == 868 || In(c, 870, 878));
	}

	public bool HaveSoap()
	{
		return Count(c => c == 715) > 0;
	}

	public bool HaveWasher()
	{
		return Count(c => c == 714) > 0;
	}

	public bool HaveCandyBox()
	{
		return Count(c => In(c, 717, 720)) > 0;
	}

	public bool HaveEggyPot()
	{
		return Count(c => c == 764) > 0;
	}

	public bool IsBirthBall()
	{
		return _keys.ContainsKey("ball");
	}

	public bool IsBirthDarts()
	{
		return _keys.ContainsKey("darts");
	}

	public int GetBirthDartsRate()
	{
		return Key("darts", 0, 10);
	}

	public bool IsBirthSailBoat()
	{
		return _keys.ContainsKey("sailboat");
	}

	public int GetBirthSailBoatRate()
	{
		return Key("sailboat", 0, 10);
	}

	public bool DiamondForbiddenBirthInColum(int c)
	{
		int[] v;
		return _keys.TryGetValue("nodiamond", out v) && Array.IndexOf(v, c) >= 0;
	}

	public bool IsBlockNeedToGolden(int x, int y)
	{
		int[,] g;
		return x >= 0 && x < _row && y >= 0 && y < _colum && _grids.TryGetValue("gold", out g) && g[x, y] != 0;
	}
}
