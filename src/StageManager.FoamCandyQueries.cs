/*
 * Reads one cell of the stage grid held in _stageData and reports whether its integer code equals
 * one value or falls in a listed set. Every method first rejects coordinates outside the grid,
 * testing x against row and y against colum, and reads _stageData[x, y] only after both tests
 * pass, so an out-of-range probe returns false. Single-code methods compare against one literal.
 * The family methods (CandyBox, CandyPot, Piggy, UFO, Hat, Eggy, BowlingAll, PanAll, BearAll,
 * BlankNoCubeAll, Case) OR several literals together. No method writes state, so they can be
 * called in any order and any number of times; a result changes only when row, colum or _stageData
 * change elsewhere in the class.
 */
using UnityEngine;

public partial class StageManager
{
    /// <summary>
    /// Matches only code 683. The foam-block methods that follow go up in steps of one, so
    /// BackgroundFoamBlockN_K tests 683 + 6*(N-4) + K. For example, 5_2 gives 683 + 6 + 2 = 691,
    /// and 3_6 gives 683 - 6 + 6 = 683.
    /// </summary>
    public bool BackgroundFoamBlock3_6(int x, int y)
    {
        // x is bounded by row and y by colum, matching the index order of _stageData[x, y]. With
        // row 9 and colum 7, (8, 3) passes both tests, while (3, 8) fails the y test. Swapping the
        // two bounds would give different answers as soon as row and colum differ.
        if (x < 0 || x >= this.row)
        {
            // Covers both x = -1 and x = row, the values a caller gets when it steps one cell past
            // either horizontal edge.
            return false;
        }
        // Reached only when 0 <= x < row. A y of -1 or of colum returns false here in the same
        // way.
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        // Reached only for an in-grid cell, so the result is a plain equality test on that cell's
        // stored code.
        return this._stageData[x, y] == 683;
    }

