/// <summary> Bullet kinds of the beans a level target throws. </summary>
public class LevelTargetConstant {
	public const int TARGET_MUD_LEAF = 1;
	public const int TARGET_BEAN_PIGGY = 2;
	public const int TARGET_BEAN_BALL = 3;
	public const int TARGET_BEAN_EGGY = 4;
}
