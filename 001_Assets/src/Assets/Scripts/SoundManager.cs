/*
 * Runs game audio from one scene instance: sound descriptors come from a JSON resource, one-shot
 * effects share one AudioSource, and looping, managed or music sounds each take a pooled
 * AudioSource whose list index is the handle returned to callers. setLocation picks level music,
 * either a remote playlist streamed over Wi-Fi or a local track chosen by location prefix, and
 * starts it; Update starts the next track when the current one's timer runs out. MusicFader does
 * the fades, and stopping music pauses the track so playMusic can resume it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using LitJson;



public class SoundManager : MonoBehaviour {
	private const float DELAY_BETWEEN_MELODIES = 0.25f;
	private const string KEY_IS_MUSIC_ENABLED = "sndKey_isMusicEnabled";
	private const string KEY_IS_EFFECTS_ENABLED = "sndKey_isEffectsEnabled";
	private const int WAIT_TO_START_STREAMING = 2000;

	private static SoundManager __instance;

	/// <summary>
	/// Remote tracks per location name; a location's entry is removed after a failed load so it
	/// falls back to local music.
	/// </summary>
	private Dictionary<string, List<RemoteSoundConfig>> _remotePlaylistForLocation = new Dictionary<string, List<RemoteSoundConfig>>();

	private SoundManager.SoundConfig _config;

	private bool _isMusicEnabled;
	private bool _isEffectsEnabled;
	private AudioSource _nonManaged;
	private List<AudioSource> _managed;

	private int _currentMusicSoundIndex;
	/// <summary>
	/// Index of a music track paused by stopCurrentMusic, or -1; while set, Update skips the track
	/// timer and playMusic resumes this source.
	/// </summary>
	private int _pausedMusicTrackIndex;
	private float _timeToFinishCurrentMusic;

	private string _currentLocation;
	private SoundID _currentLevelMusic;

	private MusicFader _fader;
	private Dictionary<SoundID, int> _effectLoopIds = new Dictionary<SoundID, int>();

	public static SoundManager instance{
		get{
			return __instance;
		}
	}

	void Awake(){
		// instance stays null until this Awake runs; loadConfig fills _config, which every play
		// call reads.
		__instance = this;
		loadConfig();
		initObjects();

		_currentMusicSoundIndex = -1;
		_pausedMusicTrackIndex = -1;
		_currentLocation = string.Empty;
	}

	void OnDestroy(){
		__instance = null;
	}

	public bool isMusicEnabled{
		get{ return _isMusicEnabled; }
	}

	public bool isEffectsEnabled{
		get{ return _isEffectsEnabled; }
	}

	public void enableMusic( bool isEnabled ){
		Debug.Log("enableMusic: " + isEnabled);
		if(_isMusicEnabled != isEnabled){
			_isMusicEnabled = isEnabled;
			PlayerPrefs.SetInt( KEY_IS_MUSIC_ENABLED, _isMusicEnabled? 1 : 0);

			if(_isMusicEnabled){
				playMusic();
			} else {
				// Turning music off pauses rather than stops the track, so enabling it again
				// resumes the same source.
				stopCurrentMusic();
			}

		}
	}

	public void enableEffects( bool isEnabled ){
		Debug.Log("enableEffects: " + isEnabled);
		if(_isEffectsEnabled != isEnabled){
			_isEffectsEnabled = isEnabled;
			PlayerPrefs.SetInt( KEY_IS_EFFECTS_ENABLED, _isEffectsEnabled? 1 : 0 );

			if(!_isEffectsEnabled){
				stopAllEffects();
			}
		}
	}

	private void initObjects(){
		_nonManaged = gameObject.AddComponent<AudioSource>();

		_fader = gameObject.AddComponent<MusicFader>();
		_managed = new List<AudioSource>();
	}

	public void setLocation(string location){
		Debug.LogFormat("<b>SOUND LOCATION: {0}</b>", location);
		if(_currentLocation != location){
			_currentLocation = location;
			// Music is chosen for the new location before everything stops; clearSounds then
			// unloads cached clips, which playLocalSound reloads on demand.
			detectLevelMusic();

			stopAllSounds();
			clearSounds();
			playMusic();
		}
	}

	void Update(){
		if(_pausedMusicTrackIndex >= 0) {
			return;
		}

		float oldValue = _timeToFinishCurrentMusic;
		_timeToFinishCurrentMusic -= Time.deltaTime;
		// The product of the old and new timer values is zero or negative only when the countdown
		// reaches or crosses zero, e.g. 0.1 then -0.05, so the track switches once; after that
		// both stay negative and the check stays false.
		if(_currentMusicSoundIndex >= 0 && _timeToFinishCurrentMusic * oldValue <= 0) {
			if(_managed[_currentMusicSoundIndex].isPlaying){
				stopSound(_currentMusicSoundIndex);
			}
			_currentMusicSoundIndex = -1;

			detectLevelMusic();
			this.playMusic();
		}
	}

	public int playEffect(SoundID soundId) {
		if(_isEffectsEnabled) {
			return playSoundImp(soundId);
		}

		return -1;
	}

	public int playEffectLoop(SoundID soundId) {
		// Loop handles are kept per SoundID so stopEffectLoop can stop the source later; a second
		// call for the same id overwrites the stored handle.
		int soundIndex = playEffect(soundId);
		if(soundIndex >= 0) {
			_effectLoopIds[soundId] = soundIndex;
		}
		return soundIndex;
	}

	public void stopEffectLoop(SoundID soundId) {
		if(_effectLoopIds.ContainsKey(soundId)) {
			int soundIndex = _effectLoopIds[soundId];
			if(soundIndex >= 0) {
				stopSound(soundIndex);
			}
			_effectLoopIds.Remove(soundId);
		}
	}

	public int playSoundImp(SoundID soundId){
		if(soundId == SoundID.remotePlaylist){
			Debug.LogError("can play only local sounds");
			return -1;
		}

		return playLocalSound( soundId );
	}

	private int playLocalSound(SoundID soundId){
		SoundDesc desc = _config.getSoundDesc(soundId);

		if(desc != null) {
			// Clips load lazily from Resources on first use and stay cached in the descriptor
			// until clearSounds.
			if(desc.clip == null) {
				desc.clip = Resources.Load(desc.resource, typeof(AudioClip)) as AudioClip;
			}

			if(desc.isManaged()){
				// Returns the pooled source index as the handle; one-shot sounds fall through and
				// return -1, so they can't be stopped one by one.
				int soundIndex = getFreeManagedSourceIndex();
				AudioSource src = _managed[soundIndex];
				src.loop = desc.loop;
				src.clip = desc.clip;
				src.Play();

				return soundIndex;

			} else {
				_nonManaged.PlayOneShot(desc.clip);
			}
		}
		return -1;
	}

	public void stopSound(int soundIndex) {
		if(0 <= soundIndex && soundIndex < _managed.Count) {
			AudioSource src = _managed[soundIndex];
			if(src != null) {
				src.Stop();
			}
		}
	}

	public void pauseSound(int soundIndex) {
		if(0 <= soundIndex && soundIndex < _managed.Count) {
			AudioSource src = _managed[soundIndex];
			if(src != null) {
				src.Pause();
			}
		}
	}


	public void playMusic() {
		// A paused track is unpaused, a still-current track is faded back up, otherwise a new
		// remote or local track starts.
		if(_currentLevelMusic != SoundID.none) {
			if(_pausedMusicTrackIndex >= 0){
				unpauseMusic();

			} else if(_currentMusicSoundIndex >= 0){
				unfadeMusic();

			} else if(_currentLevelMusic == SoundID.remotePlaylist){
				StartCoroutine(playRemotePlaylist(_currentLevelMusic));

			} else{
				playLocalMusic(_currentLevelMusic);
			}
		}
	}

	private void unpauseMusic(){
		_currentMusicSoundIndex = _pausedMusicTrackIndex;
		_pausedMusicTrackIndex = -1;

		AudioSource source = _managed[_currentMusicSoundIndex];
		if(source != null) {
			source.Play();
			_fader.startFading(0, 1, source);
		}
	}

	private void unfadeMusic(){
		AudioSource source = _managed[_currentMusicSoundIndex];
		if(source != null) {
			float currentVolume = _fader.getCurrentSound().volume;
			_fader.cancelCurrentOperation();
			_fader.startFading(currentVolume, 1, source);
		}
	}

	private IEnumerator playRemotePlaylist(SoundID soundId ){
		if(_isMusicEnabled) {
			// Remembers the location at request time; if setLocation changes it during the
			// download, the clip isn't played and an error doesn't touch the new location's music.
			string activeLocation = _currentLocation;

			List<RemoteSoundConfig> playlist = _remotePlaylistForLocation[_currentLocation];

			string soundUrl = detectSoundUrl( playlist );

			soundUrl = SoundStreamingCache.checkInCache(soundUrl);

			Debug.Log("SOUND URL: " + soundUrl);
			WWW www = new WWW( soundUrl );
			yield return www;

			Debug.Log("SOUND URL LOADED: " + soundUrl);

			bool isLocationChangedDuringLoding = (activeLocation != _currentLocation);
			if(isLocationChangedDuringLoding){
				Debug.LogFormat("LOCATION CHANGED: {0} -> {1}", activeLocation, _currentLocation);
			}

			bool isError = false;
			if(string.IsNullOrEmpty(www.error)){
				byte[] bytes = www.bytes;

				// Tiny replies that look like a JSON error object count as failed downloads.
				if(!isErrorMusicBytes(bytes)) {
					SoundStreamingCache.saveIfNotFromCache(soundUrl, bytes);

					if(!isLocationChangedDuringLoding){
						AudioClip clip = www.GetAudioClip(false, false);
						if(clip != null) {
							int freeSoundIndex = getFreeManagedSourceIndex();
							AudioSource src = _managed[freeSoundIndex];
							src.clip = clip;
							Debug.Log("PLAY: " + soundUrl);

							src.Play();
							_currentMusicSoundIndex = freeSoundIndex;
							configureCurrentMusic();

						} else {
							Debug.Log("LOADED DATA NOT AN AUDIO CLIP");
							isError = true;
						}
					} else {
						yield break;
					}
				} else {
					Debug.Log("LOADED DATA NOT AN AUDIO CLIP");
					isError = true;
				}
			} else {
				isError = true;
			}

			//ERROR LOADING SOUND
			if(isError) {
				Debug.LogFormat("ERROR: www.error={0}", www.error);
				// On failure a cached copy is deleted and the location's remote playlist dropped,
				// so detectLevelMusic(false) falls back to local music.
				SoundStreamingCache.deleteIfFromCache(soundUrl);
				if(!isLocationChangedDuringLoding){
					_remotePlaylistForLocation.Remove(_currentLocation);

					_currentMusicSoundIndex = -1;
					detectLevelMusic(false);
					playMusic();
				}
			}

		}

	}

	private bool isErrorMusicBytes(byte[] bytes) {
		if(bytes.Length < 64){
			string str = System.Text.Encoding.UTF8.GetString(bytes);
			return str.StartsWith("{\"error\":");
		}

		return false;
	}
		
	private string detectSoundUrl(List<RemoteSoundConfig> playlist){
		// Chances act as percentage weights: with chances 30 and 70 and a roll of 45, the first
		// check fails, value becomes 15, and the second track is chosen. A roll past all weights
		// picks the last track; an empty list yields an empty string.
		float value = UnityEngine.Random.Range(0f, 100f);
		for(int i=0; i<playlist.Count; i++){
			if( value < playlist[i].chance ){
				return playlist[i].url;
			}
			value -= playlist[i].chance;
		}
		return (playlist.Count > 0 ? playlist[playlist.Count - 1].url : string.Empty);
	}

	public void playLocalMusic(SoundID soundId){
		if(_isMusicEnabled){

			// Starts a track only when none is current; either way the current source is faded in
			// and its timer reset.
			if(_currentMusicSoundIndex < 0 ){
				_currentMusicSoundIndex = playSoundImp( soundId );
			}
			
			configureCurrentMusic();
		}
	}
	
	private void configureCurrentMusic() {
		if(_currentMusicSoundIndex >= 0) {
			AudioSource source = _managed[_currentMusicSoundIndex];
			// The fader advances with scaled Time.deltaTime, which would stall a fade at time
			// scale 0, so away from normal speed the volume is set straight to full.
			if(Time.timeScale == 1) {
				_fader.startFading(0, 1, source);
			} else {
				source.volume = 1;
			}

			if(source.clip != null) {
				_timeToFinishCurrentMusic = source.clip.length + SoundManager.DELAY_BETWEEN_MELODIES;
				Debug.LogFormat("TRACK INFO: length={0}, timeLeft={1}", source.clip.length, _timeToFinishCurrentMusic);
			}
		}
	}

	public void stopCurrentMusic(){
		if(_currentMusicSoundIndex >= 0){
			int musicIdx = _currentMusicSoundIndex;
			// At normal time scale the track fades out and is paused in the fader's callback;
			// otherwise it pauses at once.
			if(Time.timeScale == 1) {
				PauseMusicFading(musicIdx);
			} else {
				PauseMusic(musicIdx);
			}
		}
	}

	private void PauseMusic(int musicIdx) {
		_pausedMusicTrackIndex = musicIdx;
		// Clearing the current index keeps Update's timer and unfadeMusic off this source until
		// unpauseMusic restores it.
		_currentMusicSoundIndex = -1;
		pauseSound(musicIdx);
	}

	private void PauseMusicFading(int musicIdx) {
		_fader.startFading(1, 0, _managed[musicIdx], ()=> PauseMusic(musicIdx));
	}

	public void FadeEffect(int effectIdx, float from = 1f, float to = 0f) {
		if(effectIdx >= 0 && effectIdx < _managed.Count) {
			_fader.startFading(from, to, _managed[effectIdx], ()=> {});
		}
	}

	private void detectLevelMusic(bool accountRemote = true){
		SoundID soundId = SoundID.none;

		List<RemoteSoundConfig> playlist;
		// The remote playlist counts only with accountRemote set, on Wi-Fi, and when the location
		// has a non-empty list.
		if(accountRemote && Reachability.isWifi() && (_remotePlaylistForLocation.TryGetValue(_currentLocation, out playlist) && playlist.Count > 0)){
			soundId = SoundID.remotePlaylist;
		}

		if(soundId == SoundID.none) {
			soundId = getLocalMusicForLevel();
		}

		_currentLevelMusic = soundId;
	}

	public void setRemotePlaylistForLocation(string location, List<RemoteSoundConfig> playlist){
		_remotePlaylistForLocation[location] = playlist;
	}

	private SoundID getLocalMusicForLevel() {
		// Checks run in order: map-prefixed names give map music, the exact name battleArena gives
		// PvP music, other battle-prefixed names such as battle2, battleBoss5 or battleArena1 give
		// PvE music, and anything else gets menu music.
		if(_currentLocation.StartsWith(Locations.mapPrefix)) {
			return SoundID.mapMusic;
		} else if(_currentLocation == Locations.battleArena) {
			return SoundID.pvpMusic;
		} else if(_currentLocation.StartsWith(Locations.battlePrefix)) {
			return SoundID.pveMusic;
		}

		return SoundID.menuMusic;
	}

	private void loadConfig() {
		TextAsset asset = Resources.Load("Sound/soundConfig", typeof(TextAsset)) as TextAsset;
		parseConfig(asset.text);
		Resources.UnloadAsset(asset);
	}

	private IEnumerator loadStreamingAssetsConfig() {
		string url = Utils.GetStreamingAssetsPath("Sound/soundConfig.json");
		WWW www = new WWW(url);
		yield return www;

		if(www.error == null) {
			string json = www.text;
			parseConfig(json);
		} else {
			Debug.LogError("Sound config not loaded: " + www.error);
		}
	}

	private void parseConfig(string json) {
		_config = JsonMapper.ToObject<SoundConfig>(json);

		_isMusicEnabled = (PlayerPrefs.GetInt(KEY_IS_MUSIC_ENABLED, 1) != 0);
		_isEffectsEnabled = (PlayerPrefs.GetInt(KEY_IS_EFFECTS_ENABLED, 1) != 0);
	}

	public void stopAllSounds() {
		_nonManaged.Stop();
		for(int i = 0, count = _managed.Count; i < count; ++i) {
			_managed[i].Stop();
		}
		_currentMusicSoundIndex = -1;
		_pausedMusicTrackIndex = -1;
	}

	public void stopAllEffects() {
		_nonManaged.Stop();
		for(int i = 0, count = _managed.Count; i < count; ++i) {
			// Only managed sources other than the current music are stopped; a paused music track
			// isn't playing, so it is left alone too.
			if(i != _currentMusicSoundIndex && _managed[i].isPlaying) {
				_managed[i].Stop();
			}
		}
	}
		
	private void clearSounds() {
		foreach(SoundDesc sound in _config.sounds) {
			if(sound.clip != null) {
				Resources.UnloadAsset(sound.clip);
				sound.clip = null;
			}
		}
	}

	private int getFreeManagedSourceIndex() {
		// A source counts as free once it stops playing, so handles get reused and a stored index
		// may later refer to another sound.
		for(int i = 0; i < _managed.Count; ++i) {
			if(!_managed[i].isPlaying) {
				return i;
			}
		}

		// When all sources are busy the pool grows by one AudioSource on this GameObject.
		AudioSource newInst = gameObject.AddComponent<AudioSource>();
		_managed.Add(newInst);
		return (_managed.Count - 1);
	}

	//------------------------------------------------------------------------
	// TYPES
	//------------------------------------------------------------------------

	private class SoundConfig {
		public SoundDesc[] sounds;
		public Dictionary<string, string[] > levelMusic;

		public SoundDesc getSoundDesc(SoundID soundID) {
			// Descriptors match when their id string equals the enum member name.
			SoundDesc res = (Array.Find<SoundDesc>(sounds, x => x.id == soundID.ToString()));
			if(res == null) {
				Debug.LogError("sound descriptor not found: " + soundID);
			}
			return res;
		}

		public SoundID getMusicForLevel(string levelName) {
			string[] music;
			if(levelMusic.TryGetValue(levelName, out music)){
				if(music == null || music.Length == 0){
					return SoundID.none;
				}
				// Picks one of the level's listed track names at random; each name must parse as a
				// SoundID member.
				int index = UnityEngine.Random.Range(0, music.Length);
				string soundName = music[index];
				return (SoundID)Enum.Parse(typeof(SoundID), soundName);
			}
			return SoundID.none;
		}
	}

	private class SoundDesc {
		public string id;
		public string resource;
		public bool loop;
		public bool managed;
		public bool music;
		public AudioClip clip;

		public bool isManaged(){
			// Looping, managed and music sounds get a pooled source so they can be stopped; all
			// others play as one-shots.
			return (loop || managed || music);
		}

		public string fullResourceName(){
			return resource + (music? ".ogg" : ".ogg");
		}
	}
}
