/*
 * All three handlers are empty, so this component adds no behaviour of its own.
 */
using UnityEngine;

//点击该单位，取消关卡说明面板。避免闪烁，失去相应...
public class StageDescBlankClick : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
		
	}
	
	void OnClick(){
	}
	
}
