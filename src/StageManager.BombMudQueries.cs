/*
 * Answers yes-or-no questions about single cells of the stage grid by comparing the integer code
 * stored in _stageData[x, y] against one fixed code or one band of codes. Every method first
 * rejects coordinates off the board, testing x against row and y against colum, so callers can
 * probe a neighbour past any edge and get false back, or no write for the setters. The bomb
 * queries also turn the matched code into a counter through an out parameter. The pumpkin setters
 * are the only members here that change the grid, and any query made afterwards on the same cell
 * sees the code they wrote. Apart from the grid and its two bounds the methods share no state, so
 * they can be called in any order.
 */
using UnityEngine;

public partial class StageManager
{

    #region Blank

    /// <summary>
    /// True only when the cell code is exactly 46. The blank-mushroom queries in this region each
    /// test one code, running from 46 up to 58 with no gaps or overlaps, so at most one of them can
    /// be true for a given cell.
    /// </summary>
    public bool BackgroundBlankMushroom2Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        // The y coordinate is bounded by colum while x is bounded by row, so the two limits can
        // differ. Both checks must pass before _stageData is read, and either one failing ends the
        // method with false.
        if (y < 0 || y >= colum)
        {
            return false;
        }
        // This is an equality test, not a range. A neighbouring code such as 47 is reported by
        // BackgroundBlankMushroom3Mud1 instead, so callers that accept several kinds must ask each
        // query in turn.
        return _stageData[x, y] == 46;
    }


    /// <summary>
    /// The Mushroom3 codes occupy 47 to 50 in Mud1 to Mud4 order, so the code is 47 plus the Mud
    /// number minus one. This query tests 47.
    /// </summary>
    public bool BackgroundBlankMushroom3Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 47;
    }

    /// <summary>
    /// Tests code 48, which is 47 + 2 − 1 for Mud2. Off-board coordinates such as (row, 0) give
    /// false without reading the grid.
    /// </summary>
    public bool BackgroundBlankMushroom3Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 48;
    }

    /// <summary>
    /// Tests code 49, from 47 + 3 − 1. A cell holding 49 makes this query true and every other
    /// blank-mushroom query false.
    /// </summary>
    public bool BackgroundBlankMushroom3Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 49;
    }

    /// <summary>
    /// Tests code 50, the last Mushroom3 code. The next query's code, 51, begins the Mushroom4 run.
    /// </summary>
    public bool BackgroundBlankMushroom3Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 50;
    }


    /// <summary>
    /// The Mushroom4 codes occupy 51 to 54 in the same Mud order, so the code is 51 plus the Mud
    /// number minus one. This query tests 51.
    /// </summary>
    public bool BackgroundBlankMushroom4Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 51;
    }

    /// <summary>
    /// Tests code 52, from 51 + 2 − 1. The bounds checks run first, so a negative x or y gives
    /// false.
    /// </summary>
    public bool BackgroundBlankMushroom4Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 52;
    }

    /// <summary>
    /// Tests code 53, from 51 + 3 − 1.
    /// </summary>
    public bool BackgroundBlankMushroom4Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 53;
    }

    /// <summary>
    /// Tests code 54, the last Mushroom4 code, from 51 + 4 − 1.
    /// </summary>
    public bool BackgroundBlankMushroom4Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 54;
    }


    /// <summary>
    /// The Mushroom5 codes run from 55 to 58, again as 55 plus the Mud number minus one. This query
    /// tests 55.
    /// </summary>
    public bool BackgroundBlankMushroom5Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 55;
    }

    /// <summary>
    /// Tests code 56, from 55 + 2 − 1.
    /// </summary>
    public bool BackgroundBlankMushroom5Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 56;
    }

    /// <summary>
    /// Tests code 57, from 55 + 3 − 1.
    /// </summary>
    public bool BackgroundBlankMushroom5Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 57;
    }

    /// <summary>
    /// Tests code 58, the highest code in the blank-mushroom group. Any code above 58 is false for
    /// every query in that group.
    /// </summary>
    public bool BackgroundBlankMushroom5Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 58;
    }

    #endregion

    #region Flower


    /// <summary>
    /// The flower queries test the three consecutive codes 36, 37 and 38, one per query. A cell
    /// holding 37 therefore makes only BackgroundFlower2 true.
    /// </summary>
    public bool BackgroundFlower1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 36;
    }

    /// <summary>
    /// Tests code 37. The result is false for x outside 0 to row − 1 or y outside 0 to colum − 1,
    /// whatever the grid holds.
    /// </summary>
    public bool BackgroundFlower2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 37;
    }
    /// <summary>
    /// Tests code 38, the last flower code. A y equal to colum is already off the board and gives
    /// false.
    /// </summary>
    public bool BackgroundFlower3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 38;
    }


    #endregion

    #region Pumpkin


    /// <summary>
    /// The pumpkin queries read codes 60 to 63. Each one has a setter below that writes the same
    /// code, so calling the setter and then the query on the same in-range cell returns true.
    /// </summary>
    public bool BackgroundPumpkin1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 60;
    }

    /// <summary>
    /// Replaces whatever code the cell held with 60. Off-board coordinates are ignored without an
    /// error or a return value, so the caller cannot tell from this method whether a write
    /// happened.
    /// </summary>
    public void SetBackgroundPumpkin1(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return;
        }
        if (y < 0 || y >= colum)
        {
            return;
        }
        // The earlier code is discarded. A cell that matched another query in this file, such as a
        // flower or a chain code, stops matching it once this write is done.
        _stageData[x, y] = 60;
    }


    /// <summary>
    /// Tests code 61, the code that SetBackgroundPumpkin2 writes.
    /// </summary>
    public bool BackgroundPumpkin2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 61;
    }
    /// <summary>
    /// Writes 61 over the current code. Calling it on a cell that already holds 61 leaves the grid
    /// unchanged.
    /// </summary>
    public void SetBackgroundPumpkin2(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return;
        }
        if (y < 0 || y >= colum)
        {
            return;
        }
        _stageData[x, y] = 61;
    }


    /// <summary>
    /// Tests code 62, the code that SetBackgroundPumpkin3 writes.
    /// </summary>
    public bool BackgroundPumpkin3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 62;
    }

    /// <summary>
    /// Writes 62 after the same two bounds checks. For out-of-range x or y the grid is left
    /// untouched.
    /// </summary>
    public void SetBackgroundPumpkin3(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return;
        }
        if (y < 0 || y >= colum)
        {
            return;
        }
        _stageData[x, y] = 62;
    }

    /// <summary>
    /// Tests code 63, the highest pumpkin code.
    /// </summary>
    public bool BackgroundPumpkin4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 63;
    }

    /// <summary>
    /// Writes 63, so the cell then matches BackgroundPumpkin4 and no other pumpkin query.
    /// </summary>
    public void SetBackgroundPumpkin4(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return;
        }
        if (y < 0 || y >= colum)
        {
            return;
        }
        _stageData[x, y] = 63;
    }
    #endregion

    #region Chain Block

    /// <summary>
    /// The chain-with-mud codes come in blocks of four: Chain1 uses 66 to 69, Chain2 uses 70 to 73,
    /// and so on up to Chain5 at 82 to 85. The code is therefore 66 + 4 × (chain − 1) + (mud − 1).
    /// For Chain1Mud1 that gives 66.
    /// </summary>
    public bool BackgroundChain1Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 66;
    }

    /// <summary>
    /// Tests 66 + 0 + 1 = 67.
    /// </summary>
    public bool BackgroundChain1Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 67;
    }

    /// <summary>
    /// Tests 66 + 0 + 2 = 68.
    /// </summary>
    public bool BackgroundChain1Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 68;
    }

    /// <summary>
    /// Tests 66 + 0 + 3 = 69, the last Chain1 code.
    /// </summary>
    public bool BackgroundChain1Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 69;
    }


    /// <summary>
    /// Chain2 starts a new block of four: 66 + 4 + 0 = 70.
    /// </summary>
    public bool BackgroundChain2Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 70;
    }

    /// <summary>
    /// Tests 66 + 4 + 1 = 71.
    /// </summary>
    public bool BackgroundChain2Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 71;
    }

    /// <summary>
    /// Tests 66 + 4 + 2 = 72.
    /// </summary>
    public bool BackgroundChain2Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 72;
    }

    /// <summary>
    /// Tests 66 + 4 + 3 = 73, the last Chain2 code.
    /// </summary>
    public bool BackgroundChain2Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 73;
    }


    /// <summary>
    /// Chain3 starts at 66 + 8 + 0 = 74.
    /// </summary>
    public bool BackgroundChain3Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 74;
    }

    /// <summary>
    /// Tests 66 + 8 + 1 = 75.
    /// </summary>
    public bool BackgroundChain3Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 75;
    }

    /// <summary>
    /// Tests 66 + 8 + 2 = 76.
    /// </summary>
    public bool BackgroundChain3Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 76;
    }

    /// <summary>
    /// Tests 66 + 8 + 3 = 77.
    /// </summary>
    public bool BackgroundChain3Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 77;
    }

    /// <summary>
    /// Chain4 starts at 66 + 12 + 0 = 78.
    /// </summary>
    public bool BackgroundChain4Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 78;
    }

    /// <summary>
    /// Tests 66 + 12 + 1 = 79.
    /// </summary>
    public bool BackgroundChain4Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 79;
    }

    /// <summary>
    /// Tests 66 + 12 + 2 = 80.
    /// </summary>
    public bool BackgroundChain4Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 80;
    }

    /// <summary>
    /// Tests 66 + 12 + 3 = 81.
    /// </summary>
    public bool BackgroundChain4Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 81;
    }

    /// <summary>
    /// Chain5 starts at 66 + 16 + 0 = 82.
    /// </summary>
    public bool BackgroundChain5Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 82;
    }

    /// <summary>
    /// Tests 66 + 16 + 1 = 83.
    /// </summary>
    public bool BackgroundChain5Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 83;
    }

    /// <summary>
    /// Tests 66 + 16 + 2 = 84.
    /// </summary>
    public bool BackgroundChain5Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 84;
    }

    /// <summary>
    /// Tests 66 + 16 + 3 = 85, the highest chain-with-mud code.
    /// </summary>
    public bool BackgroundChain5Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 85;
    }

    /// <summary>
    /// Honey is the single code 86, directly after the last chain code.
    /// </summary>
    public bool BackgroundHoney(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 86;
    }

    /// <summary>
    /// The honey pot queries test 87, 88 and 89, one code each. This one tests 87.
    /// </summary>
    public bool BackgroundHoneyPot1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 87;
    }

    /// <summary>
    /// Tests code 88.
    /// </summary>
    public bool BackgroundHoneyPot2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 88;
    }

    /// <summary>
    /// Tests code 89. As with every query here, an off-board cell gives false rather than an
    /// exception.
    /// </summary>
    public bool BackgroundHoneyPot3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 89;
    }
    #endregion

    #region Cloud Block

    /// <summary>
    /// The cloud-chain queries test the single codes 90, 91 and 92. This one tests 90.
    /// </summary>
    public bool BackgroundCloudChain1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 90;
    }

    /// <summary>
    /// Tests code 91.
    /// </summary>
    public bool BackgroundCloudChain2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 91;
    }

    /// <summary>
    /// Tests code 92.
    /// </summary>
    public bool BackgroundCloudChain3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 92;
    }

    /// <summary>
    /// The plain cloud-wall queries test 96, 97 and 98. This one tests 96.
    /// </summary>
    public bool BackgroundCloudWall1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 96;
    }

    /// <summary>
    /// Tests code 97.
    /// </summary>
    public bool BackgroundCloudWall2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 97;
    }

    /// <summary>
    /// Tests code 98.
    /// </summary>
    public bool BackgroundCloudWall3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 98;
    }

    /// <summary>
    /// Combines the three single-code wall checks into one test, so it is true exactly when
    /// BackgroundCloudWall1, 2 or 3 would be true. A cloud wall with mud, such as code 99, does not
    /// count here.
    /// </summary>
    public bool BackgroundCloudWallAll(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        // The cell is read up to three times, but nothing between the reads changes the grid, so
        // all three comparisons see the same code.
        if (_stageData[x, y] == 96 || _stageData[x, y] == 97 || _stageData[x, y] == 98)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// The cloud-wall-with-mud codes come in blocks of four: 99 + 4 × (wall − 1) + (mud − 1). For
    /// Wall1Mud1 that gives 99.
    /// </summary>
    public bool BackgroundCloudWall1Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 99;
    }

    /// <summary>
    /// Tests 99 + 0 + 1 = 100.
    /// </summary>
    public bool BackgroundCloudWall1Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 100;
    }

    /// <summary>
    /// Tests 99 + 0 + 2 = 101.
    /// </summary>
    public bool BackgroundCloudWall1Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 101;
    }

    /// <summary>
    /// Tests 99 + 0 + 3 = 102.
    /// </summary>
    public bool BackgroundCloudWall1Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 102;
    }

    /// <summary>
    /// Wall2 starts at 99 + 4 + 0 = 103.
    /// </summary>
    public bool BackgroundCloudWall2Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 103;
    }

    /// <summary>
    /// Tests 99 + 4 + 1 = 104.
    /// </summary>
    public bool BackgroundCloudWall2Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 104;
    }

    /// <summary>
    /// Tests 99 + 4 + 2 = 105.
    /// </summary>
    public bool BackgroundCloudWall2Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 105;
    }

    /// <summary>
    /// Tests 99 + 4 + 3 = 106.
    /// </summary>
    public bool BackgroundCloudWall2Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 106;
    }

    /// <summary>
    /// Wall3 starts at 99 + 8 + 0 = 107.
    /// </summary>
    public bool BackgroundCloudWall3Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 107;
    }

    /// <summary>
    /// Tests 99 + 8 + 1 = 108.
    /// </summary>
    public bool BackgroundCloudWall3Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 108;
    }

    /// <summary>
    /// Tests 99 + 8 + 2 = 109.
    /// </summary>
    public bool BackgroundCloudWall3Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 109;
    }

    /// <summary>
    /// Tests 99 + 8 + 3 = 110, the last code below the first bomb band at 111.
    /// </summary>
    public bool BackgroundCloudWall3Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 110;
    }
    #endregion
    #region Bomb

    /// <summary>
    /// The bomb codes come in bands of 25. This query accepts 111 through 135 and turns the code
    /// into a counter from 1 to 25. For example, code 115 gives 115 − 111 + 1 = 5.
    /// </summary>
    public bool BackgroundBomb1(int x,int y,out int bombCounter)
    {
        // An out parameter must be assigned on every path, so it is set to 0 first. Whenever the
        // method returns false, including for off-board coordinates, the caller receives 0.
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }

        // The lower bound is inclusive and the upper bound exclusive. Code 135 is still Bomb1 with
        // a counter of 25, while 136 falls to BackgroundBomb2.
        isFind = _stageData[x, y] >= 111 && _stageData[x, y] < 136;


        if (isFind)
        {
            // Adding 1 maps the lowest code of the band to 1 rather than 0. A true result
            // therefore never comes with a counter of 0, and 0 only appears together with false.
            bombCounter = _stageData[x, y] - 111 +1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 136 through 160 and gives a counter of code − 135. For example, 150 gives 150 − 136
    /// + 1 = 15.
    /// </summary>
    public bool BackgroundBomb2(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }

        isFind = _stageData[x, y] >= 136 && _stageData[x, y] < 161;


        if (isFind)
        {
            bombCounter = _stageData[x, y] - 136 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 161 through 185. Code 161 gives 1 and 185 gives 25.
    /// </summary>
    public bool BackgroundBomb3(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }

        isFind = _stageData[x, y] >= 161 && _stageData[x, y] < 186;
        
        if (isFind)
        {
            bombCounter = _stageData[x, y] - 161 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 186 through 210 with the same counter rule. For example, 200 gives 200 − 186 + 1 =
    /// 15.
    /// </summary>
    public bool BackgroundBomb5(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 186 && _stageData[x, y] < 211;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 186 + 1;
        }


        return isFind;
    }

    /// <summary>
    /// The first chained band accepts 217 through 241. For example, 220 gives a counter of 220 −
    /// 217 + 1 = 4.
    /// </summary>
    public bool BackgroundBomb1Chain1(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 217 && _stageData[x, y] < 242;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 217 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 242 through 266, the 25 codes directly after BackgroundBomb1Chain1.
    /// </summary>
    public bool BackgroundBomb2Chain1(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 242 && _stageData[x, y] < 267;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 242 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 267 through 291. For example, 291 gives 291 − 267 + 1 = 25.
    /// </summary>
    public bool BackgroundBomb3Chain1(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 267 && _stageData[x, y] < 292;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 267 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// The upper bound 293 is exclusive, so only code 292 matches, and bombCounter is 1 whenever
    /// this returns true.
    /// </summary>
    public bool BackgroundBomb5Chain1(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 292 && _stageData[x, y] < 293;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 292 + 1;
        }


        return isFind;
    }

    /// <summary>
    /// The Chain2 bands start at 294, and the next two begin 25 higher each, at 319 and 344,
    /// followed by the single code 369. This one accepts 294 through 318. For example, 300 gives 7.
    /// </summary>
    public bool BackgroundBomb1Chain2(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 294 && _stageData[x, y] < 319;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 294 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 319 through 343. For example, 343 gives 343 − 319 + 1 = 25.
    /// </summary>
    public bool BackgroundBomb2Chain2(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 319 && _stageData[x, y] < 344;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 319 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 344 through 368, with counters from 1 to 25.
    /// </summary>
    public bool BackgroundBomb3Chain2(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 344 && _stageData[x, y] < 369;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 344 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Only code 369 satisfies the bounds, so a true result always comes with a counter of 1.
    /// </summary>
    public bool BackgroundBomb5Chain2(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 369 && _stageData[x, y] < 370;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 369 + 1;
        }


        return isFind;
    }

    /// <summary>
    /// The Chain3 bands start at 371. This one accepts 371 through 395. For example, 380 gives 380
    /// − 371 + 1 = 10.
    /// </summary>
    public bool BackgroundBomb1Chain3(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 371 && _stageData[x, y] < 396;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 371 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 396 through 420.
    /// </summary>
    public bool BackgroundBomb2Chain3(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 396 && _stageData[x, y] < 421;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 396 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 421 through 445. For example, 421 gives 1.
    /// </summary>
    public bool BackgroundBomb3Chain3(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 421 && _stageData[x, y] < 446;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 421 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Only code 446 matches, giving a counter of 1.
    /// </summary>
    public bool BackgroundBomb5Chain3(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 446 && _stageData[x, y] < 447;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 446 + 1;
        }


        return isFind;
    }

    /// <summary>
    /// The Chain4 bands start at 448. This one accepts 448 through 472. For example, 460 gives 460
    /// − 448 + 1 = 13.
    /// </summary>
    public bool BackgroundBomb1Chain4(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 448 && _stageData[x, y] < 473;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 448 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 473 through 497.
    /// </summary>
    public bool BackgroundBomb2Chain4(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 473 && _stageData[x, y] < 498;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 473 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 498 through 522.
    /// </summary>
    public bool BackgroundBomb3Chain4(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 498 && _stageData[x, y] < 523;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 498 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Only code 523 matches, giving a counter of 1.
    /// </summary>
    public bool BackgroundBomb5Chain4(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 523 && _stageData[x, y] < 524;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 523 + 1;
        }


        return isFind;
    }

    /// <summary>
    /// The Chain5 bands start at 525. This one accepts 525 through 549. For example, 549 gives 25.
    /// </summary>
    public bool BackgroundBomb1Chain5(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 525 && _stageData[x, y] < 550;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 525 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 550 through 574.
    /// </summary>
    public bool BackgroundBomb2Chain5(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 550 && _stageData[x, y] < 575;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 550 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Accepts 575 through 599. For example, 580 gives 580 − 575 + 1 = 6.
    /// </summary>
    public bool BackgroundBomb3Chain5(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 575 && _stageData[x, y] < 600;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 575 + 1;
        }


        return isFind;
    }
    /// <summary>
    /// Only code 600 matches, the highest bomb code tested, giving a counter of 1.
    /// </summary>
    public bool BackgroundBomb5Chain5(int x, int y, out int bombCounter)
    {
        bombCounter = 0;

        bool isFind = false;

        // 背景を探す
        if (x < 0 || x >= row)
        {
            return isFind;
        }
        if (y < 0 || y >= colum)
        {
            return isFind;
        }
        isFind = _stageData[x, y] >= 600 && _stageData[x, y] < 601;

        if (isFind)
        {
            bombCounter = _stageData[x, y] - 600 + 1;
        }


        return isFind;
    }


    #endregion
    #region Musk Block

    /// <summary>
    /// The Musk queries test the single codes 602, 603 and 604, and BackgroundDMusk tests 605. This
    /// one tests 602.
    /// </summary>
    public bool BackgroundMusk1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 602;
    }
    
    /// <summary>
    /// Tests code 603.
    /// </summary>
    public bool BackgroundMusk2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 603;
    }

    /// <summary>
    /// Tests code 604.
    /// </summary>
    public bool BackgroundMusk3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 604;
    }

    /// <summary>
    /// Tests code 605, directly after the three Musk codes.
    /// </summary>
    public bool BackgroundDMusk(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 605;
    }
    /// <summary>
    /// The Musk-with-mud codes come in blocks of four: 607 + 4 × (musk − 1) + (mud − 1). The DMusk
    /// mud codes continue the pattern at 619 to 622. For Musk1Mud1 that gives 607.
    /// </summary>
    public bool BackgroundMusk1Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 607;
    }
    
    /// <summary>
    /// Tests 607 + 0 + 1 = 608.
    /// </summary>
    public bool BackgroundMusk1Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 608;
    }
    
    /// <summary>
    /// Tests 607 + 0 + 2 = 609.
    /// </summary>
    public bool BackgroundMusk1Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 609;
    }
    
    /// <summary>
    /// Tests 607 + 0 + 3 = 610.
    /// </summary>
    public bool BackgroundMusk1Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 610;
    }

    /// <summary>
    /// Musk2 starts at 607 + 4 + 0 = 611.
    /// </summary>
    public bool BackgroundMusk2Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 611;
    }
    
    /// <summary>
    /// Tests 607 + 4 + 1 = 612.
    /// </summary>
    public bool BackgroundMusk2Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 612;
    }
    
    /// <summary>
    /// Tests 607 + 4 + 2 = 613.
    /// </summary>
    public bool BackgroundMusk2Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 613;
    }
    
    /// <summary>
    /// Tests 607 + 4 + 3 = 614.
    /// </summary>
    public bool BackgroundMusk2Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 614;
    }

    /// <summary>
    /// Musk3 starts at 607 + 8 + 0 = 615.
    /// </summary>
    public bool BackgroundMusk3Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 615;
    }
    
    /// <summary>
    /// Tests 607 + 8 + 1 = 616.
    /// </summary>
    public bool BackgroundMusk3Mud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 616;
    }
    
    /// <summary>
    /// Tests 607 + 8 + 2 = 617.
    /// </summary>
    public bool BackgroundMusk3Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 617;
    }
    
    /// <summary>
    /// Tests 607 + 8 + 3 = 618.
    /// </summary>
    public bool BackgroundMusk3Mud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 618;
    }
    
    /// <summary>
    /// The DMusk block follows the three Musk blocks: 607 + 12 + 0 = 619.
    /// </summary>
    public bool BackgroundDMuskMud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 619;
    }
    
    /// <summary>
    /// Tests 607 + 12 + 1 = 620.
    /// </summary>
    public bool BackgroundDMuskMud2(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 620;
    }
    
    /// <summary>
    /// Tests 607 + 12 + 2 = 621.
    /// </summary>
    public bool BackgroundDMuskMud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 621;
    }
    
    /// <summary>
    /// Tests 607 + 12 + 3 = 622.
    /// </summary>
    public bool BackgroundDMuskMud4(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 622;
    }


    /// <summary>
    /// The Enemy-with-mud queries continue the numbering in blocks of four: Enemy1 uses 623 to 626
    /// and Enemy2 uses 627 to 630. This one tests 623.
    /// </summary>
    public bool BackgroundEnemy1Mud1(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        return _stageData[x, y] == 623;
    }
    
    
    /// <summary>
    /// Tests code 624, which is 623 + 2 − 1.
    /// </summary>
    public bool BackgroundEnemy1Mud2( int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return _stageData[x, y] == 624;
    }
    
    /// <summary>
    /// Tests code 625.
    /// </summary>
    public bool BackgroundEnemy1Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return _stageData[x, y] == 625;
    }
    
    /// <summary>
    /// Tests code 626, the last Enemy1 code.
    /// </summary>
    public bool BackgroundEnemy1Mud4( int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return _stageData[x, y] == 626;
    }
    
    /// <summary>
    /// Enemy2 starts at 627, four above Enemy1Mud1.
    /// </summary>
    public bool BackgroundEnemy2Mud1( int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return _stageData[x, y] == 627;
    }
    
    /// <summary>
    /// Tests code 628.
    /// </summary>
    public bool BackgroundEnemy2Mud2( int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return _stageData[x, y] == 628;
    }
    
    /// <summary>
    /// Tests code 629.
    /// </summary>
    public bool BackgroundEnemy2Mud3(int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return _stageData[x, y] == 629;
    }
    
    /// <summary>
    /// Tests code 630, the highest single code compared in this file.
    /// </summary>
    public bool BackgroundEnemy2Mud4( int x, int y)
    {
        // 背景を探す
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }

        return _stageData[x, y] == 630;
    }
    #endregion

}
