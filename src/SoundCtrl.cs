/*
 * Plays game sounds through static entry points. SoundData pairs a clip with a volume and pitch it
 * can save and restore. SoundCtrl adds one looping music source and five effect sources in Awake.
 * Start stores the scene's instance for the static methods, so they cannot be used before that.
 * Playback is skipped when the matching DataCtrl sound setting is off.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundData
{
	public AudioClip Clip; 	
	public float Volume;
	public float Pitch;
	/// <summary>
	/// These are the copies taken by BackUp. Before any BackUp, Restore sets both values to 0.
	/// </summary>
	float _OriginVolume;
	float _OriginPitch;

	public SoundData()
	{
	}

	public void BackUp()
	{
		_OriginVolume = Volume;
		_OriginPitch = Pitch;
	}

	public void Restore()
	{
		Volume = _OriginVolume;
		Pitch = _OriginPitch;
	}
}

public class SoundCtrl : MonoBehaviour {
	public AudioSource BGMPlayer;
    public AudioSource[] FXPlayerList;

	public SoundData[] SoundFiles;
	public SoundData[] BGSoundFiles;

    private int nFxIndex = 0;
	private static SoundCtrl m_SoundCtrl= null;


	void Awake () {
		BGMPlayer = gameObject.AddComponent<AudioSource>();
		BGMPlayer.transform.parent = gameObject.transform;
		BGMPlayer.loop = true;
		
		FXPlayerList = new AudioSource[5];

		for( int i = 0 ; i < 5 ; ++i )
		{
			FXPlayerList[i] = gameObject.AddComponent<AudioSource>();
			FXPlayerList[i].transform.parent = gameObject.transform;
		}
    }

	void Start () {
		m_SoundCtrl = FindObjectOfType( typeof( SoundCtrl ) ) as SoundCtrl;
	}

    AudioSource GetFxPlayer()
    {
        // Cycles through the sources in turn: after the last index, the next call wraps to 0.
        if( nFxIndex >= FXPlayerList.Length ) nFxIndex = 0;
        return FXPlayerList[nFxIndex++];
    }

    void Play(int index)
    {
		if( index < 0 || SoundFiles.Length <= index )
			return;
		
		if( !DataCtrl.GetInstance().IsFX )
			return;

        AudioSource player = GetFxPlayer();
        // Volume and pitch are read on each play, so changes made by the AllSound methods apply
        // from the next sound.
        player.volume = SoundFiles[index].Volume;
        player.pitch = SoundFiles[index].Pitch;
        player.PlayOneShot( SoundFiles[index].Clip );
    }

    void BGPlay(int index)
    {	
		if( index < 0 || BGSoundFiles.Length <= index )
			return;
		
		if( !DataCtrl.GetInstance().IsBGM )
			return;

		BGMPlayer.volume = BGSoundFiles[index].Volume;
		BGMPlayer.pitch = BGSoundFiles[index].Pitch;
		BGMPlayer.clip = BGSoundFiles[index].Clip;
		BGMPlayer.Stop();
		BGMPlayer.Play();
    }

	void BGStop()
	{
		BGMPlayer.Stop();
	}

	void BGFadePlay( int index , float time )
	{
		if( index < 0 || BGSoundFiles.Length <= index )
			return;
		
		if( !DataCtrl.GetInstance().IsBGM )
			return;

		BGPlay(index);

		// BGPlay started the track at its set volume. It drops to 0 and tweens back up over the
		// given time, ignoring time scale so the fade runs while paused.
		BGMPlayer.volume = 0.0f;
		iTween.AudioTo( BGMPlayer.gameObject , iTween.Hash("volume", BGSoundFiles[index].Volume , "time" , time , "ignoretimescale" , true ) );
	}

	void BGFadeStop( float time )
	{
		// Fades to 0, then calls BGStop by name on this object. Unlike the fade-in, it does not
		// check the BGM setting.
		iTween.AudioTo( BGMPlayer.gameObject , iTween.Hash("volume", 0 , "time" , time , "ignoretimescale" , true , "oncompletetarget" , this.gameObject , "oncomplete" , "BGStop" ) );
	}

	public static void PlaySound(int index)
    {	
		m_SoundCtrl.Play( index );
    }

	public static void PlayBGSound( bool enable , int index = 0 )
    {
		if( enable ) m_SoundCtrl.BGPlay( index );
		else m_SoundCtrl.BGStop();
    }

	public static void PlayBGFadeSound( bool enable  , float time , int index = 0 )
	{
		if( enable ) m_SoundCtrl.BGFadePlay( index , time );
		else m_SoundCtrl.BGFadeStop( time );		
	}

	public static void AllSoundBackUp()
	{
		for( int i = 0 ; i < m_SoundCtrl.SoundFiles.Length ; ++i )
		{
			m_SoundCtrl.SoundFiles[i].BackUp();
		}	
	}

	public static void AllSoundRestore()
	{
		for( int i = 0 ; i < m_SoundCtrl.SoundFiles.Length ; ++i )
		{
			m_SoundCtrl.SoundFiles[i].Restore();
		}		
	}

	/// <summary>
	/// Sets every effect volume except the one at index. Index 3 keeps its own volume, and a
	/// negative index changes all of them.
	/// </summary>
	public static void AllSoundSetVolume( int index , float Volume )
	{
		for( int i = 0 ; i < m_SoundCtrl.SoundFiles.Length ; ++i )
		{
			if( i == index )
				continue;
			
			m_SoundCtrl.SoundFiles[i].Volume = Volume;
		}		
	}

	public static void AllSoundSetPitch( int index , float Pitch )
	{
		for( int i = 0 ; i < m_SoundCtrl.SoundFiles.Length ; ++i )
		{
			if( i == index )
				continue;

			m_SoundCtrl.SoundFiles[i].Pitch = Pitch;
		}		
	}
}
