/// <summary>
/// Pause-screen sound settings that show the current music and effects states on Start and pass
/// each button press to the base class toggle.
/// </summary>
public class SettingsPause : BaseSoundSettingsSwitcher, ISettingsSoundSwitcher
{
    void Start()
    {
        UpdateButtonsState();
    }

    public void MusicPressed()
    {
        SwitchMusic();
    }

    public void EffectsPressed()
    {
        SwitchEffects();
    }
}
