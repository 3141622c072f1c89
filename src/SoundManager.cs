using UnityEngine;

/// <summary>
/// All sound state is static; only Update needs an instance, so fades advance only while one is
/// active in the scene.
/// </summary>
public class SoundManager : MonoBehaviour {
	
	public enum SFXTypes{
		achievement,
		btn_click,
		btn_back,
		ralnozo,
		high_score,
		stretch,
		boing,
		stone_impact,
		whoosh,
		wobble,
		rusty_swing,
		rusty_swing_short,
		madbirds,
		worm_scream1,
		worm_scream2,
		worm_hmm,
		hit_fall,
		bug_gage_up,
		glug,
		cackle1,
		cackle2,
		cackle3,
		branch_stretch,
		branch_stretch1,
		branch_release,
		rope_boing,
		jump,
		bite_1,
		alarm,
		strain_1,
		strain_2,
		strain_3,
		strain_4,
		wing_flap,
		wing_flap2,
		flyer_flap,
		birds_ambiance,
		bug_collected_1,
		bug_collected_2,
		bug_collected_3,
		bug_collected_4,
		bug_collected_5,
		bug_collected_6,
		bug_collected_7,
		bug_collected_8,
		bug_collected_9,
		bug_collected_10,
		tinkle,
		peak,
		unpeak,
		heyah,
		ricochet_1,
		ricochet_2,
		ricochet_3,
		ricochet_4,
		bug_yelp1,
		bug_yelp3,
		crazy_laugh,
		chaser_jump_1,
		chaser_jump_2,
		woohoo,
		heavenly_rise
		}
	
	
	public enum SoundMusicTypes{
		mainTrack,
		menu_music
		}
	
	
	/// <summary>
	/// Fade step is applied per frame, not per second; e.g. from volume 1 at 0.1 the music is
	/// silent after 10 frames.
	/// </summary>
	private static float _fadeSpeed = 0.05f;
	private static float _fadeTargetVol = 0f;
	
	/// <summary>
	/// Mute flags live only in memory and are not written to PlayerPrefs.
	/// </summary>
	private static bool _musicFade;
	private static bool _muteSFX;
	private static bool _muteMusic;
	
	
	/// <summary>
	/// Channels are created lazily, in index order, up to 24 at once.
	/// </summary>
	public static GameObject[] soundChannels = new GameObject[24]; //list with game object each containing an audio source object
	private static  GameObject soundObjectInstance = null;
	private static  GameObject musicSoundObjectInstance = null;
	
	
	//----------- SFX ---------------
	public static void PlaySFX(SFXTypes effectToPlay, float vol = 1f, float soundPitch = 1f, bool loop = false, bool noRepeats = false){
		
		//check if sfx are ON
		if(_muteSFX){return;}
		
		//loop through our sound manager list to see if this sound is already playing 
		if(noRepeats){
			
			// Matching is by GameObject name, which PlaySFX sets to the enum name; only a channel
			// still playing counts.
			string sfxName = effectToPlay.ToString(); 
			if(isAlreadyPlaying(sfxName)){
				return;
			}
		}
		
		
		AudioSource soundEffectAudioSourceInstance = GetAvailAudioSource ();
		soundEffectAudioSourceInstance.clip = GetSoundEffect (effectToPlay); //get and set the audio clip based on enum
		
		string aName = effectToPlay.ToString();
		// Naming the component renames its GameObject; the repeat check, stopLoopingSFX and the
		// volume lookups all find sounds by this name.
		soundEffectAudioSourceInstance.name = aName; //update the game object name (this is only to make easier to debug)
		
		soundEffectAudioSourceInstance.volume = vol;	//set volume for this instance; this also can be set on my specific audio instance
		soundEffectAudioSourceInstance.pitch = soundPitch;
		soundEffectAudioSourceInstance.loop = loop;
		
		// A clip missing from Resources leaves clip null and nothing is heard.
		soundEffectAudioSourceInstance.Play ();	//play the sound effect
	}
	
	
	private static bool isAlreadyPlaying(string sfxName){
		
		for(int x=0; x < soundChannels.Length; x++){
			GameObject g = soundChannels[x];
			if(g != null){
				if(g.name == sfxName && g.GetComponent<AudioSource>().isPlaying){
					return true;
				}
			}
		}
		
		return false;
	}
	
