/*
 * Button that claims one daily reward, chosen by magicNum: 1 is the level reward, and 2, 3 and 4
 * are the time rewards for 20, 30 and 60. If the reward is not ready yet, the click does nothing
 * and plays no sound. Other values of magicNum are ignored.
 */
using UnityEngine;

public class DailyTaskFinishButton : MonoBehaviour
{
    private UISprite _sprite;
    
    public int magicNum = 1;
    
	// Use this for initialization
	void Start () 
    {
        _sprite = (UISprite)GetComponent(typeof(UISprite));
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    
    void OnClick()
    {
        switch (magicNum)
        {
        	case 1:
        	{
		        if (!UserRewardManager.GetInstance().IsRewardLevelReadyToday())
		        {
		            return;
		        }
		        MusicManager.GetInstance().PlayButtonClickSound();
		        UserRewardManager.GetInstance().FinishLevelReward();
    		}
        	break;
    		case 2:
    		{
		        if (!UserRewardManager.GetInstance().IsRewardTimeReadyToday(20))
		        {
		            return;
		        }
		        MusicManager.GetInstance().PlayButtonClickSound();
		        UserRewardManager.GetInstance().FinishTimeReward20();
    		}
    		break;
    		case 3:
    		{
		        if (!UserRewardManager.GetInstance().IsRewardTimeReadyToday(30))
		        {
		            return;
		        }
		        MusicManager.GetInstance().PlayButtonClickSound();
		        UserRewardManager.GetInstance().FinishTimeReward30();
    		}
    		break;
    		case 4:
    		{
		        if (!UserRewardManager.GetInstance().IsRewardTimeReadyToday(60))
		        {
		            return;
		        }
		        MusicManager.GetInstance().PlayButtonClickSound();
		        UserRewardManager.GetInstance().FinishTimeReward60();
    		}
    		break;
    		default:
    		break;
        }
    }
    
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // Multiplies the sprite's colour by 0.7 on each channel while it is held, and restores
            // white on release.
            _sprite.color = new Color(0.7f, 0.7f, 0.7f, 1f);
        }
        else
        {
            _sprite.color = new Color(1f, 1f, 1f, 1f);
        }
    }
}
