/// <summary> Tile codes that bullets turn their target into (see CODES.md). </summary>
public class CubeType {
	//the piggy bean makes a full piggy; ChangeCubeType starts its animation for this code
	public const int CUBE_TYPE_Cloud = 749;
	//the seventh fruit colour, sprite Fruit7
	public const int CUBE_TYPE_GreenApple = 7;
	//prop bullets 1-5 recolour their target to fruit colours 1-5, as bullet 6 gives colour 7
	public const int CUBE_TYPE_PropInjector1 = 1;
	public const int CUBE_TYPE_PropInjector2 = 2;
	public const int CUBE_TYPE_PropInjector3 = 3;
	public const int CUBE_TYPE_PropInjector4 = 4;
	public const int CUBE_TYPE_PropInjector5 = 5;
	//bomb tiles born with a counter (Bomb1, Bomb2, Bomb3, Bomb5 cells)
	public const int StageBombChuiTimer1 = 111;
	public const int StageBombChuiTimer2 = 136;
	public const int StageBombChuiTimer3 = 161;
	public const int StageBombChuiTimer5 = 186;
}
