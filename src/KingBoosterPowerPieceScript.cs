/*
 * Animates a booster power piece onto a cube and then applies the power to it. Start tweens the
 * piece to TargetPos over 0.15 s, stretching it to (100, 40, 1), and tints it by PowerFlag. When
 * the move ends, MoveTweenCompleteHandle shrinks it to (8, 2, 1). When that shrink ends,
 * ScaleTweenCompleteHandle applies the effect to CubeObj's GameCube and destroys the piece.
 * TargetPos, PowerFlag and CubeObj must be assigned before Start runs.
 */
using UnityEngine;

public class KingBoosterPowerPieceScript : MonoBehaviour {
	
	private const float TWEEN_TIME = 0.15f;

	//cache
	private UISprite _sprite;
	
	private int targetX;
	private int targetY;
	
	//target move to 
	private Vector3 targetPos;
	
	//power type of the piece
	private int powerFalg;
	private GameObject cubeObj = null;
	
	public Vector3 TargetPos 
	{
		set
		{
			targetPos = value;	
		}
		
		get
		{
			return targetPos;	
		}
	}
	
	public int PowerFlag
	{
		set
		{
			powerFalg = value;	
		}
		
		get
		{
			return powerFalg;	
		}
	}
	
	public GameObject CubeObj
	{
		set
		{
			cubeObj = value;	
		}
		
		get
		{
			return cubeObj;	
		}
	}
	
	void Start () {
		
		//move tween
		iTween.MoveTo(this.gameObject, iTween.Hash("position", targetPos, "time", TWEEN_TIME, "islocal", true, 
                "easetype", iTween.EaseType.linear, "onComplete", "MoveTweenCompleteHandle", "onCompleteTarget", gameObject));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(100, 40, 1), "time", TWEEN_TIME, "islocal", true,
                "easetype", iTween.EaseType.linear));
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		// Any flag not listed here leaves the sprite's colour unchanged.
		switch(PowerFlag)
		{
			case StageInfo.POWER_ARROW3:
				_sprite.color = new Color(1,1,0,1);
                break;
			case StageInfo.POWER_ARROW4:
				_sprite.color = new Color(1,0,0,1);
                break;
			case StageInfo.POWER_KILL:
				_sprite.color = new Color(0,1,0,1);
                break;
			case StageInfo.POWER_TRANSFER:
				_sprite.color = new Color(1,0,1,1);
                break;	
		}
	}
	
	private void MoveTweenCompleteHandle()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(8, 2, 1), "time", TWEEN_TIME, "islocal", true,
                "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle", "onCompleteTarget", gameObject));
	}
	
	private void ScaleTweenCompleteHandle()
	{
		// With no cube assigned, the piece is simply destroyed and no power is applied.
		if (cubeObj != null) {
			GameCube cube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
			cube.DisplaySuperPowerLightAnim();
			// Both arrow powers and kill destroy the cube. Transfer and flag value 6 each raise
			// the cube's OutputNum by 1.
			switch(powerFalg)
			{
				case StageInfo.POWER_ARROW3:
				case StageInfo.POWER_ARROW4:
					cube.DestroyMeByPower(false);
					break;
				case StageInfo.POWER_KILL:
					cube.DestroyMeByPower(false);
		            break;
				case StageInfo.POWER_TRANSFER:
					cube.OutputNum = cube.OutputNum + 1;
		            break;
				case 6:
					cube.OutputNum = cube.OutputNum + 1;
		            break;	
			}
		}
		
		//fly complete , destroy 
		GameObject.Destroy(this.gameObject);
	}
	
	void Update () {
		
	}
}
