/*
 * Answers questions about single cells of the stage grid _stageData by comparing the integer code
 * stored there against fixed values or bands of values. Each method first checks x against
 * 0..row-1 and y against 0..colum-1. An off-grid cell is treated as a miss, returning false, -1 or
 * zeros without touching the array. Most methods only read; the three SetBackgroundWhiteMine
 * methods overwrite a cell so the matching BackgroundWhiteMine query then returns true. Several
 * queries share codes: GetBackgroundBlackHoleNum, BackgroundBlackHole1–9 and
 * BackgroundBlackHoleAll all use 870–878, and BackgroundHoleAll covers the black hole codes plus
 * the six GetBackgroundHoleNum_n ranges.
 */
using UnityEngine;

public partial class StageManager
{
	/// <summary>
	/// Splits a cell code in 881–930 into three parts by bands of ten. caseT is the first code of
	/// the band (881, 891, 901, 911 or 921), cubeT is 1, 2, 4, 5 or 6 for those bands in that
	/// order, and caseN is the code's position in the band from 1 to 9. Example: 905 gives caseT
	/// 901, cubeT 4 and caseN 5.
	/// </summary>
	public void GetBackgroundCaseTypeAndNum(int x, int y, out int caseT, out int cubeT, out int caseN)
	{
		// All three outputs start at zero, which is what callers get for an off-grid cell or a
		// code outside 881–930, because the early returns below leave them untouched.
		caseT = (caseN = (cubeT = 0));
		if (x < 0 || x >= this.row)
		{
			return;
		}
		if (y < 0 || y >= this.colum)
		{
			return;
		}
		// The caseT band checks include the code ending in 0, so 890 still gets caseT 881, while
		// the cubeT and caseN lists below stop at the code ending in 9; a code such as 910
		// therefore yields caseT 901 with cubeT and caseN left at 0.
		if (this._stageData[x, y] >= 881 && this._stageData[x, y] <= 890)
		{
			caseT = 881;
		}
		if (this._stageData[x, y] >= 891 && this._stageData[x, y] <= 900)
		{
			caseT = 891;
		}
		if (this._stageData[x, y] >= 901 && this._stageData[x, y] <= 910)
		{
			caseT = 901;
		}
		if (this._stageData[x, y] >= 911 && this._stageData[x, y] <= 920)
		{
			caseT = 911;
		}
		if (this._stageData[x, y] >= 921 && this._stageData[x, y] <= 930)
		{
			caseT = 921;
		}
		// cubeT skips 3: the five bands map to 1, 2, 4, 5 and 6. The checks are separate ifs, but
		// the bands do not overlap, so at most one of them assigns.
		if (this._stageData[x, y] == 881 || this._stageData[x, y] == 882 || this._stageData[x, y] == 883 || this._stageData[x, y] == 884 || this._stageData[x, y] == 885 || this._stageData[x, y] == 886 || this._stageData[x, y] == 887 || this._stageData[x, y] == 888 || this._stageData[x, y] == 889)
		{
			cubeT = 1;
		}
		if (this._stageData[x, y] == 891 || this._stageData[x, y] == 892 || this._stageData[x, y] == 893 || this._stageData[x, y] == 894 || this._stageData[x, y] == 895 || this._stageData[x, y] == 896 || this._stageData[x, y] == 897 || this._stageData[x, y] == 898 || this._stageData[x, y] == 899)
		{
			cubeT = 2;
		}
		if (this._stageData[x, y] == 901 || this._stageData[x, y] == 902 || this._stageData[x, y] == 903 || this._stageData[x, y] == 904 || this._stageData[x, y] == 905 || this._stageData[x, y] == 906 || this._stageData[x, y] == 907 || this._stageData[x, y] == 908 || this._stageData[x, y] == 909)
		{
			cubeT = 4;
		}
		if (this._stageData[x, y] == 911 || this._stageData[x, y] == 912 || this._stageData[x, y] == 913 || this._stageData[x, y] == 914 || this._stageData[x, y] == 915 || this._stageData[x, y] == 916 || this._stageData[x, y] == 917 || this._stageData[x, y] == 918 || this._stageData[x, y] == 919)
		{
			cubeT = 5;
		}
		if (this._stageData[x, y] == 921 || this._stageData[x, y] == 922 || this._stageData[x, y] == 923 || this._stageData[x, y] == 924 || this._stageData[x, y] == 925 || this._stageData[x, y] == 926 || this._stageData[x, y] == 927 || this._stageData[x, y] == 928 || this._stageData[x, y] == 929)
		{
			cubeT = 6;
		}
		// caseN is the last digit of the code, taken from the same position in each of the five
		// bands; e.g. 883, 893, 903, 913 and 923 all give 3.
		if (this._stageData[x, y] == 881 || this._stageData[x, y] == 891 || this._stageData[x, y] == 901 || this._stageData[x, y] == 911 || this._stageData[x, y] == 921)
		{
			caseN = 1;
		}
		if (this._stageData[x, y] == 882 || this._stageData[x, y] == 892 || this._stageData[x, y] == 902 || this._stageData[x, y] == 912 || this._stageData[x, y] == 922)
		{
			caseN = 2;
		}
		if (this._stageData[x, y] == 883 || this._stageData[x, y] == 893 || this._stageData[x, y] == 903 || this._stageData[x, y] == 913 || this._stageData[x, y] == 923)
		{
			caseN = 3;
		}
		if (this._stageData[x, y] == 884 || this._stageData[x, y] == 894 || this._stageData[x, y] == 904 || this._stageData[x, y] == 914 || this._stageData[x, y] == 924)
		{
			caseN = 4;
		}
		if (this._stageData[x, y] == 885 || this._stageData[x, y] == 895 || this._stageData[x, y] == 905 || this._stageData[x, y] == 915 || this._stageData[x, y] == 925)
		{
			caseN = 5;
		}
		if (this._stageData[x, y] == 886 || this._stageData[x, y] == 896 || this._stageData[x, y] == 906 || this._stageData[x, y] == 916 || this._stageData[x, y] == 926)
		{
			caseN = 6;
		}
		if (this._stageData[x, y] == 887 || this._stageData[x, y] == 897 || this._stageData[x, y] == 907 || this._stageData[x, y] == 917 || this._stageData[x, y] == 927)
		{
			caseN = 7;
		}
		if (this._stageData[x, y] == 888 || this._stageData[x, y] == 898 || this._stageData[x, y] == 908 || this._stageData[x, y] == 918 || this._stageData[x, y] == 928)
		{
			caseN = 8;
		}
		if (this._stageData[x, y] == 889 || this._stageData[x, y] == 899 || this._stageData[x, y] == 909 || this._stageData[x, y] == 919 || this._stageData[x, y] == 929)
		{
			caseN = 9;
		}
	}

