/*
 * Animates a bonus token that rises briefly, then eases toward the fixed point (90, 700). On frame
 * 60 it adds one second through GameEngine.AddTime and destroys itself. All timing counts frames,
 * so it runs faster at higher frame rates.
 */
using System;
using UnityEngine;

public class ClockBulet : MonoBehaviour 
{
    private const int FLY_FRAMES = 60;
    
    private int WAIT_FRAMES = 20;
    
    private int _frames;
    private float _targetX;
    private float _targetY;
    
    private Vector3 _targetPos;
    
    private float _speedFacter;
    
    private int _aiIndex;
    
	// Use this for initialization
	void Start () 
    {
        _frames = 0;
        
        _targetX = 90f;
        _targetY = 700f;
        
        // The int Range excludes its upper bound, so the rise ends at a frame count of 10 to 19.
        WAIT_FRAMES = UnityEngine.Random.Range(10,20);
        
        _targetPos = new Vector3(_targetX, _targetY, transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () 
    {
	    _frames++;
        
        if ( _frames   < WAIT_FRAMES)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 2f, transform.localPosition.z);
        }
        else
        {
            if ( _frames <  FLY_FRAMES)
            {      
                // Each flight frame covers a growing share of the gap: 1% on the first frame, then
                // 2%. With WAIT_FRAMES 15, frame 59 covers 45%.
                _speedFacter += 0.01f;
                
                float tempx = (_targetPos.x - transform.localPosition.x) * _speedFacter;
                float tempy = (_targetPos.y - transform.localPosition.y) * _speedFacter;
                
                transform.localPosition = new Vector3(transform.localPosition.x + tempx, transform.localPosition.y + tempy, transform.localPosition.z);
                
            }
            else
            {
                ScoreBulet bulet = (ScoreBulet)this.GetComponent(typeof(ScoreBulet));
                GameEngine.GetInstance().AddTime(1f);
                Destroy(this.gameObject);
            }
        }
	}
}
