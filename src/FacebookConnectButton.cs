/*
 * Sets the connect button's look and whether it responds from the Facebook login state on every
 * frame. While logged in, it greys the sprite, shows Connected and hides the reward sprite. While
 * logged out, it shows the reward amount until the login reward has been granted. Clicks and
 * presses are ignored while disabled; an enabled click plays a sound and tells the leaderboard
 * panel.
 */
using UnityEngine;

public class FacebookConnectButton : MonoBehaviour
{
    public UILabel rewardLabel;
    public UISprite rewardSprite;

    UISprite _sprite = null;

    void Start()
    {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Checked every frame rather than on events, so the button follows a login or logout made
        // anywhere else.
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            _enabled = false;     
            _sprite.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
            if (rewardLabel != null)
            {
                rewardLabel.alpha = 0.7f;
                rewardSprite.alpha = 0.7f;
            }
        }
        else
        {
            _enabled = true;
            if (rewardLabel != null)
            {
                rewardLabel.alpha = 1f;
                rewardSprite.alpha = 1f;
            }
        }

        if (Facebook.Unity.FB.IsLoggedIn)
        {
            if (rewardLabel != null)
            {
                rewardLabel.text = "Connected";
                rewardSprite.alpha = 0f;
            }
        }
        else
        {
            if (UserRewardManager.GetInstance().FacebookLoginRewarded)
            {
                if (rewardLabel != null)
                {
                    rewardLabel.text = "Connect";
                    rewardSprite.alpha = 0f;
                }
            }
            else
            {
                if (rewardLabel != null)
                {
                    rewardLabel.text = "Connect get\n1000";
                    rewardSprite.alpha = 1f;
                }
            }
        }
    }

    bool _enabled = false;
	void OnClick()
	{
        if (!_enabled) return;
        
		MusicManager.GetInstance().PlayButtonClickSound();
        FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
	}

	/// <summary>
	/// While logged in, Update keeps the grey tint and this handler does nothing. While logged out,
	/// pressing greys the sprite and releasing sets it back to white.
	/// </summary>
	void OnPress(bool p)
	{
        if (!_enabled) return;
        
        if (p){
            _sprite.color = new Color(0.7f,0.7f,0.7f,1.0f);
        }
        else
        {
            _sprite.color = new Color(1f, 1f, 1f, 1.0f);
        }
    }

}
