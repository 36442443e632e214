/*
 * Base for settings panels with music and effects toggles, reading the on/off state from
 * SoundManager each time instead of storing it. SwitchMusic and SwitchEffects flip a setting and
 * then set the icon from the new state, and UpdateButtonsState shows both current states.
 */
using UnityEngine;

public class BaseSoundSettingsSwitcher : MonoBehaviour
{
    public SettingsSwitchableElement music;
    public SettingsSwitchableElement effects;

    private bool _currentMusicState
    {
        get
        {
            return SoundManager.instance.isMusicEnabled;
        }
    }

    private bool _currentEffectState
    {
        get
        {
            return SoundManager.instance.isEffectsEnabled;
        }
    }

    protected void SwitchMusic()
    {
        SoundManager.instance.enableMusic(!_currentMusicState);
        // The state is read again after the flip, so the icon shows the new value.
        music.SwitchIconTo(_currentMusicState);
    }

    protected void SwitchEffects()
    {
        SoundManager.instance.enableEffects(!_currentEffectState);
        effects.SwitchIconTo(_currentEffectState);
    }

    public virtual void UpdateButtonsState()
    {
        music.ShowState(_currentMusicState);
        effects.ShowState(_currentEffectState);
    }
}
