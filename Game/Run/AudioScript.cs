/*
 * Cross-fades background music between the sources in _AudioSourceList and applies saved music and
 * sound volumes from PlayerPrefs. SetAudio turns the old track into the fading-out source and
 * starts the new one silent. Update then shifts volume between them over one second and stops the
 * old track. Because looping is turned off, Update restarts the current track whenever it stops.
 */
using UnityEngine;

[System.Serializable]
public class AudioScript : MonoBehaviour
{
	// VARIABLE_BEGIN ---->
	private float 	_AudioVolume = 0.5f;
	private float 	_AudioFadeOutTime;
	/// <summary>
	/// -1 means no track, and every method ignores indices outside the list.
	/// </summary>
	private int 	_srcAudioIndx = -1;
	private int 	_dstAudioIndx = -1;
	public AudioSource[] _AudioSourceList = null;
	public AudioSource[] _SoundSourceList = null;
	// ---- VARIABLE_END <<<
	
	public virtual void Awake(){
		float fAudioVolume;
		
		// Load volume data...
		fAudioVolume = PlayerPrefs.GetFloat("AudioVolume",0.5f);
		_AudioVolume = fAudioVolume;
		
		// initialize all audio sources...
		foreach( AudioSource As in _AudioSourceList ){
			As.loop = false;
			As.pitch = 1.0f;
			As.volume = fAudioVolume;
		}

		fAudioVolume = PlayerPrefs.GetFloat("SoundVolume",0.5f);
		foreach( AudioSource As in _SoundSourceList )
			As.volume = fAudioVolume;
	}
	
	public virtual void Start(){
		// initialize all audio sources...
		foreach( AudioSource As in _AudioSourceList ){
			As.loop = false;
			As.pitch = 1.0f;
		}	
	}
	
	public virtual void Update(){
		// 在渐层中...
		if( _AudioFadeOutTime > 0 ){
			// 变更或是持续渐层时间
			_AudioFadeOutTime -= Time.deltaTime;
			if( _AudioFadeOutTime < 0 )
				_AudioFadeOutTime = 0;
				
			// 设定音量...
			if( (0 <= _srcAudioIndx) && (_srcAudioIndx < _AudioSourceList.Length) ){
				// Example with volume 0.5 and 0.25 s left: the old track plays at 0.125 and the
				// new one at 0.375.
				_AudioSourceList[_srcAudioIndx].volume = _AudioFadeOutTime*_AudioVolume;
				if( _AudioFadeOutTime == 0 )
					_AudioSourceList[_srcAudioIndx].Stop();
			}

			if( (0 <= _dstAudioIndx) && (_dstAudioIndx < _AudioSourceList.Length) )
				_AudioSourceList[_dstAudioIndx].volume = (1.0f-_AudioFadeOutTime)*_AudioVolume;
		}
		// Self Check...
		if( (0 <= _dstAudioIndx) && (_dstAudioIndx < _AudioSourceList.Length) && !_AudioSourceList[_dstAudioIndx].isPlaying ){
			// Replays the current track after it ends; track 1 also gains 0.03 pitch on each
			// replay until SetAudio resets it to 1.
			_AudioSourceList[_dstAudioIndx].Play();
			if( _dstAudioIndx == 1 )
				_AudioSourceList[_dstAudioIndx].pitch = _AudioSourceList[_dstAudioIndx].pitch + 0.03f;
		}
	}
	
	public virtual void SetAudio(int iAudioIndx){
		// 换迄前处理...
		_srcAudioIndx = _dstAudioIndx;
		
		// 换迄后处理...
		_dstAudioIndx = iAudioIndx;
		if( (0 <= _dstAudioIndx) && (_dstAudioIndx < _AudioSourceList.Length) ){
			_AudioSourceList[_dstAudioIndx].volume = 0;
			_AudioSourceList[_dstAudioIndx].pitch = 1.0f;
			_AudioSourceList[_dstAudioIndx].Play();
		}
			
		// 设定转变时间...
		_AudioFadeOutTime = 1.0f;
	}

	public virtual void SetAudioVolume(float fAudioVolume){
		// storage...
		_AudioVolume = fAudioVolume;
		// Saved so Awake reloads it; a fade in progress overrides these volumes on the next
		// Update.
		PlayerPrefs.SetFloat("AudioVolume",_AudioVolume);
		
		// act...
		foreach( AudioSource As in _AudioSourceList )
			As.volume = _AudioVolume;
	}
	
	public virtual void SetSoundVolume(float fSoundVolume){
		PlayerPrefs.SetFloat("SoundVolume",fSoundVolume);
		
		foreach( AudioSource As in _SoundSourceList )
			As.volume = fSoundVolume;
	}
}