	/// <summary>
	/// True only when the cell lies on the grid and holds 866; &amp;&amp; short-circuits, so an
	/// off-grid pair is never used as an index.
	/// </summary>
	public bool BackgroundChainLock(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 866;
	}

	/// <summary>
	/// Same bounds rule as BackgroundChainLock, matching code 867.
	/// </summary>
	public bool BackgroundChainKey(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 867;
	}

	/// <summary>
	/// Maps codes 870–878 to 1–9 (code minus 869), so 874 returns 5; BackgroundBlackHole1–9 test
	/// these same codes one at a time. Code 868 is accepted by BackgroundBlackHoleAll but returns
	/// -1 here, as do off-grid cells and every other code, so callers must read -1 as no numbered
	/// black hole.
	/// </summary>
	public int GetBackgroundBlackHoleNum(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return -1;
		}
		if (y < 0 || y >= this.colum)
		{
			return -1;
		}
		if (this._stageData[x, y] == 870)
		{
			return 1;
		}
		if (this._stageData[x, y] == 871)
		{
			return 2;
		}
		if (this._stageData[x, y] == 872)
		{
			return 3;
		}
		if (this._stageData[x, y] == 873)
		{
			return 4;
		}
		if (this._stageData[x, y] == 874)
		{
			return 5;
		}
		if (this._stageData[x, y] == 875)
		{
			return 6;
		}
		if (this._stageData[x, y] == 876)
		{
			return 7;
		}
		if (this._stageData[x, y] == 877)
		{
			return 8;
		}
		if (this._stageData[x, y] == 878)
		{
			return 9;
		}
		return -1;
	}

	/// <summary>
	/// Maps 802–810 to 1–9 (code minus 801). Returns -1 for off-grid cells and any other code,
	/// including 800 and 811, which BackgroundHoleAll still accepts.
	/// </summary>
	public int GetBackgroundHoleNum_1(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return -1;
		}
		if (y < 0 || y >= this.colum)
		{
			return -1;
		}
		if (this._stageData[x, y] == 802)
		{
			return 1;
		}
		if (this._stageData[x, y] == 803)
		{
			return 2;
		}
		if (this._stageData[x, y] == 804)
		{
			return 3;
		}
		if (this._stageData[x, y] == 805)
		{
			return 4;
		}
		if (this._stageData[x, y] == 806)
		{
			return 5;
		}
		if (this._stageData[x, y] == 807)
		{
			return 6;
		}
		if (this._stageData[x, y] == 808)
		{
			return 7;
		}
		if (this._stageData[x, y] == 809)
		{
			return 8;
		}
		if (this._stageData[x, y] == 810)
		{
			return 9;
		}
		return -1;
	}

	/// <summary>
	/// Same scheme as GetBackgroundHoleNum_1 with the range moved up by 11: 813–821 give 1–9 (code
	/// minus 812), e.g. 817 returns 5.
	/// </summary>
	public int GetBackgroundHoleNum_2(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return -1;
		}
		if (y < 0 || y >= this.colum)
		{
			return -1;
		}
		if (this._stageData[x, y] == 813)
		{
			return 1;
		}
		if (this._stageData[x, y] == 814)
		{
			return 2;
		}
		if (this._stageData[x, y] == 815)
		{
			return 3;
		}
		if (this._stageData[x, y] == 816)
		{
			return 4;
		}
		if (this._stageData[x, y] == 817)
		{
			return 5;
		}
		if (this._stageData[x, y] == 818)
		{
			return 6;
		}
		if (this._stageData[x, y] == 819)
		{
			return 7;
		}
		if (this._stageData[x, y] == 820)
		{
			return 8;
		}
		if (this._stageData[x, y] == 821)
		{
			return 9;
		}
		return -1;
	}

	/// <summary>
	/// 824–832 give 1–9 (code minus 823). Each GetBackgroundHoleNum_n range starts 11 above the
	/// previous one, leaving codes such as 833 between groups that map to -1.
	/// </summary>
	public int GetBackgroundHoleNum_3(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return -1;
		}
		if (y < 0 || y >= this.colum)
		{
			return -1;
		}
		if (this._stageData[x, y] == 824)
		{
			return 1;
		}
		if (this._stageData[x, y] == 825)
		{
			return 2;
		}
		if (this._stageData[x, y] == 826)
		{
			return 3;
		}
		if (this._stageData[x, y] == 827)
		{
			return 4;
		}
		if (this._stageData[x, y] == 828)
		{
			return 5;
		}
		if (this._stageData[x, y] == 829)
		{
			return 6;
		}
		if (this._stageData[x, y] == 830)
		{
			return 7;
		}
		if (this._stageData[x, y] == 831)
		{
			return 8;
		}
		if (this._stageData[x, y] == 832)
		{
			return 9;
		}
		return -1;
	}

	/// <summary>
	/// 835–843 give 1–9 (code minus 834); -1 otherwise.
	/// </summary>
	public int GetBackgroundHoleNum_4(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return -1;
		}
		if (y < 0 || y >= this.colum)
		{
			return -1;
		}
		if (this._stageData[x, y] == 835)
		{
			return 1;
		}
		if (this._stageData[x, y] == 836)
		{
			return 2;
		}
		if (this._stageData[x, y] == 837)
		{
			return 3;
		}
		if (this._stageData[x, y] == 838)
		{
			return 4;
		}
		if (this._stageData[x, y] == 839)
		{
			return 5;
		}
		if (this._stageData[x, y] == 840)
		{
			return 6;
		}
		if (this._stageData[x, y] == 841)
		{
			return 7;
		}
		if (this._stageData[x, y] == 842)
		{
			return 8;
		}
		if (this._stageData[x, y] == 843)
		{
			return 9;
		}
		return -1;
	}

	/// <summary>
	/// 846–854 give 1–9 (code minus 845); -1 otherwise.
	/// </summary>
	public int GetBackgroundHoleNum_5(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return -1;
		}
		if (y < 0 || y >= this.colum)
		{
			return -1;
		}
		if (this._stageData[x, y] == 846)
		{
			return 1;
		}
		if (this._stageData[x, y] == 847)
		{
			return 2;
		}
		if (this._stageData[x, y] == 848)
		{
			return 3;
		}
		if (this._stageData[x, y] == 849)
		{
			return 4;
		}
		if (this._stageData[x, y] == 850)
		{
			return 5;
		}
		if (this._stageData[x, y] == 851)
		{
			return 6;
		}
		if (this._stageData[x, y] == 852)
		{
			return 7;
		}
		if (this._stageData[x, y] == 853)
		{
			return 8;
		}
		if (this._stageData[x, y] == 854)
		{
			return 9;
		}
		return -1;
	}

	/// <summary>
	/// 857–865 give 1–9 (code minus 856). The next code, 866, belongs to BackgroundChainLock and is
	/// not part of this group.
	/// </summary>
	public int GetBackgroundHoleNum_6(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return -1;
		}
		if (y < 0 || y >= this.colum)
		{
			return -1;
		}
		if (this._stageData[x, y] == 857)
		{
			return 1;
		}
		if (this._stageData[x, y] == 858)
		{
			return 2;
		}
		if (this._stageData[x, y] == 859)
		{
			return 3;
		}
		if (this._stageData[x, y] == 860)
		{
			return 4;
		}
		if (this._stageData[x, y] == 861)
		{
			return 5;
		}
		if (this._stageData[x, y] == 862)
		{
			return 6;
		}
		if (this._stageData[x, y] == 863)
		{
			return 7;
		}
		if (this._stageData[x, y] == 864)
		{
			return 8;
		}
		if (this._stageData[x, y] == 865)
		{
			return 9;
		}
		return -1;
	}

	/// <summary>
	/// True for 800, 802–811, 813–822, 824–833, 835–844, 846–855, 857–865, 868 and 870–878. That
	/// covers every code the six GetBackgroundHoleNum_n methods and GetBackgroundBlackHoleNum map
	/// to 1–9. It also covers 800, 868 and the code right after each of the first five groups (811,
	/// 822, 833, 844, 855). Codes 801, 812, 823, 834, 845, 856, 866, 867 and 869 are not matched. A
	/// code added to one of those getters is not matched here unless it is listed here too.
	/// </summary>
	public bool BackgroundHoleAll(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && (this._stageData[x, y] == 868 || this._stageData[x, y] == 870 || this._stageData[x, y] == 871 || this._stageData[x, y] == 872 || this._stageData[x, y] == 873 || this._stageData[x, y] == 874 || this._stageData[x, y] == 875 || this._stageData[x, y] == 876 || this._stageData[x, y] == 877 || this._stageData[x, y] == 878 || this._stageData[x, y] == 800 || this._stageData[x, y] == 802 || this._stageData[x, y] == 803 || this._stageData[x, y] == 804 || this._stageData[x, y] == 805 || this._stageData[x, y] == 806 || this._stageData[x, y] == 807 || this._stageData[x, y] == 808 || this._stageData[x, y] == 809 || this._stageData[x, y] == 810 || this._stageData[x, y] == 811 || this._stageData[x, y] == 813 || this._stageData[x, y] == 814 || this._stageData[x, y] == 815 || this._stageData[x, y] == 816 || this._stageData[x, y] == 817 || this._stageData[x, y] == 818 || this._stageData[x, y] == 819 || this._stageData[x, y] == 820 || this._stageData[x, y] == 821 || this._stageData[x, y] == 822 || this._stageData[x, y] == 824 || this._stageData[x, y] == 825 || this._stageData[x, y] == 826 || this._stageData[x, y] == 827 || this._stageData[x, y] == 828 || this._stageData[x, y] == 829 || this._stageData[x, y] == 830 || this._stageData[x, y] == 831 || this._stageData[x, y] == 832 || this._stageData[x, y] == 833 || this._stageData[x, y] == 835 || this._stageData[x, y] == 836 || this._stageData[x, y] == 837 || this._stageData[x, y] == 838 || this._stageData[x, y] == 839 || this._stageData[x, y] == 840 || this._stageData[x, y] == 841 || this._stageData[x, y] == 842 || this._stageData[x, y] == 843 || this._stageData[x, y] == 844 || this._stageData[x, y] == 846 || this._stageData[x, y] == 847 || this._stageData[x, y] == 848 || this._stageData[x, y] == 849 || this._stageData[x, y] == 850 || this._stageData[x, y] == 851 || this._stageData[x, y] == 852 || this._stageData[x, y] == 853 || this._stageData[x, y] == 854 || this._stageData[x, y] == 855 || this._stageData[x, y] == 857 || this._stageData[x, y] == 858 || this._stageData[x, y] == 859 || this._stageData[x, y] == 860 || this._stageData[x, y] == 861 || this._stageData[x, y] == 862 || this._stageData[x, y] == 863 || this._stageData[x, y] == 864 || this._stageData[x, y] == 865);
	}

	/// <summary>
	/// Codes 931, 932 and 933 are read by BackgroundWhiteMine1–3 and written by the matching
	/// setters.
	/// </summary>
	public bool BackgroundWhiteMine1(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 931;
	}

	/// <summary>
	/// Overwrites whatever code the cell held with 931. Afterwards BackgroundWhiteMine1 is true,
	/// and any query that matched the old code, such as a hole code, no longer does. Off-grid
	/// coordinates are ignored without error.
	/// </summary>
	public void SetBackgroundWhiteMine1(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return;
		}
		if (y < 0 || y >= this.colum)
		{
			return;
		}
		this._stageData[x, y] = 931;
	}

	public bool BackgroundWhiteMine2(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 932;
	}

	/// <summary>
	/// Same as SetBackgroundWhiteMine1 but writes 932.
	/// </summary>
	public void SetBackgroundWhiteMine2(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return;
		}
		if (y < 0 || y >= this.colum)
		{
			return;
		}
		this._stageData[x, y] = 932;
	}

	public bool BackgroundWhiteMine3(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 933;
	}

	/// <summary>
	/// Writes 933; off-grid cells are ignored.
	/// </summary>
	public void SetBackgroundWhiteMine3(int x, int y)
	{
		if (x < 0 || x >= this.row)
		{
			return;
		}
		if (y < 0 || y >= this.colum)
		{
			return;
		}
		this._stageData[x, y] = 933;
	}

	/// <summary>
	/// BackgroundFire1–4 match the consecutive codes 934–937, one code each, with the same off-grid
	/// false rule.
	/// </summary>
	public bool BackgroundFire1(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 934;
	}

	public bool BackgroundFire2(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 935;
	}

	public bool BackgroundFire3(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 936;
	}

	public bool BackgroundFire4(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 937;
	}

	/// <summary>
	/// BackgroundBlackHole1–9 test 870–878 singly; BackgroundBlackHoleN is true exactly when
	/// GetBackgroundBlackHoleNum returns N.
	/// </summary>
	public bool BackgroundBlackHole1(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 870;
	}

	public bool BackgroundBlackHole2(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 871;
	}

	public bool BackgroundBlackHole3(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 872;
	}

	public bool BackgroundBlackHole4(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 873;
	}

	public bool BackgroundBlackHole5(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 874;
	}

	public bool BackgroundBlackHole6(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 875;
	}

	public bool BackgroundBlackHole7(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 876;
	}

	public bool BackgroundBlackHole8(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 877;
	}

	public bool BackgroundBlackHole9(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 878;
	}

	/// <summary>
	/// Code 868 has no number from GetBackgroundBlackHoleNum but counts for both
	/// BackgroundBlackHoleAll and BackgroundHoleAll.
	/// </summary>
	public bool BackgroundBlackHole(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 868;
	}

	/// <summary>
	/// True for 868 or 870–878, i.e. whenever BackgroundBlackHole or any of BackgroundBlackHole1–9
	/// is true; 869 is not included. Every code accepted here is also accepted by
	/// BackgroundHoleAll.
	/// </summary>
	public bool BackgroundBlackHoleAll(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && (this._stageData[x, y] == 868 || this._stageData[x, y] == 870 || this._stageData[x, y] == 871 || this._stageData[x, y] == 872 || this._stageData[x, y] == 873 || this._stageData[x, y] == 874 || this._stageData[x, y] == 875 || this._stageData[x, y] == 876 || this._stageData[x, y] == 877 || this._stageData[x, y] == 878);
	}

	/// <summary>
	/// The remaining queries each match a single code between 947 and 965, with 948 and 955 unused,
	/// and only read the cell.
	/// </summary>
	public bool BackgroundTwoLight(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 947;
	}

	public bool BackgroundSailBoat(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 949;
	}

	public bool BackgroundDarts(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 950;
	}

	public bool BackgroundCrossBow(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 951;
	}

	public bool BackgroundCrossBowReady(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 952;
	}

	public bool BackgroundCarriage(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 953;
	}

	/// <summary>
	/// Matches 954; 955 is skipped, and the IceHeart queries use 956–958.
	/// </summary>
	public bool BackgroundSpreadIceSource(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 954;
	}

	public bool BackgroundIceHeart1(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 956;
	}

	public bool BackgroundIceHeart2(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 957;
	}

	public bool BackgroundIceHeart3(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 958;
	}

	public bool BackgroundAX(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 959;
	}

	public bool BackgroundDriftingBottle(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 960;
	}

	public bool BackgroundSpider(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 961;
	}

	public bool BackgroundSpiderNet(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 962;
	}

	/// <summary>
	/// BackgroundSnowMonster1–3 match 963, 964 and 965.
	/// </summary>
	public bool BackgroundSnowMonster1(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 963;
	}

	public bool BackgroundSnowMonster2(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 964;
	}

	public bool BackgroundSnowMonster3(int x, int y)
	{
		return x >= 0 && x < this.row && (y >= 0 && y < this.colum) && this._stageData[x, y] == 965;
	}
}