    /// <summary>
    /// First of the N = 4 run: 683 + 0 + 1 = 684. The run covers 684 to 689, one code per K.
    /// </summary>
    public bool BackgroundFoamBlock4_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 684;
    }

    public bool BackgroundFoamBlock4_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 685;
    }

    /// <summary>
    /// 4_3 works out as 683 + 0 + 3 = 686.
    /// </summary>
    public bool BackgroundFoamBlock4_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 686;
    }

    public bool BackgroundFoamBlock4_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 687;
    }

    public bool BackgroundFoamBlock4_5(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 688;
    }

    /// <summary>
    /// Closes the N = 4 run at 689; the next code, 690, is BackgroundFoamBlock5_1.
    /// </summary>
    public bool BackgroundFoamBlock4_6(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 689;
    }

    /// <summary>
    /// The N = 5 run covers 690 through 695. Here 683 + 6 + 1 = 690.
    /// </summary>
    public bool BackgroundFoamBlock5_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 690;
    }

    public bool BackgroundFoamBlock5_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 691;
    }

    public bool BackgroundFoamBlock5_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 692;
    }

    public bool BackgroundFoamBlock5_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 693;
    }

    /// <summary>
    /// 5_5 works out as 683 + 6 + 5 = 694.
    /// </summary>
    public bool BackgroundFoamBlock5_5(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 694;
    }

    public bool BackgroundFoamBlock5_6(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 695;
    }

    /// <summary>
    /// The N = 6 run covers 696 through 701, the last values the N_K formula reaches.
    /// </summary>
    public bool BackgroundFoamBlock6_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 696;
    }

    public bool BackgroundFoamBlock6_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 697;
    }

    public bool BackgroundFoamBlock6_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 698;
    }

    public bool BackgroundFoamBlock6_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 699;
    }

    public bool BackgroundFoamBlock6_5(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 700;
    }

    /// <summary>
    /// 6_6 works out as 683 + 12 + 6 = 701, the highest code in the numbered foam series.
    /// </summary>
    public bool BackgroundFoamBlock6_6(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 701;
    }

    /// <summary>
    /// This series continues straight after 701. BackgroundFoamBlock_Fix_K tests 701 + K, so _Fix_1
    /// is 702 and _Fix_6 is 707.
    /// </summary>
    public bool BackgroundFoamBlock_Fix_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 702;
    }

    public bool BackgroundFoamBlock_Fix_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 703;
    }

    public bool BackgroundFoamBlock_Fix_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 704;
    }

    /// <summary>
    /// _Fix_4 works out as 701 + 4 = 705.
    /// </summary>
    public bool BackgroundFoamBlock_Fix_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 705;
    }

    public bool BackgroundFoamBlock_Fix_5(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 706;
    }

    public bool BackgroundFoamBlock_Fix_6(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 707;
    }

    /// <summary>
    /// This series follows on. BackgroundFoamBlock_Fix2_K tests 707 + K, covering 708 through 713.
    /// </summary>
    public bool BackgroundFoamBlock_Fix2_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 708;
    }

    public bool BackgroundFoamBlock_Fix2_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 709;
    }

    public bool BackgroundFoamBlock_Fix2_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 710;
    }

    public bool BackgroundFoamBlock_Fix2_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 711;
    }

    public bool BackgroundFoamBlock_Fix2_5(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 712;
    }

    /// <summary>
    /// _Fix2_6 works out as 707 + 6 = 713. That makes 31 foam-block methods in all, covering every
    /// code from 683 to 713, and no method in this file accepts more than one of them.
    /// </summary>
    public bool BackgroundFoamBlock_Fix2_6(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 713;
    }

    /// <summary>
    /// Matches only 714, the first code after the foam range. Like BackgroundSoap, it has no family
    /// method.
    /// </summary>
    public bool BackgroundWasher(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 714;
    }

    /// <summary>
    /// Matches only 715. No method in this file tests the next code, 716.
    /// </summary>
    public bool BackgroundSoap(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 715;
    }

    /// <summary>
    /// BackgroundCandyBoxK tests 716 + K, so CandyBox1 is 717 and CandyBox4 is 720.
    /// BackgroundCandyBox accepts these same four values.
    /// </summary>
    public bool BackgroundCandyBox1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 717;
    }

    public bool BackgroundCandyBox2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 718;
    }

    public bool BackgroundCandyBox3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 719;
    }

    /// <summary>
    /// 720 is the last code BackgroundCandyBox accepts. The candy-pot codes start at 721.
    /// </summary>
    public bool BackgroundCandyBox4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 720;
    }

    /// <summary>
    /// BackgroundCandyPot_N_K tests 720 + 4*(N-1) + K, for N from 1 to 6 and K from 1 to 4. For
    /// example, 3_2 gives 720 + 8 + 2 = 730. The 24 codes run from 721 to 744 with no gaps.
    /// </summary>
    public bool BackgroundCandyPot_1_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 721;
    }

    public bool BackgroundCandyPot_1_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 722;
    }

    public bool BackgroundCandyPot_1_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 723;
    }

    public bool BackgroundCandyPot_1_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 724;
    }

    /// <summary>
    /// 2_1 works out as 720 + 4 + 1 = 725.
    /// </summary>
    public bool BackgroundCandyPot_2_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 725;
    }

    public bool BackgroundCandyPot_2_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 726;
    }

    public bool BackgroundCandyPot_2_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 727;
    }

    public bool BackgroundCandyPot_2_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 728;
    }

    /// <summary>
    /// 3_1 works out as 720 + 8 + 1 = 729.
    /// </summary>
    public bool BackgroundCandyPot_3_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 729;
    }

    public bool BackgroundCandyPot_3_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 730;
    }

    public bool BackgroundCandyPot_3_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 731;
    }

    public bool BackgroundCandyPot_3_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 732;
    }

    /// <summary>
    /// 4_1 works out as 720 + 12 + 1 = 733.
    /// </summary>
    public bool BackgroundCandyPot_4_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 733;
    }

    public bool BackgroundCandyPot_4_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 734;
    }

    public bool BackgroundCandyPot_4_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 735;
    }

    public bool BackgroundCandyPot_4_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 736;
    }

    /// <summary>
    /// 5_1 works out as 720 + 16 + 1 = 737.
    /// </summary>
    public bool BackgroundCandyPot_5_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 737;
    }

    public bool BackgroundCandyPot_5_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 738;
    }

    public bool BackgroundCandyPot_5_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 739;
    }

    public bool BackgroundCandyPot_5_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 740;
    }

    public bool BackgroundCandyPot_6_1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 741;
    }

    public bool BackgroundCandyPot_6_2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 742;
    }

    public bool BackgroundCandyPot_6_3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 743;
    }

    /// <summary>
    /// 6_4 works out as 720 + 20 + 4 = 744. That is the top of the pot range and the last value
    /// BackgroundCandyPot lists.
    /// </summary>
    public bool BackgroundCandyPot_6_4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 744;
    }

    /// <summary>
    /// True when the cell holds any of the codes CandyBox1 to CandyBox4 test one at a time, 717 to
    /// 720. The codes are written out again rather than calling those methods, so editing a code in
    /// one place leaves the other unchanged.
    /// </summary>
    public bool BackgroundCandyBox(int x, int y)
    {
        // Uses the same bounds rule as the single checkers, so an off-grid cell returns false here
        // too.
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        // Each comparison re-reads _stageData[x, y]. The || chain stops at the first match, so a
        // cell holding 717 costs one read and a cell holding none of the codes costs four.
        return this._stageData[x, y] == 717 || this._stageData[x, y] == 718 || this._stageData[x, y] == 719 || this._stageData[x, y] == 720;
    }

    /// <summary>
    /// Family method for all 24 candy-pot variants, each listed as its own literal.
    /// </summary>
    public bool BackgroundCandyPot(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        // The 24 literals are 721 through 744 with none skipped, so the result equals 721 <= code
        // <= 744. Code 745 falls just outside and is what BackgroundBall tests. A pot cell holding
        // 744 goes through all 24 comparisons before returning true.
        return this._stageData[x, y] == 721 || this._stageData[x, y] == 722 || this._stageData[x, y] == 723 || this._stageData[x, y] == 724 || this._stageData[x, y] == 725 || this._stageData[x, y] == 726 || this._stageData[x, y] == 727 || this._stageData[x, y] == 728 || this._stageData[x, y] == 729 || this._stageData[x, y] == 730 || this._stageData[x, y] == 731 || this._stageData[x, y] == 732 || this._stageData[x, y] == 733 || this._stageData[x, y] == 734 || this._stageData[x, y] == 735 || this._stageData[x, y] == 736 || this._stageData[x, y] == 737 || this._stageData[x, y] == 738 || this._stageData[x, y] == 739 || this._stageData[x, y] == 740 || this._stageData[x, y] == 741 || this._stageData[x, y] == 742 || this._stageData[x, y] == 743 || this._stageData[x, y] == 744;
    }

    /// <summary>
    /// Matches only 745. This and BackgroundBallSpot (746) are separate checks with no shared
    /// family method.
    /// </summary>
    public bool BackgroundBall(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 745;
    }

    public bool BackgroundBallSpot(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 746;
    }

    /// <summary>
    /// True for 747, 748 or 749, the union of Piggy1, Piggy2 and Piggy3. A cell holding 750 fails
    /// here and matches BackgroundUFO1 instead.
    /// </summary>
    public bool BackgroundPiggy(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 747 || this._stageData[x, y] == 748 || this._stageData[x, y] == 749;
    }

    /// <summary>
    /// Piggy1 to Piggy3 test 747, 748 and 749 in that order; any cell that matches one of them also
    /// matches BackgroundPiggy.
    /// </summary>
    public bool BackgroundPiggy1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 747;
    }

    public bool BackgroundPiggy2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 748;
    }

    public bool BackgroundPiggy3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 749;
    }

    /// <summary>
    /// True for 750 or 751, exactly the values UFO1 and UFO2 test one at a time.
    /// </summary>
    public bool BackgroundUFO(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 750 || this._stageData[x, y] == 751;
    }

    /// <summary>
    /// Matches only 750; a cell that matches here also makes BackgroundUFO true.
    /// </summary>
    public bool BackgroundUFO1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 750;
    }

    public bool BackgroundUFO2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 751;
    }

    /// <summary>
    /// 753 through 758 cover Hat1 to Hat6, and 788 is added, the same code BackgroundHatNormal
    /// tests. The family is therefore not one contiguous range, and a range test of 753 to 758
    /// would miss cells holding 788.
    /// </summary>
    public bool BackgroundHat(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 753 || this._stageData[x, y] == 754 || this._stageData[x, y] == 755 || this._stageData[x, y] == 756 || this._stageData[x, y] == 757 || this._stageData[x, y] == 758 || this._stageData[x, y] == 788;
    }

    /// <summary>
    /// BackgroundHatK tests 752 + K, so Hat1 is 753 and Hat6 is 758.
    /// </summary>
    public bool BackgroundHat1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 753;
    }

    public bool BackgroundHat2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 754;
    }

    public bool BackgroundHat3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 755;
    }

    public bool BackgroundHat4(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 756;
    }

    public bool BackgroundHat5(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 757;
    }

    /// <summary>
    /// Hat6 works out as 752 + 6 = 758, the top of the contiguous part of the hat family.
    /// </summary>
    public bool BackgroundHat6(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 758;
    }

    /// <summary>
    /// 788 lies far from 753 to 758 but is still listed in BackgroundHat, so every cell that is
    /// true here is also true for BackgroundHat.
    /// </summary>
    public bool BackgroundHatNormal(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 788;
    }

    /// <summary>
    /// Matches only 759. This and BackgroundWindmill5 (790) are independent checks; no method here
    /// accepts both.
    /// </summary>
    public bool BackgroundWindmill(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 759;
    }

    public bool BackgroundWindmill5(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 790;
    }

    /// <summary>
    /// Accepts 760 through 763. Eggy1 to Eggy3 test 759 + K, so 760, 761 and 762 each have a
    /// single-code method, while within this file 763 is accepted only here. EggyPot's 764 is not
    /// in the family.
    /// </summary>
    public bool BackgroundEggy(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 760 || this._stageData[x, y] == 761 || this._stageData[x, y] == 762 || this._stageData[x, y] == 763;
    }

    /// <summary>
    /// Eggy1 works out as 759 + 1 = 760, the lowest code BackgroundEggy accepts.
    /// </summary>
    public bool BackgroundEggy1(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 760;
    }

    public bool BackgroundEggy2(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 761;
    }

    public bool BackgroundEggy3(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 762;
    }

    /// <summary>
    /// Tests 764, one above the top of the BackgroundEggy range, so a cell holding this code
    /// returns false from BackgroundEggy.
    /// </summary>
    public bool BackgroundEggyPot(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 764;
    }

    /// <summary>
    /// True for 765 to 768, the four values BackgroundBowling, BowlingTop, BowlingRight and
    /// BowlingTopRight test singly.
    /// </summary>
    public bool BackgroundBowlingAll(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 765 || this._stageData[x, y] == 766 || this._stageData[x, y] == 767 || this._stageData[x, y] == 768;
    }

    /// <summary>
    /// The bowling codes run base 765, Top 766, Right 767, TopRight 768. The pan and bear groups
    /// use the same base, Top, Right, TopRight order.
    /// </summary>
    public bool BackgroundBowling(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 765;
    }

    public bool BackgroundBowlingTop(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 766;
    }

    public bool BackgroundBowlingRight(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 767;
    }

    /// <summary>
    /// TopRight 768 is the last bowling code; the pan group starts at the next value, 769.
    /// </summary>
    public bool BackgroundBowlingTopRight(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 768;
    }

    /// <summary>
    /// Covers 769 to 772, in the same base, Top, Right, TopRight order as the bowling codes but
    /// shifted up by four. For example, PanRight is 767 + 4 = 771.
    /// </summary>
    public bool BackgroundPanAll(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 769 || this._stageData[x, y] == 770 || this._stageData[x, y] == 771 || this._stageData[x, y] == 772;
    }

    /// <summary>
    /// Pan base 769, followed by Top 770, Right 771 and TopRight 772.
    /// </summary>
    public bool BackgroundPan(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 769;
    }

    public bool BackgroundPanTop(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 770;
    }

    public bool BackgroundPanRight(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 771;
    }

    public bool BackgroundPanTopRight(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 772;
    }

    /// <summary>
    /// The seven codes are listed out of numeric order (773, then 777 to 779, then 774 to 776), but
    /// together they are exactly 773 through 779. The order changes only how many comparisons run
    /// before a match, not the result.
    /// </summary>
    public bool BackgroundBearAll(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 773 || this._stageData[x, y] == 777 || this._stageData[x, y] == 778 || this._stageData[x, y] == 779 || this._stageData[x, y] == 774 || this._stageData[x, y] == 775 || this._stageData[x, y] == 776;
    }

    /// <summary>
    /// Bear base is 773, with Top 774, Right 775 and TopRight 776 in the bowling layout shifted by
    /// eight (765 + 8 = 773).
    /// </summary>
    public bool BackgroundBear(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 773;
    }

    /// <summary>
    /// Bear20, Bear30 and Bear40 test 777, 778 and 779, all of which BackgroundBearAll also
    /// accepts.
    /// </summary>
    public bool BackgroundBear20(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 777;
    }

    public bool BackgroundBear30(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 778;
    }

    public bool BackgroundBear40(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 779;
    }

    public bool BackgroundBearTop(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 774;
    }

    public bool BackgroundBearRight(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 775;
    }

    /// <summary>
    /// TopRight 776 works out as 768 + 8, keeping the bowling offset for the bear group.
    /// </summary>
    public bool BackgroundBearTopRight(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 776;
    }

    /// <summary>
    /// Matches only 787. No family method includes it.
    /// </summary>
    public bool BackgroundSpreadIce(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 787;
    }

    /// <summary>
    /// Accepts the five low codes 13 through 17, far below every other code tested in this file, so
    /// no other method here matches the same cells.
    /// </summary>
    public bool BackgroundBlankNoCubeAll(int x, int y)
    {
        // x = row is already off the grid, because valid indices run from 0 to row - 1.
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        return this._stageData[x, y] == 13 || this._stageData[x, y] == 14 || this._stageData[x, y] == 15 || this._stageData[x, y] == 16 || this._stageData[x, y] == 17;
    }

    /// <summary>
    /// Family method for fifty consecutive codes, 881 through 930, written as fifty separate
    /// comparisons.
    /// </summary>
    public bool BackgroundCase(int x, int y)
    {
        if (x < 0 || x >= this.row)
        {
            return false;
        }
        if (y < 0 || y >= this.colum)
        {
            return false;
        }
        // Equivalent to 881 <= code <= 930. Because the || chain stops only on a match, a cell
        // holding 905 returns true on comparison 905 - 881 + 1 = 25, and a cell outside the set
        // costs fifty reads of _stageData[x, y].
        return this._stageData[x, y] == 881 || this._stageData[x, y] == 882 || this._stageData[x, y] == 883 || this._stageData[x, y] == 884 || this._stageData[x, y] == 885 || this._stageData[x, y] == 886 || this._stageData[x, y] == 887 || this._stageData[x, y] == 888 || this._stageData[x, y] == 889 || this._stageData[x, y] == 890 || this._stageData[x, y] == 891 || this._stageData[x, y] == 892 || this._stageData[x, y] == 893 || this._stageData[x, y] == 894 || this._stageData[x, y] == 895 || this._stageData[x, y] == 896 || this._stageData[x, y] == 897 || this._stageData[x, y] == 898 || this._stageData[x, y] == 899 || this._stageData[x, y] == 900 || this._stageData[x, y] == 901 || this._stageData[x, y] == 902 || this._stageData[x, y] == 903 || this._stageData[x, y] == 904 || this._stageData[x, y] == 905 || this._stageData[x, y] == 906 || this._stageData[x, y] == 907 || this._stageData[x, y] == 908 || this._stageData[x, y] == 909 || this._stageData[x, y] == 910 || this._stageData[x, y] == 911 || this._stageData[x, y] == 912 || this._stageData[x, y] == 913 || this._stageData[x, y] == 914 || this._stageData[x, y] == 915 || this._stageData[x, y] == 916 || this._stageData[x, y] == 917 || this._stageData[x, y] == 918 || this._stageData[x, y] == 919 || this._stageData[x, y] == 920 || this._stageData[x, y] == 921 || this._stageData[x, y] == 922 || this._stageData[x, y] == 923 || this._stageData[x, y] == 924 || this._stageData[x, y] == 925 || this._stageData[x, y] == 926 || this._stageData[x, y] == 927 || this._stageData[x, y] == 928 || this._stageData[x, y] == 929 || this._stageData[x, y] == 930;
    }
}
