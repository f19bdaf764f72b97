using UnityEngine;

/// <summary> The map's top bar: lives with the time to the next one, and the corns. </summary>
public class UserStatusBar : MonoBehaviour {
	private UILabel _livesLabel;
	private UILabel _lifeTimeLabel;
	private UILabel _cornsLabel;
	
	void Start()
	{
		_livesLabel = transform.FindChild("LivesLabel").GetComponent(typeof(UILabel)) as UILabel;
		_lifeTimeLabel = transform.FindChild("LifeTimeLabel").GetComponent(typeof(UILabel)) as UILabel;
		_cornsLabel = transform.FindChild("CornsLabel").GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update()
	{
		_livesLabel.text = LifeManager.GetInstance().CurrentLives.ToString();
		_lifeTimeLabel.text = LifeManager.GetInstance().GetTimeSinceLastGame();
		_cornsLabel.text = UserManager.GetInstance().Corns.ToString();
	}
}
