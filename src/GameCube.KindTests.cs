using UnityEngine;

/**
 * Tile kind tests over _type (codes in CODES.md, "Tile codes") and the Non* rules built on them.
 */
public partial class GameCube : MonoBehaviour
{
	public bool IsMushroomCube() { return _type >= 8 && _type <= 12; }
	public bool IsMushroom1() { return _type == 8; }
	public bool IsMushroom2() { return _type == 9; }
	public bool IsMushroom3() { return _type == 10; }
	public bool IsMushroom4() { return _type == 11; }
	public bool IsMushroom5() { return _type == 12; }

	public bool IsEnemyCube() { return _type >= 24 && _type <= 26; }
	public bool IsBugCube() { return _type == 27; }
	public bool IsEggCube() { return _type >= 32 && _type <= 35; }
	public bool IsFlowerCube() { return _type >= 36 && _type <= 38; }
	public bool IsPumpkinCube() { return _type >= 60 && _type <= 63; }
	public bool IsDiamondCube() { return _type == 64; }
	public bool IsPigCube() { return _type == 65; }
	public bool IsHoneyPotCube() { return _type >= 87 && _type <= 89; }

	public bool IsCloudWallCube() { return _type >= 96 && _type <= 98; }
	public bool IsCloudWall1() { return _type == 96; }
	public bool IsCloudWall2() { return _type == 97; }
	public bool IsCloudWall3() { return _type == 98; }

	public bool IsBombCube() { return _type == 111 || _type == 136 || _type == 161 || _type == 186; }
	// bombs carry kinds 1, 2, 3 and 5 and match with those fruits
	public bool IsBombOfCubeType(int cubeType) { return (_type == 111 && cubeType == 1) || (_type == 136 && cubeType == 2) || (_type == 161 && cubeType == 3) || (_type == 186 && cubeType == 5); }

	// foam kind k (1-6) level l (1-6) = 666 + 6(k-1) + (l-1); normal foam (any kind) levels 1-6 = 780-785
	public bool IsFoamCube() { return (_type >= 666 && _type <= 701) || IsFoamCubeNormal(); }
	public bool IsFoamCubeNormal() { return _type >= 780 && _type <= 785; }
	public bool IsFoamCube1() { return _type >= 666 && _type <= 671; }
	public bool IsFoamCube2() { return _type >= 672 && _type <= 677; }
	public bool IsFoamCube3() { return _type >= 678 && _type <= 683; }
	public bool IsFoamCube4() { return _type >= 684 && _type <= 689; }
	public bool IsFoamCube5() { return _type >= 690 && _type <= 695; }
	public bool IsFoamCube6() { return _type >= 696 && _type <= 701; }
	public bool IsFoamCubeLevel1() { return IsFoamCube() && (_type - 666) % 6 == 0; }
	public bool IsFoamCubeLevel2() { return IsFoamCube() && (_type - 666) % 6 == 1; }
	public bool IsFoamCubeLevel3() { return IsFoamCube() && (_type - 666) % 6 == 2; }
	public bool IsFoamCubeLevel4() { return IsFoamCube() && (_type - 666) % 6 == 3; }
	public bool IsFoamCubeLevel5() { return IsFoamCube() && (_type - 666) % 6 == 4; }
	public bool IsFoamCubeLevel6() { return IsFoamCube() && (_type - 666) % 6 == 5; }
	public bool IsFoamOfCubeType(int cubeType) { return IsFoamCubeNormal() || (_type - 666) / 6 + 1 == cubeType; }

	// fixed foam: level 1 = 702 (and the Fix_3..6 looks 704-707), level 2 = 703 (and the Fix2_1..6 looks 708-713)
	public bool IsFoamCubeFix() { return _type >= 702 && _type <= 713; }
	public bool IsFoamCube_Fix_1() { return _type == 702 || (_type >= 704 && _type <= 707); }
	public bool IsFoamCube_Fix_2() { return _type == 703 || (_type >= 708 && _type <= 713); }

	public bool IsWasherCube() { return _type == 714; }
	public bool IsSoapCube() { return _type == 715; }
	public bool IsCandyBoxCube() { return _type >= 717 && _type <= 720; }

	// candy pot kind k (1-6) level l (1-4) = 721 + 4(k-1) + (l-1)
	public bool IsCandyPotCube() { return _type >= 721 && _type <= 744; }
	public bool IsCandyPotCube1() { return _type >= 721 && _type <= 724; }
	public bool IsCandyPotCube2() { return _type >= 725 && _type <= 728; }
	public bool IsCandyPotCube3() { return _type >= 729 && _type <= 732; }
	public bool IsCandyPotCube4() { return _type >= 733 && _type <= 736; }
	public bool IsCandyPotCube5() { return _type >= 737 && _type <= 740; }
	public bool IsCandyPotCube6() { return _type >= 741 && _type <= 744; }
	public bool IsCandyPotCubeLevel1() { return IsCandyPotCube() && (_type - 721) % 4 == 0; }
	public bool IsCandyPotCubeLevel2() { return IsCandyPotCube() && (_type - 721) % 4 == 1; }
	public bool IsCandyPotCubeLevel3() { return IsCandyPotCube() && (_type - 721) % 4 == 2; }
	public bool IsCandyPotCubeLevel4() { return IsCandyPotCube() && (_type - 721) % 4 == 3; }
	public bool IsCandyPotOfCubeType(int cubeType) { return (_type - 721) / 4 + 1 == cubeType; }

