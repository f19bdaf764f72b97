/// <summary> Power kinds carried by power pieces (the values of GameCube power types). </summary>
public class StageInfo {
	public const int POWER_BOMB = 1;
	//row
	public const int POWER_ARROW3 = 2;
	//colum
	public const int POWER_ARROW4 = 3;
	//clears one fruit kind
	public const int POWER_KILL = 5;
	//adds to the target's output
	public const int POWER_TRANSFER = -2;
}
