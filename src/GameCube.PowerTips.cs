/*
 * Shows a tile's power-up hint in one of two ways, chosen by the engine's PowerTipsFlashWhiteFlag:
 * a child overlay sprite whose alpha pulses, or a swapped tile image named from the fruit type,
 * the random index and a power suffix. ShowPowerTips stores the type and picks the look.
 * UpdatePowerTips, called repeatedly, drives the overlay alpha and fades it once the stored type
 * is zero or less.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {

	public void ShowPowerTips(int powerType){
		_powerTipsType=powerType;
		if(GameEngine.GetInstance().PowerTipsFlashWhiteFlag){
			// The overlay is created once, on first use, and reused on later calls.
			if(_powerTipsSprite==null){
				GameObject powerTipsObj=(GameObject)Instantiate(FruitChainPrefab);
				powerTipsObj.transform.parent=transform;
				_powerTipsSprite=powerTipsObj.GetComponent(typeof(UISprite)) as UISprite;
				_powerTipsSprite.depth=16;
				_powerTipsSprite.transform.localScale=new Vector3(50,50,1);
			}
			// Types not listed here, such as 4, keep whatever sprite name the overlay already had.
			switch(_powerTipsType){
			case 1:
				_powerTipsSprite.spriteName="CubePowerTips_Bomb3";
				break;
			case 6:
				_powerTipsSprite.spriteName="CubePowerTips_Bomb5";
				break;
			case 3:
				_powerTipsSprite.spriteName="CubePowerTips_RocketColum";
				break;
			case 2:
				_powerTipsSprite.spriteName="CubePowerTips_RocketRow";
				break;
			case 5:
				_powerTipsSprite.spriteName="CubePowerTips_SuperBlock";
				break;
			}
			_powerTipsAlphaIncreaseFlag=true;
			// Shifts the overlay by the tile's random index, e.g. index 3 gives x 0 and index 5
			// gives x 10.
			_powerTipsSprite.transform.localPosition=new Vector3(5f*(_cubeRandomIndex-3),-5f,0);
		}else{
			switch(_powerTipsType){
			case 1:
				_cubeBackgroundSprite.spriteName="Fruit"+_type+"-"+_cubeRandomIndex.ToString()+"-Bomb3";
				break;
			case 6:
				_cubeBackgroundSprite.spriteName="Fruit"+_type+"-"+_cubeRandomIndex.ToString()+"-Bomb5";
				break;
			case 3:
				_cubeBackgroundSprite.spriteName="Fruit"+_type+"-"+_cubeRandomIndex.ToString()+"-Rocket";
				break;
			case 2:
				// Row and column rockets share one image in this mode.
				_cubeBackgroundSprite.spriteName="Fruit"+_type+"-"+_cubeRandomIndex.ToString()+"-Rocket";
				break;
			case 5:
				_cubeBackgroundSprite.spriteName="Fruit"+_type+"-"+_cubeRandomIndex.ToString()+"-SuperBlock";
				break;
			}
		}
	}
	public void UpdatePowerTips(){
		if(GameEngine.GetInstance().PowerTipsFlashWhiteFlag){
			if(_powerTipsSprite==null){
				return;
			}
			if(_powerTipsType>0){
				float maxAlpha=(float)0.6;
				float div=(float)0.011;
				// Alpha peaks at 0.6 when the engine frame index is 50 and drops 0.011 per frame
				// away from it, e.g. index 0 or 100 gives 0.05.
				_powerTipsSprite.alpha=maxAlpha-Mathf.Abs(GameEngine.GetInstance().PowerTipsFrameIndex-50)*div;
			}else{
				// A type of zero or less fades the overlay at a rate scaled by deltaTime, so the
				// fade speed does not depend on frame rate.
				_powerTipsSprite.alpha-=POWER_TIPS_HIDE_ALPHA_SPEED*Time.deltaTime;
			}
		}
	}
}