	//use to stop looping sfx
	public static void stopLoopingSFX(SFXTypes effectToStop){
		
		string sfxName = effectToStop.ToString(); 
		
		// Stops every playing channel with this name, not just the first.
		for(int x=0; x < soundChannels.Length; x++){
			GameObject g = soundChannels[x];
			if(g != null){
				if(g.name == sfxName && g.GetComponent<AudioSource>().isPlaying){
					g.GetComponent<AudioSource>().Stop();
				}
			}
		}
		
	}
	
	public static void stopAllSFX(){
		
		//stop ALL sfx
		for(int x=0; x < soundChannels.Length; x++){
			GameObject g = soundChannels[x];
			if(g != null){
				if(g.GetComponent<AudioSource>().isPlaying){
					g.GetComponent<AudioSource>().Stop();
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Returns the first empty slot as a new channel, else the first idle one; when all 24 are
	/// busy, channel 0 is cut off and reused.
	/// </summary>
	private static AudioSource GetAvailAudioSource(){//get an available audio source
		
		int objectFoundIndex = 0; //set as default
		
		for (int i=0; i < soundChannels.Length; i++) {//go through our list and find an empty soundobject/audio source or issue one that is done playing an effect
			GameObject go = soundChannels[i];
			//if there is no sound game object in our list then create one
			if(go == null){
				go = new GameObject("Sound Effect Object : ");
				soundChannels[i] = go; //store it in our soundChannel list				
				go.AddComponent<AudioSource>();//add audio sourc eto our game object
				return go.GetComponent<AudioSource>();//return audio source
			}
			
			//if the game object is already in our list then see if it is playing a sound/effect if not then override it with new effect since it's not playing anything
			if(!go.GetComponent<AudioSource>().isPlaying){
				return go.GetComponent<AudioSource>(); //return this game object to use again
			}
			
		}
		
		//if here then ALL the sound channels are in use so just reuse the first channel
		return soundChannels[objectFoundIndex].GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Returns the first channel with this name, playing or not; 0 when none matches.
	/// </summary>
	public static float GetAudioSourceVol(string audio_name){
		
		float _vol = 0.0f;
		AudioSource aSource;
		
		for (int i=0; i < soundChannels.Length; i++) {
			
			if(soundChannels[i] == null){continue;}
			aSource = soundChannels[i].GetComponent<AudioSource>();
			
			if(aSource != null){
				if(aSource.name == audio_name){
					_vol = aSource.volume;
					return _vol;
				}
			}
		}
		
		return _vol;
		
	}
	
	/// <summary>
	/// Changes only the first channel with this name; other copies of the effect keep their volume.
	/// </summary>
	public static void SetAudioSourceVol(SFXTypes effect, float vol){
		
	
		string sfxName = effect.ToString();
		
		AudioSource aSource;
		
		for (int i=0; i < soundChannels.Length; i++) {
			
			if(soundChannels[i] == null){continue;}
			aSource = soundChannels[i].GetComponent<AudioSource>();
			
			if(aSource != null){
				if(aSource.name == sfxName){
					aSource.volume = vol;
					return;
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// The path is the enum name, so renaming a member means renaming its clip under
	/// Resources/Audio/SFX.
	/// </summary>
	private static AudioClip GetSoundEffect(SFXTypes effectToPlay){
		
		string folder = "Audio/SFX/";
		string sfxName = effectToPlay.ToString(); 
		string fullPath = folder + sfxName;
		
		return Resources.Load(fullPath) as AudioClip;

		
	}

//----------- music ---------------

	
	
	public static void PlayMusic(SoundMusicTypes musicToPlay, float vol = 1f, float startTime = 0){
		
		//check if music is ON
		if(_muteMusic){return;}
		
		// One shared music source: a new track replaces the current one, loops, and starts
		// startTime seconds in.
		AudioSource gameMusicAudioSourceInstance = GetMusicAudioSource ();
		gameMusicAudioSourceInstance.clip = GetMusic (musicToPlay);
		gameMusicAudioSourceInstance.volume = vol;	//set volume for this instance; this also can be set on my specific audio instance
		gameMusicAudioSourceInstance.loop = true;
		gameMusicAudioSourceInstance.time = startTime; //use to set time on the clip you'd like to start
		gameMusicAudioSourceInstance.Play ();	//play the music
		
	}
	
	public static void pauseMusic(){
		GetMusicAudioSource ().Pause ();
	}
	
	public static void restartMusic(){
		GetMusicAudioSource ().UnPause ();
	}
	
	private static AudioClip GetMusic(SoundMusicTypes musicToPlay){
		
		switch (musicToPlay){
			
		case SoundMusicTypes.mainTrack:
			return Resources.Load("Audio/Music/main") as AudioClip;
		case SoundMusicTypes.menu_music:
			return Resources.Load("Audio/Music/menu_music") as AudioClip;
		// An unlisted member gives a null clip and the source plays nothing.
		default:
			return null;
		}
		
	}
	
	
	/// <summary>
	/// Created on first use and reused; every music call goes through this single source.
	/// </summary>
	private static AudioSource GetMusicAudioSource(){//get the music audio source
		
		if (musicSoundObjectInstance == null) {
			musicSoundObjectInstance = new GameObject("Music Sound Object");
			musicSoundObjectInstance.AddComponent<AudioSource>();//add audio sourc eto our game object
		}
		
		return musicSoundObjectInstance.GetComponent<AudioSource>();//return audio source
		
	}
	
	/// <summary>
	/// Acts on whichever channel GetAvailAudioSource picks, which may be new or idle, not on a
	/// named effect.
	/// </summary>
	public static void SetVolume (float newVolume){
		GetAvailAudioSource().volume = newVolume;
	}
	
	public static float GetCurrentVolume(){
		return GetAvailAudioSource().volume;
	}
	
	public static float GetMusicTime(){//return the time of the current music play time, if no music found return 0
		
		float _musicTime = 0;
		if(musicSoundObjectInstance != null){
			_musicTime = musicSoundObjectInstance.GetComponent<AudioSource>().time;
		}
		
		return _musicTime;
	}
	
	public static void stopMusic(){///////////stop music
		
		GetMusicAudioSource ().Stop();
	}
	
	/// <summary>
	/// Only sets flags; Update applies the fade each frame.
	/// </summary>
	public static void fadeMusic(float targetVol = 0, float speed = 0.1f){////////////// fade out
		
		_musicFade = true;
		_fadeTargetVol = targetVol;
		_fadeSpeed = speed;
		
	}
	
	/// <summary>
	/// Instance methods so Update can call them; 0 when no music source exists yet.
	/// </summary>
	public float getMusicVolume(){
		if (musicSoundObjectInstance == null) {return 0;}
		
		return musicSoundObjectInstance.GetComponent<AudioSource>().volume;
		
	}
	
	///////////////////////////////// sound on off functions
	public void setMusicVolume(float newVol){
		
		if (musicSoundObjectInstance == null) {return;}
		
		musicSoundObjectInstance.GetComponent<AudioSource>().volume = newVol;
		
	}
	
	
	void Update(){
		
		if(_musicFade){
			// The fade is cancelled when no music source has been created.
			if(musicSoundObjectInstance == null){_musicFade=false; return;}//stop if no object
			
			//decrease volume over time or use as is
			float newVol = getMusicVolume();
			// With target 0, volume drops by _fadeSpeed each frame and the fade ends at 0 or
			// below.
			if(_fadeTargetVol == 0){
				newVol -= _fadeSpeed;
				if(newVol <= 0){_musicFade = false;}
			}
				
			
			setMusicVolume(newVol);
			
		}
		
	}
	
	
	public static void toggleMusic(){//no output toggle on off
		
		// Muting stops the music outright, so its play position is lost: unmuting plays it again.
		_muteMusic = !_muteMusic;
		if(_muteMusic){ stopMusic(); }
		else{GetMusicAudioSource().Play();}
		
	}
	
	public static void toggleSFX(){//no output toggle on off
		
		// Muting stops every channel, loops included; unmuting starts the looping ambience at
		// volume 0.6.
		_muteSFX = !_muteSFX;
		if(_muteSFX){
			stopAllSFX();
		}else{
			//play bird sound as ambient...this is just our default sfx ambient track
			PlaySFX (SFXTypes.birds_ambiance, 0.6f, 1, true);
		}
		
	}
	
	public static bool getMusicMute(){// true = muted
		return _muteMusic;
	}
	
	public static bool getSFXMute(){// true = muted
		return _muteSFX;
	}
	
	
}
