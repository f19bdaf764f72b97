/*
 * Picks the picture for one board cell. It records the cell's type code, looks up the UISprite on
 * the cell's "Background" child, and sets that sprite's name and depth. Any power flag on the cell
 * takes priority over the type code and returns at once. Otherwise a large switch maps the type
 * code to a sprite name, and the sprite is then scaled to the cube size that GameEngine reports.
 * Three codes are stretched over two tiles in each direction. The method reads several fields of
 * the partial class, and it fills two random indices the first time it finds them negative.
 */
using UnityEngine;
using System;
 
public partial class GameCube : MonoBehaviour
{
    /// <summary>
    /// The cube's transform must have a child named Background that carries a UISprite, because
    /// every branch writes to that sprite without a null check. The method returns nothing. Its
    /// result is entirely the changed sprite name, depth, alpha, rotation, scale and position on
    /// that child.
    /// </summary>
    public void SetCubeType(int type, bool selected = false)
    {
        // The type is stored before any branch runs, so the cell keeps the code it was given even
        // when a power flag returns early. The two-tile check after the switch reads this field,
        // not the parameter, so both hold the same value at that point.
        _type = type;
        // FindChild looks up a child of this transform by name and returns null when there is
        // none. In that case reading .gameObject throws NullReferenceException, and nothing below
        // runs.
        GameObject backgroundObj = transform.FindChild("Background").gameObject;
        // The "as" cast gives null instead of throwing when the child has no UISprite. A null
        // result only fails later, at the first write to spriteName.
        UISprite backgroundSprite = backgroundObj.GetComponent(typeof(UISprite)) as UISprite;
        // The power flags are tested in a fixed order: destroy-this-type or destroy-all, then row,
        // column, bomb, and bomb5. A cell with several flags set shows only the first match. For
        // example, a cell with both _powerDestroyRow and _powerBomb set gets "CubePowerRow".
        if (_powerDestroyThisType || _powerDestroyAll)
        {
            // Both super flags share one sprite, so the picture alone cannot tell them apart. Any
            // code that needs to know which one is active has to read the flags themselves.
            backgroundSprite.spriteName = "CubePowerSuper";
            // Every power branch and every listed type case except 64 assigns this same constant
            // as the sprite depth. Changing the constant therefore moves all these cube pictures
            // together in draw order relative to other widgets.
            backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
            // Returning here skips the scale step after the switch. A power sprite therefore keeps
            // whatever localScale and localPosition the Background transform already had, and its
            // type code is never looked at for the sprite name.
            return;
        }
        else if (_powerDestroyRow)
        {
            // The row power sprite is chosen before the column one, so a cell flagged for both
            // shows the row picture.
            backgroundSprite.spriteName = "CubePowerRow";
            backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
            // With integer arguments, Unity's Random.Range excludes the upper bound, so this
            // returns 1 or 2 with equal chance. About half of the row power sprites therefore get
            // flipped below.
            int randDirection = UnityEngine.Random.Range(1, 3);
            if (randDirection == 1)
            {
                // Rotate turns the sprite relative to its current rotation. A 180-degree turn
                // about z mirrors the sprite in both axes. A second call on the same cell that
                // also draws 1 turns it back to where it started.
                backgroundSprite.transform.Rotate(new Vector3(0.0f, 0.0f, 1f), 180f);
            }
            return;
        }
        else if (_powerDestroyColum)
        {
            // The column sprite gets its own independent coin flip, drawn the same way as for
            // rows. The branch again returns before the shared scale step.
            backgroundSprite.spriteName = "CubePowerColum";
            backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
            // This draw is separate from the one in the row branch. Only one of the two branches
            // runs for a given call.
            int randDirection = UnityEngine.Random.Range(1, 3);
            if (randDirection == 1)
            {
                backgroundSprite.transform.Rotate(new Vector3(0.0f, 0.0f, 1f), 180f);
            }
            return;
        }
        else if (_powerBomb)
        {
            // The bomb flag is checked only after the super, row and column flags, so those take
            // precedence when several are set on one cell.
            backgroundSprite.spriteName = "CubePowerBomb3";
            backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
            return;
        }
        else if (_powerBomb5)
        {
            // _powerBomb5 is reached only when _powerBomb is false. A cell with both flags set
            // shows "CubePowerBomb3".
            backgroundSprite.spriteName = "CubePowerBomb5";
            backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
            return;
        }
        else
        {
            // The random indices are filled lazily, and only on the non-power path. A cell that
            // only ever shows power sprites never has them drawn here.
            if (_cubeRandomIndex < 0)
            {
                // Random.Range(1, 6) with integers yields 1 to 5. The value is written only while
                // the field is negative, so later calls keep it. Codes 702 and 703 therefore show
                // the same variant every time the cell is redrawn.
                _cubeRandomIndex = UnityEngine.Random.Range(1, 6);
            }
            if (_cubeDiamondIndex < 0)
            {
                // This index is drawn the same way and on the same condition as the one above,
                // independently of it. Each stays fixed once set.
                _cubeDiamondIndex = UnityEngine.Random.Range(1, 6);
            }
            // The codes form families of related sprites. Cases listed before 64, apart from 1 to
            // 7, also call MakePixelPerfect. Cases 1 to 7, case 64 and every case listed after 64
            // do not. Any code not listed falls to default.
            switch (_type)
            {
                // Codes 1 to 7 map straight to "Cube1" through "Cube7". These cases skip
                // MakePixelPerfect, so the widget's size comes only from the scale step after the
                // switch.
                case 1:
                    backgroundSprite.spriteName = "Cube1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 2:
                    backgroundSprite.spriteName = "Cube2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 3:
                    backgroundSprite.spriteName = "Cube3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 4:
                    backgroundSprite.spriteName = "Cube4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 5:
                    backgroundSprite.spriteName = "Cube5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 6:
                    backgroundSprite.spriteName = "Cube6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 7:
                    backgroundSprite.spriteName = "Cube7";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // MakePixelPerfect is called after spriteName is set, so NGUI sizes the widget
                // from the newly chosen sprite. The scale assignment after the switch still runs
                // afterwards and sets localScale.
                case 867:
                    backgroundSprite.spriteName = "ChainKey";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 27 and 65 each have a single sprite, "CubeBug" and "CubePig", both sized
                // by MakePixelPerfect.
                case 27:
                    backgroundSprite.spriteName = "CubeBug";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 65:
                    backgroundSprite.spriteName = "CubePig";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Case labels can appear in any order in a switch. Codes 24, 25 and 26 map to
                // "CubeEnemy1", "CubeEnemy2" and "CubeEnemy3" in rising order, even though the
                // labels are listed from 26 down.
                case 26:
                    backgroundSprite.spriteName = "CubeEnemy3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 25:
                    backgroundSprite.spriteName = "CubeEnemy2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 24:
                    backgroundSprite.spriteName = "CubeEnemy1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 32 to 35 give "cubeEgg1" to "cubeEgg4". Subtract 31 to get the number, so
                // 34 gives "cubeEgg3". These names begin with a lower-case "cube", unlike most
                // names here.
                case 32:
                    backgroundSprite.spriteName = "cubeEgg1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 33:
                    backgroundSprite.spriteName = "cubeEgg2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 34:
                    backgroundSprite.spriteName = "cubeEgg3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 35:
                    backgroundSprite.spriteName = "cubeEgg4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // The bomb codes rise in steps of 25 and map to the suffixes 1, 2, 3 and 5: 111
                // gives "CubeBomb1", 136 "CubeBomb2", 161 "CubeBomb3" and 186 "CubeBomb5". No code
                // in this switch selects "CubeBomb4".
                case 111:
                    backgroundSprite.spriteName = "CubeBomb1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 136:
                    backgroundSprite.spriteName = "CubeBomb2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 161:
                    backgroundSprite.spriteName = "CubeBomb3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 186:
                    backgroundSprite.spriteName = "CubeBomb5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 60 to 63 give "cubePumpkin1" to "cubePumpkin4". Subtract 59, so 62 gives
                // "cubePumpkin3".
                case 60:
                    backgroundSprite.spriteName = "cubePumpkin1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 61:
                    backgroundSprite.spriteName = "cubePumpkin2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 62:
                    backgroundSprite.spriteName = "cubePumpkin3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 63:
                    backgroundSprite.spriteName = "cubePumpkin4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 87 to 89 give "CubeHoneyPot1" to "CubeHoneyPot3". Subtract 86 to get the
                // number.
                case 87:
                    backgroundSprite.spriteName = "CubeHoneyPot1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 88:
                    backgroundSprite.spriteName = "CubeHoneyPot2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 89:
                    backgroundSprite.spriteName = "CubeHoneyPot3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 96 to 98 give "CloudWall1" to "CloudWall3". Subtract 95 to get the number.
                case 96:
                    backgroundSprite.spriteName = "CloudWall1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 97:
                    backgroundSprite.spriteName = "CloudWall2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 98:
                    backgroundSprite.spriteName = "CloudWall3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 8 to 12 give "CubeMushroom1" to "CubeMushroom5". Subtract 7, so 10 gives
                // "CubeMushroom3".
                case 8:
                    backgroundSprite.spriteName = "CubeMushroom1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 9:
                    backgroundSprite.spriteName = "CubeMushroom2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 10:
                    backgroundSprite.spriteName = "CubeMushroom3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 11:
                    backgroundSprite.spriteName = "CubeMushroom4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 12:
                    backgroundSprite.spriteName = "CubeMushroom5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 765 to 768 form one group sharing the "CubeBowling" sprite. Only 765 stays
                // visible, and after the switch it is scaled to two tiles in each direction and
                // shifted half a tile. The other three codes draw the same sprite at alpha 0.
                case 765:
                    backgroundSprite.spriteName = "CubeBowling";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 766:
                    backgroundSprite.spriteName = "CubeBowling";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    // Alpha 0 keeps the sprite assigned and scaled but invisible. Within this
                    // group, only the 765 cell shows anything on screen.
                    backgroundSprite.alpha = 0;
                    break;
                case 767:
                    backgroundSprite.spriteName = "CubeBowling";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    backgroundSprite.alpha = 0;
                    break;
                case 768:
                    backgroundSprite.spriteName = "CubeBowling";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    backgroundSprite.alpha = 0;
                    break;
                // Codes 769 to 772 repeat the bowling pattern with "CubePanBase". 769 is the
                // visible code and is enlarged after the switch; 770 to 772 are hidden by alpha 0.
                case 769:
                    backgroundSprite.spriteName = "CubePanBase";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 770:
                    backgroundSprite.spriteName = "CubePanBase";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    backgroundSprite.alpha = 0;
                    break;
                case 771:
                    backgroundSprite.spriteName = "CubePanBase";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    backgroundSprite.alpha = 0;
                    break;
                case 772:
                    backgroundSprite.spriteName = "CubePanBase";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    backgroundSprite.alpha = 0;
                    break;
                // Codes 773 to 776 repeat the same pattern with "CubeBear". 773 is visible and
                // enlarged; 774 to 776 are transparent.
                case 773:
                    backgroundSprite.spriteName = "CubeBear";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 774:
                    backgroundSprite.spriteName = "CubeBear";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    backgroundSprite.alpha = 0;
                    break;
                case 775:
                    backgroundSprite.spriteName = "CubeBear";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    backgroundSprite.alpha = 0;
                    break;
                case 776:
                    backgroundSprite.spriteName = "CubeBear";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    backgroundSprite.alpha = 0;
                    break;
                // Code 764 shows the pot sprite. Codes 760 to 762 give "CubeEggy-1" to
                // "CubeEggy-3", with a hyphen in the name; subtract 759 to get the number.
                case 764:
                    backgroundSprite.spriteName = "CubeEggyPot";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 760:
                    backgroundSprite.spriteName = "CubeEggy-1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 761:
                    backgroundSprite.spriteName = "CubeEggy-2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 762:
                    backgroundSprite.spriteName = "CubeEggy-3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // The two labels fall through to one body, so 759 and 790 produce the same sprite,
                // depth and size.
                case 759:
                case 790:
                    backgroundSprite.spriteName = "CubeWindmill-empty";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Code 788 shows "CubeHat_universal". Codes 753 to 758 give "CubeHat_1" to
                // "CubeHat_6"; subtract 752, so 755 gives "CubeHat_3".
                case 788:
                    backgroundSprite.spriteName = "CubeHat_universal";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 753:
                    backgroundSprite.spriteName = "CubeHat_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 754:
                    backgroundSprite.spriteName = "CubeHat_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 755:
                    backgroundSprite.spriteName = "CubeHat_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 756:
                    backgroundSprite.spriteName = "CubeHat_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 757:
                    backgroundSprite.spriteName = "CubeHat_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 758:
                    backgroundSprite.spriteName = "CubeHat_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 750 and 751 give "CubeUFO_1" and "CubeUFO_2".
                case 750:
                    backgroundSprite.spriteName = "CubeUFO_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 751:
                    backgroundSprite.spriteName = "CubeUFO_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 747 to 749 give "CubePiggy1" to "CubePiggy3". Subtract 746 to get the
                // number.
                case 747:
                    backgroundSprite.spriteName = "CubePiggy1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 748:
                    backgroundSprite.spriteName = "CubePiggy2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 749:
                    backgroundSprite.spriteName = "CubePiggy3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Code 746 shows "CubeBallSpot" and code 745 shows "CubeBall". They are separate
                // codes with separate sprites.
                case 746:
                    backgroundSprite.spriteName = "CubeBallSpot";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 745:
                    backgroundSprite.spriteName = "CubeBall";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 717 to 720 give "CubeCandyBox1" to "CubeCandyBox4". Subtract 716 to get
                // the number.
                case 717:
                    backgroundSprite.spriteName = "CubeCandyBox1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 718:
                    backgroundSprite.spriteName = "CubeCandyBox2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 719:
                    backgroundSprite.spriteName = "CubeCandyBox3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 720:
                    backgroundSprite.spriteName = "CubeCandyBox4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 721 to 744 form a grid of six groups of four. The first number is (code -
                // 721) / 4 + 1 and the second is (code - 721) % 4 + 1. For example, 730 gives 9 /
                // 4 + 1 = 3 and 9 % 4 + 1 = 2, so "CubeCandyPot_3_2".
                case 721:
                    backgroundSprite.spriteName = "CubeCandyPot_1_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 722:
                    backgroundSprite.spriteName = "CubeCandyPot_1_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 723:
                    backgroundSprite.spriteName = "CubeCandyPot_1_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 724:
                    backgroundSprite.spriteName = "CubeCandyPot_1_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 725:
                    backgroundSprite.spriteName = "CubeCandyPot_2_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 726:
                    backgroundSprite.spriteName = "CubeCandyPot_2_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 727:
                    backgroundSprite.spriteName = "CubeCandyPot_2_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 728:
                    backgroundSprite.spriteName = "CubeCandyPot_2_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 729:
                    backgroundSprite.spriteName = "CubeCandyPot_3_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 730:
                    backgroundSprite.spriteName = "CubeCandyPot_3_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 731:
                    backgroundSprite.spriteName = "CubeCandyPot_3_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 732:
                    backgroundSprite.spriteName = "CubeCandyPot_3_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 733:
                    backgroundSprite.spriteName = "CubeCandyPot_4_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 734:
                    backgroundSprite.spriteName = "CubeCandyPot_4_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 735:
                    backgroundSprite.spriteName = "CubeCandyPot_4_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 736:
                    backgroundSprite.spriteName = "CubeCandyPot_4_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 737:
                    backgroundSprite.spriteName = "CubeCandyPot_5_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 738:
                    backgroundSprite.spriteName = "CubeCandyPot_5_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 739:
                    backgroundSprite.spriteName = "CubeCandyPot_5_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 740:
                    backgroundSprite.spriteName = "CubeCandyPot_5_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 741:
                    backgroundSprite.spriteName = "CubeCandyPot_6_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 742:
                    backgroundSprite.spriteName = "CubeCandyPot_6_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 743:
                    backgroundSprite.spriteName = "CubeCandyPot_6_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 744:
                    backgroundSprite.spriteName = "CubeCandyPot_6_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Code 715 shows the single "CubeSoap" sprite.
                case 715:
                    backgroundSprite.spriteName = "CubeSoap";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 934 to 937 all set "CubeFire1" with the same depth and sizing. These four
                // codes look identical here.
                case 934:
                    backgroundSprite.spriteName = "CubeFire1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 935:
                    backgroundSprite.spriteName = "CubeFire1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 936:
                    backgroundSprite.spriteName = "CubeFire1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 937:
                    backgroundSprite.spriteName = "CubeFire1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Code 714 shows the single "CubeWasher" sprite.
                case 714:
                    backgroundSprite.spriteName = "CubeWasher";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 780 to 785 give "CubeFoam_normal_1" to "CubeFoam_normal_6". Subtract 779,
                // so 783 gives "CubeFoam_normal_4".
                case 780:
                    backgroundSprite.spriteName = "CubeFoam_normal_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 781:
                    backgroundSprite.spriteName = "CubeFoam_normal_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 782:
                    backgroundSprite.spriteName = "CubeFoam_normal_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 783:
                    backgroundSprite.spriteName = "CubeFoam_normal_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 784:
                    backgroundSprite.spriteName = "CubeFoam_normal_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 785:
                    backgroundSprite.spriteName = "CubeFoam_normal_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 666 to 701 form a six-by-six grid. The first number is (code - 666) / 6 +
                // 1 and the second is (code - 666) % 6 + 1. For example, 680 gives 14 / 6 + 1 = 3
                // and 14 % 6 + 1 = 3, so "CubeFoam_3_3". Likewise 701 gives "CubeFoam_6_6".
                case 666:
                    backgroundSprite.spriteName = "CubeFoam_1_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 667:
                    backgroundSprite.spriteName = "CubeFoam_1_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 668:
                    backgroundSprite.spriteName = "CubeFoam_1_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 669:
                    backgroundSprite.spriteName = "CubeFoam_1_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 670:
                    backgroundSprite.spriteName = "CubeFoam_1_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 671:
                    backgroundSprite.spriteName = "CubeFoam_1_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 672:
                    backgroundSprite.spriteName = "CubeFoam_2_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 673:
                    backgroundSprite.spriteName = "CubeFoam_2_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 674:
                    backgroundSprite.spriteName = "CubeFoam_2_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 675:
                    backgroundSprite.spriteName = "CubeFoam_2_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 676:
                    backgroundSprite.spriteName = "CubeFoam_2_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 677:
                    backgroundSprite.spriteName = "CubeFoam_2_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 678:
                    backgroundSprite.spriteName = "CubeFoam_3_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 679:
                    backgroundSprite.spriteName = "CubeFoam_3_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 680:
                    backgroundSprite.spriteName = "CubeFoam_3_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 681:
                    backgroundSprite.spriteName = "CubeFoam_3_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 682:
                    backgroundSprite.spriteName = "CubeFoam_3_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 683:
                    backgroundSprite.spriteName = "CubeFoam_3_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 684:
                    backgroundSprite.spriteName = "CubeFoam_4_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 685:
                    backgroundSprite.spriteName = "CubeFoam_4_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 686:
                    backgroundSprite.spriteName = "CubeFoam_4_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 687:
                    backgroundSprite.spriteName = "CubeFoam_4_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 688:
                    backgroundSprite.spriteName = "CubeFoam_4_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 689:
                    backgroundSprite.spriteName = "CubeFoam_4_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 690:
                    backgroundSprite.spriteName = "CubeFoam_5_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 691:
                    backgroundSprite.spriteName = "CubeFoam_5_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 692:
                    backgroundSprite.spriteName = "CubeFoam_5_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 693:
                    backgroundSprite.spriteName = "CubeFoam_5_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 694:
                    backgroundSprite.spriteName = "CubeFoam_5_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 695:
                    backgroundSprite.spriteName = "CubeFoam_5_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 696:
                    backgroundSprite.spriteName = "CubeFoam_6_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 697:
                    backgroundSprite.spriteName = "CubeFoam_6_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 698:
                    backgroundSprite.spriteName = "CubeFoam_6_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 699:
                    backgroundSprite.spriteName = "CubeFoam_6_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 700:
                    backgroundSprite.spriteName = "CubeFoam_6_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 701:
                    backgroundSprite.spriteName = "CubeFoam_6_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // The suffix comes from _cubeRandomIndex, which the earlier step set to 1 to 5. An
                // index of 4 gives "CubeFoam_Fix_4". This case never produces "_6", and it keeps
                // the same suffix on later calls because the index is drawn once.
                case 702:
                    backgroundSprite.spriteName = "CubeFoam_Fix_" + _cubeRandomIndex;
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // This case uses the same stored index as 702, so a cell showing 703 with index 2
                // shows "CubeFoam_Fix2_2". Switching such a cell between 702 and 703 keeps the
                // same number.
                case 703:
                    backgroundSprite.spriteName = "CubeFoam_Fix2_" + _cubeRandomIndex;
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 704 to 707 have fixed suffixes: subtract 701, so 704 gives
                // "CubeFoam_Fix_3" and 707 gives "CubeFoam_Fix_6". No fixed code here yields "_1"
                // or "_2".
                case 704:
                    backgroundSprite.spriteName = "CubeFoam_Fix_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 705:
                    backgroundSprite.spriteName = "CubeFoam_Fix_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 706:
                    backgroundSprite.spriteName = "CubeFoam_Fix_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 707:
                    backgroundSprite.spriteName = "CubeFoam_Fix_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 708 to 713 give "CubeFoam_Fix2_1" to "CubeFoam_Fix2_6". Subtract 707, so
                // 711 gives "CubeFoam_Fix2_4".
                case 708:
                    backgroundSprite.spriteName = "CubeFoam_Fix2_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 709:
                    backgroundSprite.spriteName = "CubeFoam_Fix2_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 710:
                    backgroundSprite.spriteName = "CubeFoam_Fix2_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 711:
                    backgroundSprite.spriteName = "CubeFoam_Fix2_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 712:
                    backgroundSprite.spriteName = "CubeFoam_Fix2_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 713:
                    backgroundSprite.spriteName = "CubeFoam_Fix2_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Codes 36 to 38 give "cubeFlower1" to "cubeFlower3". Subtract 35 to get the
                // number; these names also use a lower-case prefix.
                case 36:
                    backgroundSprite.spriteName = "cubeFlower1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 37:
                    backgroundSprite.spriteName = "cubeFlower2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                case 38:
                    backgroundSprite.spriteName = "cubeFlower3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    backgroundSprite.MakePixelPerfect();
                    break;
                // Code 64 sets only the sprite name. Depth is left at whatever value the sprite
                // already had, and MakePixelPerfect is not called, so only the shared scale step
                // sizes it.
                case 64:
                    backgroundSprite.spriteName = "CubeDiamond";
                    break;
                // From here on, no case calls MakePixelPerfect. The jewel codes step by 10 and map
                // to these suffixes: 881 gives 1, 891 gives 2, 901 gives 4, 911 gives 5 and 921
                // gives 6. No code here yields "caseJewel_3".
                case 881:
                    backgroundSprite.spriteName = "caseJewel_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 891:
                    backgroundSprite.spriteName = "caseJewel_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 901:
                    backgroundSprite.spriteName = "caseJewel_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 911:
                    backgroundSprite.spriteName = "caseJewel_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 921:
                    backgroundSprite.spriteName = "caseJewel_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Code 880 shows the unsuffixed "caseFull". Then 890, 900, 910, 920 and 930 give
                // the suffixes 1, 2, 4, 5 and 6 in that order.
                case 880:
                    backgroundSprite.spriteName = "caseFull";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 890:
                    backgroundSprite.spriteName = "caseFull_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 900:
                    backgroundSprite.spriteName = "caseFull_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 910:
                    backgroundSprite.spriteName = "caseFull_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 920:
                    backgroundSprite.spriteName = "caseFull_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 930:
                    backgroundSprite.spriteName = "caseFull_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Code 868 shows "blackHole". Codes 800 to 855 step by 11 and give "blackHole_1"
                // to "blackHole_6". The number is (code - 800) / 11 + 1, so 833 gives
                // "blackHole_4".
                case 868:
                    backgroundSprite.spriteName = "blackHole";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 800:
                    backgroundSprite.spriteName = "blackHole_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 811:
                    backgroundSprite.spriteName = "blackHole_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 822:
                    backgroundSprite.spriteName = "blackHole_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 833:
                    backgroundSprite.spriteName = "blackHole_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 844:
                    backgroundSprite.spriteName = "blackHole_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 855:
                    backgroundSprite.spriteName = "blackHole_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Each "close" code is one more than its open counterpart. 869 pairs with 868, and
                // 801 to 856 step by 11 to give "blackHoleClose_1" to "blackHoleClose_6". For
                // example, 823 gives "blackHoleClose_3".
                case 869:
                    backgroundSprite.spriteName = "blackHoleClose";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 801:
                    backgroundSprite.spriteName = "blackHoleClose_1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 812:
                    backgroundSprite.spriteName = "blackHoleClose_2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 823:
                    backgroundSprite.spriteName = "blackHoleClose_3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 834:
                    backgroundSprite.spriteName = "blackHoleClose_4";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 845:
                    backgroundSprite.spriteName = "blackHoleClose_5";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 856:
                    backgroundSprite.spriteName = "blackHoleClose_6";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Codes 931 to 933 give "mine1" to "mine3". Subtract 930 to get the number.
                case 931:
                    backgroundSprite.spriteName = "mine1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 932:
                    backgroundSprite.spriteName = "mine2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 933:
                    backgroundSprite.spriteName = "mine3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Code 947 picks one of three sprites from CubeLightLevel 0, 1 or 2. Any other
                // level matches none of the tests, so the sprite keeps the name it had before this
                // call, though depth and scale are still set.
                case 947:
                    if (CubeLightLevel == 0)
                    {
                        backgroundSprite.spriteName = "CubeLightOff";
                    }
                    else if (CubeLightLevel == 1)
                    {
                        backgroundSprite.spriteName = "CubeLight1";
                    }
                    else if (CubeLightLevel == 2)
                    {
                        backgroundSprite.spriteName = "CubeLightOn";
                    }
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Codes 949 to 951 each map to a single sprite, set with the shared depth and
                // without pixel-perfect sizing.
                case 949:
                    backgroundSprite.spriteName = "CubeSailBoat";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 950:
                    backgroundSprite.spriteName = "CubeDarts";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 951:
                    backgroundSprite.spriteName = "CubeCrossBow";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Code 952 is a separate code from 951 with its own "Ready" sprite. Moving a cell
                // between the two states means calling this method again with the other code.
                case 952:
                    backgroundSprite.spriteName = "CubeCrossBowReady";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Codes 953 and 954 each map to a single sprite. Code 955 has no case, so it falls
                // to default.
                case 953:
                    backgroundSprite.spriteName = "CubeCarriage";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 954:
                    backgroundSprite.spriteName = "CubeSpreadIceSource";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Codes 956 to 958 give "CubeIceHeart1" to "CubeIceHeart3". Subtract 955 to get
                // the number.
                case 956:
                    backgroundSprite.spriteName = "CubeIceHeart1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 957:
                    backgroundSprite.spriteName = "CubeIceHeart2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 958:
                    backgroundSprite.spriteName = "CubeIceHeart3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Code 959 shows "CubeAX". It is the last single-sprite code before the drifting
                // bottle.
                case 959:
                    backgroundSprite.spriteName = "CubeAX";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Code 960 picks its sprite from _driftingBottleLevel. Level 1 shows the empty
                // bottle, level 2 the half bottle, and every other value, including 0 and 3, falls
                // to the full bottle. The half and full names also include _driftingBottleType.
                case 960:
                    if (_driftingBottleLevel == 1)
                    {
                        backgroundSprite.spriteName = "CubeDriftingBottle_Empty";
                    }
                    else if (_driftingBottleLevel == 2)
                    {
                        // The type value is converted to text between underscores. For example,
                        // with _driftingBottleType 3 and level 2 the name is
                        // "CubeDriftingBottle_3_Half"; the full form for the same type is
                        // "CubeDriftingBottle_3_Full".
                        backgroundSprite.spriteName = "CubeDriftingBottle" + "_" + _driftingBottleType + "_Half";
                    }
                    else
                    {
                        backgroundSprite.spriteName = "CubeDriftingBottle" + "_" + _driftingBottleType + "_Full";
                    }
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Codes 963 to 965 give "CubeSnowMonster1" to "CubeSnowMonster3". Subtract 962 to
                // get the number; codes 961 and 962 fall to default.
                case 963:
                    backgroundSprite.spriteName = "CubeSnowMonster1";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 964:
                    backgroundSprite.spriteName = "CubeSnowMonster2";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                case 965:
                    backgroundSprite.spriteName = "CubeSnowMonster3";
                    backgroundSprite.depth = PENDING_DESTROY_FRAME_COUNT_FALL;
                    break;
                // Unlisted codes such as 763, 786 or 955 reach this branch. Destroy removes only
                // the UISprite component, not the Background object. Unity delays the actual
                // destruction until after the current frame's update, so the scale step below
                // still reaches the sprite's transform in this call. A later call on the same cell
                // no longer finds a UISprite on the child.
                default:
                    Destroy(backgroundSprite);
                    break;
            }
        }
        // Every non-power path reaches this step, including the default branch. It sets localScale
        // to the cube size from GameEngine with z fixed at 1. Because it runs after
        // MakePixelPerfect, localScale ends at these values regardless of what that call left
        // there.
        backgroundSprite.transform.localScale = new Vector3(
            GameEngine.GetInstance().GetCubeSpriteWidth(),
            GameEngine.GetInstance().GetCubeSpriteHeight(),
            1);
        // Only the visible code of each four-code group (765, 769, 773) is enlarged. For example,
        // with tileWidth and tileHeight both 80, the scale becomes (160, 160, 1) and the sprite
        // moves by (40, 40). The transparent codes keep the plain cube size set just above.
        if (_type == 765 || _type == 769 || _type == 773)
        {
            backgroundSprite.transform.localScale = new Vector3(
                GameEngine.GetInstance().tileWidth * 2,
                GameEngine.GetInstance().tileHeight * 2,
                1);
            // The offset is added to the current localPosition rather than set to a fixed value.
            // Each call on a cell with one of these three codes moves its sprite another half tile
            // in x and y, for example 40 more units per call at a tile size of 80.
            backgroundSprite.transform.localPosition = new Vector3(
                backgroundSprite.transform.localPosition.x + GameEngine.GetInstance().tileWidth / 2f,
                backgroundSprite.transform.localPosition.y + GameEngine.GetInstance().tileHeight / 2f,
                backgroundSprite.transform.localPosition.z);
        }
    }
}