	public bool IsBallCube() { return _type == 745; }
	public bool IsBallSpotCube() { return _type == 746; }
	public bool IsPiggyCube() { return _type >= 747 && _type <= 749; }
	public bool IsPiggyCube3() { return _type == 749; }
	public bool IsUFOCube() { return _type == 750 || _type == 751; }
	public bool IsUFOCube2() { return _type == 751; }

	// hat kind k (1-6) = 752 + k; normal hat (any kind) = 788
	public bool IsHatCube() { return (_type >= 753 && _type <= 758) || _type == 788; }
	public bool IsHatCube1() { return _type == 753; }
	public bool IsHatCube2() { return _type == 754; }
	public bool IsHatCube3() { return _type == 755; }
	public bool IsHatCube4() { return _type == 756; }
	public bool IsHatCube5() { return _type == 757; }
	public bool IsHatCube6() { return _type == 758; }
	public bool IsHatCubeNormal() { return _type == 788; }
	public bool IsHatOfCubeType(int cubeType) { return IsHatCubeNormal() || _type - 752 == cubeType; }

	public bool IsWindmillCube() { return _type == 759 || _type == 790; }
	public bool IsEggyCube() { return _type >= 760 && _type <= 762; }
	public bool IsEggyPotCube() { return _type == 764; }

	// 2x2 pieces: base, top, right, top-right
	public bool IsBowlingCubeAll() { return _type >= 765 && _type <= 768; }
	public bool IsBowlingCube() { return _type == 765; }
	public bool IsBowlingTopCube() { return _type == 766; }
	public bool IsBowlingRightCube() { return _type == 767; }
	public bool IsBowlingTopRightCube() { return _type == 768; }
	public bool IsPanCubeAll() { return _type >= 769 && _type <= 772; }
	public bool IsPanCube() { return _type == 769; }
	public bool IsPanTopCube() { return _type == 770; }
	public bool IsPanRightCube() { return _type == 771; }
	public bool IsPanTopRightCube() { return _type == 772; }
	public bool IsBearCubeAll() { return _type >= 773 && _type <= 776; }
	public bool IsBearCube() { return _type == 773; }
	public bool IsBearTopCube() { return _type == 774; }
	public bool IsBearRightCube() { return _type == 775; }
	public bool IsBearTopRightCube() { return _type == 776; }

	// pan codes carry no kind: like a black hole of type -1, a pan takes every kind
	public int GetPanOfCubeType() { return IsPanCubeAll() ? -1 : _type; }
	public bool IsPanOfCubeType(int cubeType) { return GetPanOfCubeType() == -1 || GetPanOfCubeType() == cubeType; }

	// holes: 868 any kind, 800 + 11(k-1) kind k; each closed one is the code + 1
	public bool IsBlackHole() { return _type == 868 || _type == 869 || (_type >= 800 && _type <= 856 && (_type - 800) % 11 <= 1); }
	public int GetHoleType() { return (_type == 868 || _type == 869) ? -1 : (_type - 800) / 11 + 1; }

	// cases of kinds 1, 2, 4, 5, 6: 881, 891, 901, 911, 921; full looks 880-930
	public bool IsCaseCube() { return _type >= 880 && _type <= 930 && _type % 10 <= 1; }

	public bool IsWhiteMineCube() { return _type >= 931 && _type <= 933; }
	public bool IsWhiteMineCube1() { return _type == 931; }
	public bool IsWhiteMineCube2() { return _type == 932; }
	public bool IsWhiteMineCube3() { return _type == 933; }
	public bool IsFireCube() { return _type >= 934 && _type <= 937; }
	public bool IsFireCube1() { return _type == 934; }
	public bool IsFireCube2() { return _type == 935; }
	public bool IsFireCube3() { return _type == 936; }
	public bool IsFireCube4() { return _type == 937; }
	public bool IsTwoLightCube() { return _type == 947; }
	public bool IsSailBoatCube() { return _type == 949; }
	public bool IsDartsCube() { return _type == 950; }
	public bool IsCrossBowCube() { return _type == 951 || _type == 952; }
	public bool IsCarriageCube() { return _type == 953; }
	public bool IsSpreadIceSourceCube() { return _type == 954; }
	public bool IsIceHeartCube() { return _type >= 956 && _type <= 958; }
	public bool IsIceHeartCube1() { return _type == 956; }
	public bool IsIceHeartCube2() { return _type == 957; }
	public bool IsIceHeartCube3() { return _type == 958; }
	public bool IsAXCube() { return _type == 959; }
	public bool IsDriftingBottleCube() { return _type == 960; }
	// an empty bottle takes any kind; a filled one only its own
	public bool IsDriftingBottleCubeType(int cubeType) { return _driftingBottleLevel == 1 || _driftingBottleType == cubeType; }
	public bool IsSnowMonsterCube() { return _type >= 963 && _type <= 965; }

