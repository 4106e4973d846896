/*
 * Keeps one persistent set of audio sources and gives static calls to play, stop, time and mute
 * them by Musics value. Awake allocates the seven-slot array and Start fills it from child objects
 * found by name, so the static calls rely on both having run.
 */
using UnityEngine;
using System.Collections;

public class Sounds : MonoBehaviour
{
	public static SoundManager		manager;
	public static AudioClip mainMenuClip;
	
	static AudioSource[]	clips = null;
	
	public static void Play(Musics num)
	{
		if (clips != null)
		{
			clips[(int)num].volume = PlayerInfo.Static.soundVolume;
			clips[(int)num].Play();
		}
		else
		{
			MyDebug.LogError("NOOOO");
		}
	}
	
	public static void Stop(Musics num)
	{
		if (clips != null)
		{
			clips[(int)num].Stop();
		}
	}
	
	AudioSource GetSource(string name)
	{
		return transform.FindChild(name).GetComponent<AudioSource>();
	}
	
	public static float GetTime(Musics num)
	{
		return clips[(int)num].clip.length;
	}
	
	public static float GetLastTime(Musics num)
	{
		float time = 0f;
		if (clips[(int)num].isPlaying)
		{
			// Gives the seconds left: a 10 s clip at time 3 s leaves 7. A source that isn't
			// playing gives 0.
			time = clips[(int)num].clip.length - clips[(int)num].time;
		}
		return time;
	}
	
	public static void SetMute(bool value)
	{
		foreach (var item in clips)
		{
			item.mute = value;
		}
	}
	
	void Awake ()
	{
		Application.targetFrameRate = 20;
		DontDestroyOnLoad(this.gameObject);
		manager = GetComponent<SoundManager>();
		clips = new AudioSource[7];
	}
	IEnumerator Start ()
	{
		clips[0] = GetSource("fon music");
		clips[1] = GetSource("accept");
		clips[2] = GetSource("2 accept");
		clips[3] = GetSource("fail");
		clips[4] = GetSource("other");
		clips[5] = GetSource("close");
		clips[6] = GetSource("menu");
		mainMenuClip = clips[0].clip;
		// Waits one frame, then applies the saved mute flag to every filled source.
		yield return null;
		SetMute(PlayerInfo.Static.mutedSound);
		yield return null;
	}
}
