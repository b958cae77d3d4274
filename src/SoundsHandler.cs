/*
 * A persistent sound manager reached through the static Instance. Awake registers it, keeps it
 * across scene loads and sets volumes from StaticVariables.iSoundStatus, which is toggled between
 * 0 and 1. OnChangeBGSound switches background music by starting the clip at zero volume and
 * fading it up over 3 s, with iTween calling updateVolumeItween. OnPlayEffect plays one-shot
 * effects on a second source.
 */
using UnityEngine;

public class SoundsHandler : MonoBehaviour 
{
	public static SoundsHandler Instance;
	[SerializeField]private AudioSource _BGSoundsource,_EffectsSoundssource;

	public AudioClip[] _BGSounds;
	public AudioClip _ButtonSound;
	public AudioClip _LFSound,_LCSound,_Carchange,_HitWall;

	public AudioClip[] _CrashSounds, _Hit;

	float BGVolume = 0.5f;

	eBGSoundSource mState = eBGSoundSource.NOSound;

	void Awake()
	{
		Instance = this;
		// Passing the component keeps its whole GameObject alive across scene loads.
		DontDestroyOnLoad(this);

		SetSoundOnAwake();
	}

	public void ChangeSoundState()
	{
		print("Sound"+StaticVariables.iSoundStatus);
		if(StaticVariables.iSoundStatus == 1)
			StaticVariables.iSoundStatus = 0;
		else
			StaticVariables.iSoundStatus = 1;
		
		updateVolumeItween(StaticVariables.iSoundStatus);
		// Muting goes through AudioListener.volume, which scales every source, so the background
		// source is set back to 0.5 either way.
		AudioListener.volume = StaticVariables.iSoundStatus;
		_BGSoundsource.volume = 0.5f;
		print("Sound"+StaticVariables.iSoundStatus);
	}

	void SetSoundOnAwake()
	{
		_EffectsSoundssource.volume = StaticVariables.iSoundStatus;
		// This caps background volume at 0.5: status 1 gives 0.5 and status 0 gives 0.
		BGVolume = Mathf.Min(StaticVariables.iSoundStatus,0.5f);
		updateVolumeItween(BGVolume);
	}

	public void OnChangeBGSound(eBGSoundSource mSource)
	{
		print("mSource"+mSource+"mState"+mState);
		// Asking for the source that is already playing does nothing, so the music does not
		// restart.
		if(mState == mSource)
			return;

		mState = mSource;

		if(mSource == eBGSoundSource.NOSound)
		{
			_BGSoundsource.Stop();
			return;
		}

		// The enum value indexes _BGSounds, so the enum order must match the array.
		_BGSoundsource.clip = _BGSounds[(int)mSource];
		_BGSoundsource.Play();

		_BGSoundsource.volume = 0f;

		BGVolume = Mathf.Min(StaticVariables.iSoundStatus,0.5f);

		if(mSource == eBGSoundSource.GamePlay)
		{
			// Gameplay music targets 0.7 instead. With status 0, both caps give 0.
			BGVolume = Mathf.Min(StaticVariables.iSoundStatus,0.7f);
		}

		FadeVolumeOfBG(false);
	}

	public void FadeVolumeOfBG(bool FadeOut)
	{
		float To = 0f;

		if(FadeOut)
		{
			To = 0f;
		}
		else
		{
			To = BGVolume;
		}

		
		// The fade starts from the current volume, so a fade started in the middle of another one
		// continues from there.
		iTween.ValueTo(gameObject, iTween.Hash("from",_BGSoundsource.volume,"to",To,"time",3f,"easetype", iTween.EaseType.linear, "onupdate","updateVolumeItween", "onupdatetarget", gameObject));
	}

	public void updateVolumeItween(float vl)
	{
		_BGSoundsource.volume = vl;
	}

	public void OnPlayEffect(eEffectSoundSource mEffects)
	{
		switch(mEffects)
		{
		case eEffectSoundSource.Button:
			PlayButtonSound();
			break;

		case eEffectSoundSource.LevelFail:
			PlayLevelFail();
			break;

		case eEffectSoundSource.LevelComplete:
			PlayLevelComplete();
			break;

		case eEffectSoundSource.Carchange:
			PlayCarchange();
			break;

		case eEffectSoundSource.Crash:
			PlayCarCrash();
			break;
		case eEffectSoundSource.hit:
			PlayHit();
			break;
		}
	}

	void PlayButtonSound()
	{
		_EffectsSoundssource.PlayOneShot(_ButtonSound);
	}

	void PlayLevelComplete()
	{
		_EffectsSoundssource.PlayOneShot(_LCSound);
	}

	void PlayLevelFail()
	{
		_EffectsSoundssource.PlayOneShot(_LFSound);
	}

	void PlayCarchange()
	{
		_EffectsSoundssource.PlayOneShot(_Carchange);
	}

	void PlayCarCrash()
	{
		_EffectsSoundssource.PlayOneShot(_CrashSounds[Random.Range(0,_CrashSounds.Length)]);
	}

	void PlayHit()
	{
		_EffectsSoundssource.PlayOneShot(_Hit[Random.Range(0,_Hit.Length)]);
	}
}
