/*
 * Drives one stage marker on the map. The stage number comes from the GameObject name, and the
 * sprite and label reflect StageManager's locked state and star count. UpdateStatus can be called
 * again after progress changes, and it fades markers beyond the highest reached stage. A click on
 * an unlocked marker while the map view is current sets the user's stage, loads it, refreshes the
 * description panel and target popup, then slides in the stage view.
 */
using UnityEngine;

public class StageClickScript : MonoBehaviour
{
    private float STAGE_ALPHA_STEP = 0.05f;
    private UISprite _sprite;
    private UILabel _label;
    private int _stars;
    private int _stage = 1;
    private bool _locked = true;

	void Start ()
    {
        string s = gameObject.name;
        // The first five characters of the name are skipped. The rest must be an integer, or
        // int.Parse throws and the marker never initialises.
        _stage = int.Parse(s.Substring(5));

        _label = transform.FindChild("stageLabel").GetComponent(typeof(UILabel)) as UILabel;
        _sprite = transform.FindChild("stageBg").GetComponent(typeof(UISprite)) as UISprite;

        _label.effectStyle = UILabel.Effect.Shadow;
        _label.text = _stage.ToString();
        
        _locked = StageManager.StageLocked(_stage);

        if (_locked) {
            _sprite.spriteName = "StageOff";
            _label.alpha = 0f;
        }
        else {
            _stars = StageManager.StageStars(_stage);

            // A star count outside 1 to 3 leaves the sprite name unchanged.
            switch (_stars) {
                case 1:
                    _sprite.spriteName = "StageStar1";
                    break;
                case 2:
                    _sprite.spriteName = "StageStar2";
                    break;
                case 3:
                    _sprite.spriteName = "StageStar3";
                    break;
	        }
        }

        _sprite.MarkAsChanged();
        UpdateStatus();
	}

    public void UpdateStatus()
    {
        bool locked = StageManager.StageLocked(_stage);
        int stars = StageManager.StageStars(_stage);

        // Prevent crash from deallocated gameObject.
        if (_sprite == null)
        {
            return;
        }

        _locked = locked;
        _stars = stars;

        if (_locked)
        {
            _sprite.spriteName = "StageOff";
            _sprite.alpha = 0f;
            _label.alpha = 0f;
        }
        else
        {
            // StageOn stays only when the star count is not 1, 2 or 3.
            _sprite.spriteName = "StageOn";
            _label.alpha = 1f;
            _sprite.alpha = 1f;

            switch (_stars)
            {
                case 1:
                    _sprite.spriteName = "StageStar1";
                    break;
                case 2:
                    _sprite.spriteName = "StageStar2";
                    break;
                case 3:
                    _sprite.spriteName = "StageStar3";
                    break;
            }
        }

        // This overrides the alphas set above. Example: with highest stage 10, stage 14 gives a
        // diff of 4 and alpha 0.8. Stages below the highest get an alpha above 1, and a stage 20
        // or more ahead gets 0 or less.
        int levelDiff = _stage - StageManager.HighestStage;
        _sprite.alpha = 1f - levelDiff * STAGE_ALPHA_STEP;
        _label.alpha = 1f - levelDiff * STAGE_ALPHA_STEP;

        _sprite.MarkAsChanged();
    }

	void OnClick()
    {
        if (_locked)
        {
            return;
        }

        // Clicks arriving while any view other than the map is current are ignored.
        if (UIManager.GetInstance().CurrentView() != UIManager.VIEW_MAP)
        {
            return;
        }

        MusicManager.GetInstance().PlayButtonClickSound();

        // Change current stage.
        UserManager.GetInstance().Stage = _stage;
        // GotoStage and ReInitStageData run first, then the panel and target refresh.
        // ShowStageView is called last.
        StageManager.GetInstance().GotoStage(_stage);

        // Re-init stage data.
        StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);

        // Update panel.
        StageDescPanel.GetInstance().PanelPreload();

        // Update popup window.
        StageTargetObj.GetInstance().UpdateTarget();
        MainView.GetInstance().ShowStageView();
    }

    void OnPress(bool pressed)
    {
        // Locked markers get no press tint.
        if (_locked)
        {
            return;
        }

        if (pressed)
        {
            _sprite.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        }
        else
        {
            _sprite.color = new Color(1f, 1f, 1f, 1f);
        }
    }
}
