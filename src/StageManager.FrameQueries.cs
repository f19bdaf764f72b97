/*
 * Cell queries over the layer grids that StageManager's bomb, mud, foam, candy and black hole
 * queries leave out: the mud variants of cloud chains, key cloud chains and enemy 3, the cube-6
 * chains, foam blocks, and the frame layers (belt arrows, borders, colour frames, portals, sand
 * and mud frames). Codes are in CODES.md.
 * Off-board cells give false, 0 through out parameters, and no write for the setters.
 */
using UnityEngine;

public partial class StageManager
{
    /// <summary>
    /// The &amp;&amp; short-circuit keeps every grid read and write in this part behind this test;
    /// x indexes rows up to row - 1 and y columns up to colum - 1, so a swapped pair can pass or
    /// fail wrongly on a non-square board.
    /// </summary>
    bool OnBoard(int x, int y)
    {
        return x >= 0 && x < row && y >= 0 && y < colum;
    }

    #region Mud variants

    /// <summary>
    /// Cloud chain mud variants are packed as 635 + (chain - 1) * 4 + (mud - 1): chain 1 takes
    /// 635-638, chain 2 639-642, chain 3 643-646, so chain 2 mud 3 is 641.
    /// </summary>
    public bool BackgroundCloudChain1Mud1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 635;
    }

    public bool BackgroundCloudChain1Mud2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 636;
    }

    public bool BackgroundCloudChain1Mud3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 637;
    }

    public bool BackgroundCloudChain1Mud4(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 638;
    }

    public bool BackgroundCloudChain2Mud1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 639;
    }

    public bool BackgroundCloudChain2Mud2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 640;
    }

    public bool BackgroundCloudChain2Mud3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 641;
    }

    public bool BackgroundCloudChain2Mud4(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 642;
    }

    public bool BackgroundCloudChain3Mud1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 643;
    }

    public bool BackgroundCloudChain3Mud2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 644;
    }

    public bool BackgroundCloudChain3Mud3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 645;
    }

    public bool BackgroundCloudChain3Mud4(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 646;
    }

    /// <summary>
    /// Key cloud chains repeat that layout from 647: chain 3 mud 4 is 647 + 2 * 4 + 3 = 658, the
    /// top of the key range StageData counts as keys.
    /// </summary>
    public bool BackgroundKeyCloudChain1Mud1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 647;
    }

    public bool BackgroundKeyCloudChain1Mud2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 648;
    }

    public bool BackgroundKeyCloudChain1Mud3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 649;
    }

    public bool BackgroundKeyCloudChain1Mud4(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 650;
    }

    public bool BackgroundKeyCloudChain2Mud1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 651;
    }

    public bool BackgroundKeyCloudChain2Mud2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 652;
    }

    public bool BackgroundKeyCloudChain2Mud3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 653;
    }

    public bool BackgroundKeyCloudChain2Mud4(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 654;
    }

    public bool BackgroundKeyCloudChain3Mud1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 655;
    }

    public bool BackgroundKeyCloudChain3Mud2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 656;
    }

    public bool BackgroundKeyCloudChain3Mud3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 657;
    }

    public bool BackgroundKeyCloudChain3Mud4(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 658;
    }

    /// <summary>
    /// Enemy 3 mud 1-4 are 631-634, the codes just before the cloud chains; StageData's enemy count
    /// range 623-634 includes them.
    /// </summary>
    public bool BackgroundEnemy3Mud1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 631;
    }

    public bool BackgroundEnemy3Mud2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 632;
    }

    public bool BackgroundEnemy3Mud3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 633;
    }

    public bool BackgroundEnemy3Mud4(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 634;
    }

    #endregion

    #region Blocks

    /// <summary>
    /// The five cube-6 chains are the consecutive codes 938-942, which lets BackgroundCube6ChainAll
    /// test one inclusive range.
    /// </summary>
    public bool BackgroundCube6Chain1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 938;
    }

    public bool BackgroundCube6Chain2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 939;
    }

    public bool BackgroundCube6Chain3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 940;
    }

    public bool BackgroundCube6Chain4(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 941;
    }

    public bool BackgroundCube6Chain5(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 942;
    }

    /// <summary>
    /// Inclusive on both ends, so the cube-6 cloud chains at 943-945 are not included.
    /// </summary>
    public bool BackgroundCube6ChainAll(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] >= 938 && _stageData[x, y] <= 942;
    }

    /// <summary>
    /// Cloud chain variants of cube 6 come right after the chains, at 943-945, and have no combined
    /// test here.
    /// </summary>
    public bool BackgroundCube6CloudChain1(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 943;
    }

    public bool BackgroundCube6CloudChain2(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 944;
    }

    public bool BackgroundCube6CloudChain3(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] == 945;
    }

    /// <summary>
    /// One range for both foam kinds that StageData counts apart: 666-701 as foam and 702-713 as
    /// fixed foam.
    /// </summary>
    public bool BackgroundFoamBlocksAll(int x, int y)
    {
        return OnBoard(x, y) && _stageData[x, y] >= 666 && _stageData[x, y] <= 713;
    }

    #endregion

    #region Arrows
    // _stageDataArrow: (partnerRow * 100 + partnerColum) * 100 + flag * 10 + direction, with
    // direction 1 up, 2 down, 3 left, 4 right and flag 0 body, 1 belt start, 2 belt end.
    bool FrameArrow(int x, int y, int direction, int flag, out int px, out int py)
    {
        // C# needs every out parameter assigned before any return, so the partner is zeroed before
        // the false paths.
        px = py = 0;
        // The units must equal the direction and the tens the flag; higher digits are ignored.
        // Example: 30412 has direction 2 and flag 1, so only the Down start query accepts it.
        if (!OnBoard(x, y) || _stageDataArrow[x, y] % 10 != direction || _stageDataArrow[x, y] / 10 % 10 != flag)
        {
            return false;
        }
        // Dividing by 10000 drops flag, direction and partner column: 30412 gives row 3, and 30412
        // / 100 % 100 gives column 4. Two decimal digits hold the column, so the packing holds for
        // columns 0-99.
        px = _stageDataArrow[x, y] / 10000;
        py = _stageDataArrow[x, y] / 100 % 100;
        return true;
    }

    /// <summary>
    /// Direction 1 moves to row + 1 when the loader walks a belt, and row 0 is the bottom, so up is
    /// toward higher rows. Flag 0 means a body cell: starts and ends of upward belts give false
    /// here.
    /// </summary>
    public bool BackgroundFrameArrowUp(int x, int y)
    {
        int px, py;
        return FrameArrow(x, y, 1, 0, out px, out py);
    }

    /// <summary>
    /// A belt start; the out cell is the end of its belt.
    /// </summary>
    public bool BackgroundFrameArrowUpStart(int x, int y, out int endX, out int endY)
    {
        // The loader writes the end's cell into the start and the start's cell into the end, so
        // the Start and End queries of one belt point at each other.
        return FrameArrow(x, y, 1, 1, out endX, out endY);
    }

    /// <summary>
    /// A belt end; the out cell is the belt start its tile is sent to.
    /// </summary>
    public bool BackgroundFrameArrowUpEnd(int x, int y, out int startX, out int startY)
    {
        return FrameArrow(x, y, 1, 2, out startX, out startY);
    }

    /// <summary>
    /// Direction 2 steps to row - 1 during the belt walk; flag 0 only.
    /// </summary>
    public bool BackgroundFrameArrowDown(int x, int y)
    {
        int px, py;
        return FrameArrow(x, y, 2, 0, out px, out py);
    }

    /// <summary>
    /// A belt start; the out cell is the end of its belt.
    /// </summary>
    public bool BackgroundFrameArrowDownStart(int x, int y, out int endX, out int endY)
    {
        return FrameArrow(x, y, 2, 1, out endX, out endY);
    }

    /// <summary>
    /// A belt end; the out cell is the belt start its tile is sent to.
    /// </summary>
    public bool BackgroundFrameArrowDownEnd(int x, int y, out int startX, out int startY)
    {
        return FrameArrow(x, y, 2, 2, out startX, out startY);
    }

    /// <summary>
    /// Direction 3 steps to column - 1 and direction 4 to column + 1 during the belt walk.
    /// </summary>
    public bool BackgroundFrameArrowLeft(int x, int y)
    {
        int px, py;
        return FrameArrow(x, y, 3, 0, out px, out py);
    }

    /// <summary>
    /// A belt start; the out cell is the end of its belt.
    /// </summary>
    public bool BackgroundFrameArrowLeftStart(int x, int y, out int endX, out int endY)
    {
        return FrameArrow(x, y, 3, 1, out endX, out endY);
    }

    /// <summary>
    /// A belt end; the out cell is the belt start its tile is sent to.
    /// </summary>
    public bool BackgroundFrameArrowLeftEnd(int x, int y, out int startX, out int startY)
    {
        return FrameArrow(x, y, 3, 2, out startX, out startY);
    }

    public bool BackgroundFrameArrowRight(int x, int y)
    {
        int px, py;
        return FrameArrow(x, y, 4, 0, out px, out py);
    }

    /// <summary>
    /// A belt start; the out cell is the end of its belt.
    /// </summary>
    public bool BackgroundFrameArrowRightStart(int x, int y, out int endX, out int endY)
    {
        return FrameArrow(x, y, 4, 1, out endX, out endY);
    }

    /// <summary>
    /// A belt end; the out cell is the belt start its tile is sent to.
    /// </summary>
    public bool BackgroundFrameArrowRightEnd(int x, int y, out int startX, out int startY)
    {
        return FrameArrow(x, y, 4, 2, out startX, out startY);
    }

    #endregion

    #region Borders
    // _stageDataBorder: bottom level 1-4 (5 fixed) in the units, right level 1-4 (5 fixed) in the
    // tens.

    public bool BackgroundFrameBorderBottom1(int x, int y)
    {
        // Bottom level is the units digit, so the right level is ignored: 23 has bottom 3 and
        // right 2, and passes only Bottom3 and Right2.
        return OnBoard(x, y) && _stageDataBorder[x, y] % 10 == 1;
    }

    public bool BackgroundFrameBorderBottom2(int x, int y)
    {
        return OnBoard(x, y) && _stageDataBorder[x, y] % 10 == 2;
    }

    public bool BackgroundFrameBorderBottom3(int x, int y)
    {
        return OnBoard(x, y) && _stageDataBorder[x, y] % 10 == 3;
    }

    public bool BackgroundFrameBorderBottom4(int x, int y)
    {
        return OnBoard(x, y) && _stageDataBorder[x, y] % 10 == 4;
    }

    public bool BackgroundFrameBorderBottomFix(int x, int y)
    {
        // Level 5 is the fixed bottom border; the setters below write only levels 0-3.
        return OnBoard(x, y) && _stageDataBorder[x, y] % 10 == 5;
    }

    public bool BackgroundFrameBorderRight1(int x, int y)
    {
        // Integer division drops the bottom level: 14 / 10 = 1, so a cell with right 1 and bottom
        // 4 passes.
        return OnBoard(x, y) && _stageDataBorder[x, y] / 10 == 1;
    }

    public bool BackgroundFrameBorderRight2(int x, int y)
    {
        return OnBoard(x, y) && _stageDataBorder[x, y] / 10 == 2;
    }

    public bool BackgroundFrameBorderRight3(int x, int y)
    {
        return OnBoard(x, y) && _stageDataBorder[x, y] / 10 == 3;
    }

    public bool BackgroundFrameBorderRight4(int x, int y)
    {
        return OnBoard(x, y) && _stageDataBorder[x, y] / 10 == 4;
    }

    public bool BackgroundFrameBorderRightFix(int x, int y)
    {
        return OnBoard(x, y) && _stageDataBorder[x, y] / 10 == 5;
    }

    public void SetBackgroundFrameBorderBottom0(int x, int y)
    {
        if (OnBoard(x, y))
        {
            // Keeps the tens and zeroes the units: 23 becomes 20, removing the bottom border while
            // the right one stays.
            _stageDataBorder[x, y] = _stageDataBorder[x, y] / 10 * 10 + 0;
        }
    }

    public void SetBackgroundFrameBorderBottom1(int x, int y)
    {
        if (OnBoard(x, y))
        {
            // Replaces the units with 1 and keeps the tens: 24 becomes 21, taking the bottom level
            // from 4 to 1 with right 2 kept.
            _stageDataBorder[x, y] = _stageDataBorder[x, y] / 10 * 10 + 1;
        }
    }

    public void SetBackgroundFrameBorderBottom2(int x, int y)
    {
        if (OnBoard(x, y))
        {
            _stageDataBorder[x, y] = _stageDataBorder[x, y] / 10 * 10 + 2;
        }
    }

    public void SetBackgroundFrameBorderBottom3(int x, int y)
    {
        if (OnBoard(x, y))
        {
            _stageDataBorder[x, y] = _stageDataBorder[x, y] / 10 * 10 + 3;
        }
    }

    public void SetBackgroundFrameBorderRight0(int x, int y)
    {
        if (OnBoard(x, y))
        {
            // Keeps only the units: 23 becomes 3, removing the right border and keeping bottom 3.
            _stageDataBorder[x, y] = _stageDataBorder[x, y] % 10 + 0;
        }
    }

    public void SetBackgroundFrameBorderRight1(int x, int y)
    {
        if (OnBoard(x, y))
        {
            // Replaces the tens with 1 and keeps the units: 33 becomes 13.
            _stageDataBorder[x, y] = _stageDataBorder[x, y] % 10 + 10;
        }
    }

    public void SetBackgroundFrameBorderRight2(int x, int y)
    {
        if (OnBoard(x, y))
        {
            _stageDataBorder[x, y] = _stageDataBorder[x, y] % 10 + 20;
        }
    }

    public void SetBackgroundFrameBorderRight3(int x, int y)
    {
        if (OnBoard(x, y))
        {
            _stageDataBorder[x, y] = _stageDataBorder[x, y] % 10 + 30;
        }
    }

    #endregion

    #region Colour, mud and sand frames

    public bool BackgroundFrameColor(int x, int y)
    {
        // Any non-zero code in the colour layer counts; which colour it is does not matter here.
        return OnBoard(x, y) && _stageDataColor[x, y] != 0;
    }

    public bool BackgroundFrameMud1(int x, int y)
    {
        // Mud frames come from the separate mud layer, not from the mud variants in _stageData
        // above; each level is one exact ItemType value.
        return OnBoard(x, y) && _stageDataMud[x, y] == ItemType.BACKGROUND_MUD_1;
    }

    public bool BackgroundFrameMud2(int x, int y)
    {
        return OnBoard(x, y) && _stageDataMud[x, y] == ItemType.BACKGROUND_MUD_2;
    }

    public bool BackgroundFrameMud3(int x, int y)
    {
        return OnBoard(x, y) && _stageDataMud[x, y] == ItemType.BACKGROUND_MUD_3;
    }

    public bool BackgroundFrameMud4(int x, int y)
    {
        return OnBoard(x, y) && _stageDataMud[x, y] == ItemType.BACKGROUND_MUD_4;
    }

    public bool BackgroundFrameSand1(int x, int y)
    {
        return OnBoard(x, y) && _stageDataSand[x, y] == ItemType.SAND_CLEAN;
    }

    public bool BackgroundFrameSand2(int x, int y)
    {
        return OnBoard(x, y) && _stageDataSand[x, y] == ItemType.SAND_SPREAD;
    }

    public bool BackgroundFrameSandAll(int x, int y)
    {
        // True for either sand state; 0 or any other value gives false.
        return OnBoard(x, y) && (_stageDataSand[x, y] == ItemType.SAND_CLEAN || _stageDataSand[x, y] == ItemType.SAND_SPREAD);
    }

    public void SetBackgroundFrameSand0(int x, int y)
    {
        if (OnBoard(x, y))
        {
            // Writing 0 clears the sand, so BackgroundFrameSandAll then gives false for this cell.
            _stageDataSand[x, y] = 0;
        }
    }

    public void SetBackgroundFrameSand1(int x, int y)
    {
        if (OnBoard(x, y))
        {
            _stageDataSand[x, y] = ItemType.SAND_CLEAN;
        }
    }

    public void SetBackgroundFrameSand2(int x, int y)
    {
        if (OnBoard(x, y))
        {
            _stageDataSand[x, y] = ItemType.SAND_SPREAD;
        }
    }

    #endregion

    #region Portals
    // _stageDataVolution: (partnerRow * 100 + partnerColum) * 10 + kind. Kind 1 marks the cell
    // under a portal's source: the tile above it leaves for the partner cell. Kind 2 marks the
    // cell over a portal's exit: the exit below it is fed from the partner cell.
    bool FrameVolution(int x, int y, int kind, out int px, out int py)
    {
        // Outs are zeroed for the same reason as in FrameArrow; the units digit alone selects the
        // kind.
        px = py = 0;
        if (!OnBoard(x, y) || _stageDataVolution[x, y] % 10 != kind)
        {
            return false;
        }
        // Partner row is the value / 1000 and column the next two digits. A portal with source (5,
        // 2) and exit (1, 3) is written as (1 * 100 + 3) * 10 + 1 = 1031 at (4, 2); here 1031 /
        // 1000 = 1 and 1031 / 10 % 100 = 3.
        px = _stageDataVolution[x, y] / 1000;
        py = _stageDataVolution[x, y] / 10 % 100;
        return true;
    }

    /// <summary>
    /// Pass the cell under a source; the out cell is the portal's exit itself, not the cell over it
    /// that holds the kind 2 code.
    /// </summary>
    public bool BackgroundFrameVolumIn(int x, int y, out int outX, out int outY)
    {
        return FrameVolution(x, y, 1, out outX, out outY);
    }

    /// <summary>
    /// Pass the cell over an exit; the out cell is the source. For the portal above, (2, 3) holds
    /// 5022, giving 5022 / 1000 = 5 and 502 % 100 = 2.
    /// </summary>
    public bool BackgroundFrameVolumOut(int x, int y, out int inX, out int inY)
    {
        return FrameVolution(x, y, 2, out inX, out inY);
    }

    #endregion
}
