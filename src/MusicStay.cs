/*
 * Keeps one music player alive across scene loads, picks a looping clip from the loaded scene
 * index in Start, and lets ChangeMusic swap to a numbered clip and restart playback.
 */
using UnityEngine;

public class MusicStay : MonoBehaviour {
	public AudioClip music1;
	public AudioClip soundCutSceneLvl2;
	public AudioClip music2;
	public AudioClip music3;
	public int music2Level = 6;
	public int rankEndLevel = 18;
	public AudioClip musicEndLevel;
	private int musicPlaying;
	private AudioSource myAudioSource;
	void Awake()
	{
		myAudioSource = gameObject.GetComponent<AudioSource> ();
		DontDestroyOnLoad(transform.gameObject);
	}
	void Start()
	{
		myAudioSource.loop = true;
		// Indexes below 12 other than 11 get music1, 12 to 16 music2, 17 to 19 music3 and 20
		// musicEndLevel; index 11 gets no clip and is not played.
		if(Application.loadedLevel < 12 )
		{
			if(Application.loadedLevel != 11)
			myAudioSource.clip = music1;
		}
		else if(Application.loadedLevel < 17 )
		{
			myAudioSource.clip = music2;
		}
		else if(Application.loadedLevel  < 20 )
		{
			myAudioSource.clip = music3;
		}
		else if(Application.loadedLevel == 20 )
		{
			myAudioSource.clip = musicEndLevel;
		}

		if (Application.loadedLevel != 11)
		{
			myAudioSource.Play ();
		}
	}

	public void ChangeMusic(int nmbrMusic)
	{
		myAudioSource.Stop ();
		// Numbers outside 1 to 5 keep the current clip, which is still restarted.
		switch (nmbrMusic)
		{
		case 1:
			myAudioSource.clip = music1;
			break;
		case 2: 
			myAudioSource.clip = music2;
			break;
		case 3:
			myAudioSource.clip = music3;
			break;
			
		case 4:
			myAudioSource.clip = musicEndLevel;
			break;
		case 5:
			myAudioSource.clip = soundCutSceneLvl2;
			break;
		}
		myAudioSource.Play ();
	}
}
