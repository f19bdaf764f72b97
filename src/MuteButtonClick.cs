/*
 * Toggles either background music or sound effects, depending on the inspector flag _forMusic.
 * Start shows the saved setting as a checked or unchecked sprite. Each click flips the setting in
 * SettingManager, swaps the sprite, and sets the matching MusicManager volume to 0 or 80.
 */
using UnityEngine;

/// <summary>
/// The BGM / SE toggle button.
/// </summary>
public class MuteButtonClick : MonoBehaviour
{
    /// <summary>
    /// True for the music toggle, false for the sound-effect toggle.
    /// </summary>
    public bool _forMusic;
    private UISprite _sprite;

    void Start()
    {
        // OnClick reads _sprite, so Start must have run before the first click.
        _sprite = transform.GetComponent(typeof(UISprite)) as UISprite;
        if (_forMusic)
        {
            if (SettingManager.GetInstance().IsBGMEnable())
            {
                _sprite.spriteName = "PopWindowCheckOn";
            }
            else
            {
                _sprite.spriteName = "PopWindowCheckOff";
            }
        }
        else
        {
            if (SettingManager.GetInstance().IsSEEnable())
            {
                _sprite.spriteName = "PopWindowCheckOn";
            }
            else
            {
                _sprite.spriteName = "PopWindowCheckOff";
            }
        }
    }

    void Update()
    {
    }

    void OnClick()
    {
        // The click sound is requested before any volume change in either branch.
        MusicManager.GetInstance().PlayButtonClickSound();

        if (_forMusic)
        {
            // The current sprite name, not SettingManager, decides which way the toggle flips. The
            // sprite therefore holds the toggle's state between clicks.
            if (_sprite.spriteName.Equals("PopWindowCheckOn"))
            {
                SettingManager.GetInstance().SetBGMEnable(false);
                _sprite.spriteName = "PopWindowCheckOff";
                MusicManager.SetBGMVolume(0f);
            }
            else
            {
                SettingManager.GetInstance().SetBGMEnable(true);
                _sprite.spriteName = "PopWindowCheckOn";
                // Turning music back on always sets volume 80, not any earlier level.
                MusicManager.SetBGMVolume(80f);
            }
        }
        else
        {
            if (_sprite.spriteName.Equals("PopWindowCheckOn"))
            {
                SettingManager.GetInstance().SetSEEnable(false);
                _sprite.spriteName = "PopWindowCheckOff";
                // The setting is saved and the volume muted together, so the sprite, the setting
                // and the volume stay in step.
                MusicManager.SetSoundVolume(0f);
            }
            else
            {
                SettingManager.GetInstance().SetSEEnable(true);
                _sprite.spriteName = "PopWindowCheckOn";
                MusicManager.SetSoundVolume(80f);
            }
        }
    }

    void OnPress(bool pressed)
    {
    }
}
