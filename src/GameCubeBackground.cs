/*
 * Handles presses on a board cell in hammer mode. The first press on a cell moves the hammer
 * marker over it and records the cell in the engine. A second press on the recorded cell spends
 * coins and reports the cell destroyed. Wall cells are ignored.
 */
using UnityEngine;

public class GameCubeBackground : MonoBehaviour {

	private int _xCo;
	private int _yCo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnPress(bool press){
		// Cells are 80 units apart, and the row comes from y, e.g. localPosition (160, 240) gives
		// _xCo 3 and _yCo 2.
		_xCo=(int)(transform.localPosition.y/ 80);
		_yCo=(int)(transform.localPosition.x/ 80);
		
		if(StageManager.GetInstance().BackgroundBlockWall(_xCo,_yCo)){
			return;
		}
		if(GameEngine.GetInstance().ChuiMode){
			// Only press-down acts; release events are ignored.
			if(press){
				if(GameEngine.GetInstance().ChuiX==_xCo
					&&GameEngine.GetInstance().ChuiY==_yCo)
				{
					DestroyByChui();
					// Leaving hammer mode stops later presses from smashing again.
					GameEngine.GetInstance().ChuiMode=false;
				}else{
					// Adding 40, half a cell, centres the marker on the cell.
					ChuiScript.GetInstance().transform.localPosition=new Vector3(transform.localPosition.x+40,transform.localPosition.y+40,-2);
					GameEngine.GetInstance().ChuiX=_xCo;
					GameEngine.GetInstance().ChuiY=_yCo;
				}
			}
			return;
		}
	}
	
	private void DestroyByChui(){
		UserManager.GetInstance().UseCorns(UserManager.GetInstance().CHUI_COST_CORNS);
		MusicManager.GetInstance().PlaySE((int)MusicManager.SEIndex.SE_OBTAIN,100,1);
		GameEngine.GetInstance().NotifyCubeDestroyed(_xCo,_yCo,gameObject,_xCo,_yCo,true);
	}

}
