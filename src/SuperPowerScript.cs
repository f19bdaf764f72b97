/*
 * Moves a short-lived effect object onto a cube, then makes that cube a power cube. Start tweens
 * the object to TargetPos in 0.15 s while scaling it to (100, 40, 1). The move's end calls
 * MoveTweenCompleteHandle, which shrinks it to (8, 2, 1), and that tween's end calls
 * ScaleTweenCompleteHandle, which updates CubeObj's GameCube and destroys this object. TargetPos,
 * PowerFlag and CubeObj must be set before Start runs.
 */
using System;
using UnityEngine;


public class SuperPowerScript : MonoBehaviour
{
	private int targetX;

	private int targetY;

	private const float TWEEN_TIME = 0.15f;

	private Vector3 targetPos;

	private int powerFalg;

	private GameObject cubeObj;

	private GameCube cubeBaseScript;

	public Vector3 TargetPos
	{
		get
		{
			return this.targetPos;
		}
		set
		{
			this.targetPos = value;
		}
	}

	public int PowerFlag
	{
		get
		{
			return this.powerFalg;
		}
		set
		{
			this.powerFalg = value;
		}
	}

	public GameObject CubeObj
	{
		get
		{
			return this.cubeObj;
		}
		set
		{
			this.cubeObj = value;
		}
	}

	public GameCube CubeBaseScript
	{
		get
		{
			return this.cubeBaseScript;
		}
		set
		{
			this.cubeBaseScript = value;
		}
	}

	private void Start()
	{
		// iTween finds the completion handlers by name on onCompleteTarget, so renaming them
		// breaks the chain.
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"position",
			this.targetPos,
			"time",
			0.15f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear,
			"onComplete",
			"MoveTweenCompleteHandle",
			"onCompleteTarget",
			base.gameObject
		}));
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(100f, 40f, 1f),
			"time",
			0.15f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
	}

	private void MoveTweenCompleteHandle()
	{
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(8f, 2f, 1f),
			"time",
			0.075f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear,
			"onComplete",
			"ScaleTweenCompleteHandle",
			"onCompleteTarget",
			base.gameObject
		}));
	}

	private void ScaleTweenCompleteHandle()
	{
		if (this.cubeObj != null)
		{
			GameCube component = this.cubeObj.GetComponent(typeof(GameCube)) as GameCube;
			component.DisplaySuperPowerLightAnim();
			// Flags 1–3 pick the power cube type. Any other value skips the conversion, but the
			// remaining steps still run.
			switch (this.powerFalg)
			{
			case 3:
				component.ChangeToPowerCube(3);
				break;
			case 2:
				component.ChangeToPowerCube(2);
				break;
			case 1:
				component.ChangeToPowerCube(1);
				break;
			}
			component.PowerFruitsLiveOneStepFlag = true;
			component.DestroyMeBySuperPower(false);
		}
		// Runs even when CubeObj is null, so the effect object always removes itself.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
	}
}
