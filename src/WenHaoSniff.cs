/*
 * Makes a sprite bob 5 units up and down from the local position saved in Start while Sniff(true)
 * is in effect. It chains iTween move tweens of tweenTime (0.2 s) through completion callbacks.
 * Sniff(false) clears the flag so the chain stops at its next callback, stops move tweens and
 * snaps back to the saved position. Sniff must not run before Start, or the sprite bobs around the
 * zero vector.
 */
using UnityEngine;

public class WenHaoSniff : MonoBehaviour {
	
	float tweenTime;
	
	private Vector3 scaleMin=new Vector3(120f,84f,1f);
	private Vector3 scaleMax=new Vector3(130f,91f,1f);
	
	UISprite _sprite;
	 float rotateSpeed;
	
	
	private Vector3 origPosition;
	
	private bool sniff;
	
	
	// Use this for initialization
	void Start () {
		tweenTime = 0.2f;
		rotateSpeed = 100f;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		origPosition = transform.localPosition;
		
		sniff = false;
	}
	
	
	void Update () {
		if(sniff){
		}
	}
	
	
	/// <summary>
	/// The two scale callbacks call each other with no sniff check, so once started they pulse
	/// between scaleMin and scaleMax until iTween stops them.
	/// </summary>
	private void FadeInFinish(){
		iTween.ScaleTo(gameObject, iTween.Hash("scale",scaleMin,"time",tweenTime,"islocal",true,"onComplete","FadeOutFinish","onCompleteTarget",gameObject));
	}
	
	private void FadeOutFinish(){
		iTween.ScaleTo(gameObject, iTween.Hash("scale",scaleMax,"time",tweenTime,"islocal",true,"onComplete","FadeInFinish","onCompleteTarget",gameObject));
	}
	
	private void MoveUpFinish(){
		if(!sniff)return;
		iTween.MoveTo(gameObject,iTween.Hash("position",origPosition,"time",tweenTime,"islocal",true,"onComplete","MoveDownFinish","onCompleteTarget",gameObject));
	}
	
	private void MoveDownFinish(){
		if(!sniff)return;
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(origPosition.x,origPosition.y+5f,origPosition.z),"time",tweenTime,"islocal",true,"onComplete","MoveUpFinish","onCompleteTarget",gameObject));
	}
	
	public void Sniff(bool f){
		sniff = f;
		if(f){
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(origPosition.x,origPosition.y+5f,origPosition.z),"time",tweenTime,"islocal",true,"onComplete","MoveUpFinish","onCompleteTarget",gameObject));
		}else{
			iTween.Stop(gameObject,"move");
			transform.localPosition = origPosition;
		}
		
		
	}
	
}