	public bool IsPowerCube() { return _powerBomb || _powerBomb5 || _powerDestroyRow || _powerDestroyColum || _powerDestroyCross || _powerDestroyThisType || _powerDestroyAll; }

	// ChangeToPowerCube's codes: 1 bomb, 2 row, 3 colum, 4 cross, 5 this type, 6 bomb 5, 7 all; -1 none
	public int GetPowerType()
	{
		if (_powerBomb) return 1;
		if (_powerDestroyRow) return 2;
		if (_powerDestroyColum) return 3;
		if (_powerDestroyCross) return 4;
		if (_powerDestroyThisType) return 5;
		if (_powerBomb5) return 6;
		if (_powerDestroyAll) return 7;
		return -1;
	}

	// stays in its cell: chained, musked, stuck in mud, or a board obstacle
	public bool IsFixedCube()
	{
		return IsChained() || IsMusked() || (_trapped && _trappedType == 2) || IsBlackHole() || IsCaseCube()
			|| IsFoamCube() || IsFoamCubeFix() || IsCloudWallCube() || IsWasherCube() || IsSoapCube() || IsCandyBoxCube()
			|| IsCandyPotCube() || IsBallSpotCube() || IsHatCube() || IsWindmillCube() || IsEggyPotCube() || IsBowlingCubeAll()
			|| IsPanCubeAll() || IsBearCubeAll() || IsFireCube() || IsTwoLightCube() || IsCrossBowCube() || IsCarriageCube()
			|| IsSpreadIceSourceCube() || IsDriftingBottleCube() || IsSnowMonsterCube() || IsPumpkinCube() || IsHoneyPotCube()
			|| IsFlowerCube() || IsWhiteMineCube();
	}

	// only fruits (power ones too), diamonds, keys, eggs and bombs are swapped
	public bool IsNonDraggableCube() { return !((_type >= 1 && _type <= 7) || IsDiamondCube() || IsKeyCube() || IsEggCube() || IsBombCube()); }
	public bool IsNonDraggingCube() { return IsNonDraggableCube() || IsFixedCube(); }
	public bool IsNonClickableCube() { return IsNonDraggableCube() || IsMusked(); }

	// a plain fruit, free and whole, is what bullets, bugs, musk, piggies, mud and spells may take
	public bool IsNonNormalTargetCube() { return _type < 1 || _type > 7 || IsPowerCube() || IsChained() || IsMusked() || _trapped || _destroying; }
	public bool IsNonBossTargetCube() { return IsNonNormalTargetCube(); }
	public bool IsNonPigTargetCube() { return IsNonNormalTargetCube(); }
	public bool IsNonFireTargetCube() { return IsNonNormalTargetCube(); }
	public bool IsNonMuskCanMoveCube() { return IsNonNormalTargetCube(); }
	public bool IsNonPiggyCanMoveCube() { return IsNonNormalTargetCube(); }
	public bool IsNonSpreadIceCanSpreadCube() { return IsNonNormalTargetCube(); }
	public bool IsNonBugCanDuplicateCube() { return IsNonNormalTargetCube(); }
	public bool IsNonCanChangeToMushroom() { return IsNonNormalTargetCube(); }
	public bool IsNonMudTargetCube() { return IsNonDraggableCube() || IsChained() || IsMusked(); }
	public bool IsNonCanDestroyMudCube() { return IsNonDraggableCube(); }

	// a reshuffle only recolours plain fruits
	public bool IsNonCanReinitCube() { return _type < 1 || _type > GameEngine.GetInstance()._cubeTypeCount || IsPowerCube() || IsChained() || IsMusked() || _trapped; }

	// boosters cannot act on holes, cases and windmills; the super power also spares diamonds and keys
	public bool IsNonBoosterCanUse() { return IsBlackHole() || IsCaseCube() || IsWindmillCube(); }
	public bool IsNonBoosterCanDestroy() { return IsNonBoosterCanUse() || IsDiamondCube() || IsKeyCube(); }

	// a flying rocket piece stops at the big pieces, windmills, holes and cases
	public bool IsNonRocketPowerObstacle() { return IsBowlingCubeAll() || IsPanCubeAll() || IsBearCubeAll() || IsWindmillCube() || IsBlackHole() || IsCaseCube(); }

	// a cube flying to a new cell in a reshuffle is not counted as the cell's cube
	public bool IsNonNormalCubeWithTarget() { return _reinitFlying; }
}
