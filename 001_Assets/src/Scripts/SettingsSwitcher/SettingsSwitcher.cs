/// <summary>
/// Routes each settings-menu button press to the part that handles it: the status bar, the language
/// list, the soundtrack link, the social group, the support message, or music and effects switching
/// from the base class. Pressing settings first refreshes the button states, including the
/// status-bar icons added here, and then Move toggles the snake panel.
/// </summary>
public class SettingsSwitcher : BaseSoundSettingsSwitcher, ISettingsSoundSwitcher, ISettingsSwitcher
{
		public SettingsZmeika zmeika;
		public SettingsLanguage language;
		public SettingsStatusBar statusBar;
		public SettingsSoundtrack soundtrack;
		
		public void SettingsPressed() {
				UpdateButtonsState();
				zmeika.Move();
		}
		
		public override void UpdateButtonsState() {
				base.UpdateButtonsState();
				statusBar.ShowState();
		}
		
		// интерфейс ISettingsSwitcher
		public void MusicPressed() {
				SwitchMusic();
		}
		
		public void EffectsPressed() {
				SwitchEffects();
		}
		
		public void FeedbackPressed() {
				SupportMessage.writeMessage(string.Empty);
		}
		
		public void LanguagePressed() {
				language.ShowLanguages();
		}

		public void StatusBarPressed() {
				statusBar.Switch();
		}

		public void SoundtrackPressed() {
				soundtrack.OpenSoundtrackURL();
		}

		public void SocialGroupPressed() {
				SettingsSocialGroup.OpenGroup();
		}
}
