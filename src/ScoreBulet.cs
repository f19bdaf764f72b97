/*
 * Shows a score label that shrinks every frame by a factor of 0.99, starting on its first frame,
 * so after 100 frames it is about 0.37 of its size.
 */
using UnityEngine;

public class ScoreBulet : MonoBehaviour
{	
	private UILabel _scoreLabel = null;
	private float scaleFactor;
	private const float SCALE_STEP = 0.99f;
	private int _score = 0;

	void Start()
	{		
		_scoreLabel = transform.FindChild("ScoreLabel").GetComponent(typeof(UILabel)) as UILabel;
		
		scaleFactor = SCALE_STEP;
	}
	
	void Update ()
	{
		_scoreLabel.text = _score.ToString();
		
		transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
		scaleFactor *= SCALE_STEP;
	}
	
	public void SetScore(int v)
	{
		_score = v;	
	}
	
	
	public int GetScore()
	{
		return _score;
	}
}
