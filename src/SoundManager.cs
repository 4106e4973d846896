/*
 * Picks background music by loaded scene index and moves through a shuffled playlist in scene 3.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource musicSource;

    public AudioClip[] playlist;

    /// <summary>
    /// Index of the previously loaded scene. It decides whether music continues and whether Update
    /// advances tracks.
    /// </summary>
    private int lastLevel;

    private int nowIndex = -1;

    void Awake()
    {
        musicSource.volume = PlayerInfo.Static.musicVolume;
    }

    void MenuPlay()
    {
        musicSource.loop = true;
        musicSource.clip = Sounds.mainMenuClip;
        musicSource.Play();
    }

    void StartPlaylist()
    {
        // Looping is off so the track ends, letting Update notice that it stopped and choose the
        // next one.
        musicSource.loop = false;
        nowIndex = Random.Range(0, playlist.Length);
        musicSource.clip = playlist[nowIndex];
        musicSource.Play();
    }

    void OnLevelWasLoaded(int level)
    {
        switch (level)
        {
            case 2:
                // Moving between scenes 2 and 4 leaves the menu music running instead of
                // restarting it.
                if (lastLevel != 4)
                {
                    MenuPlay();
                }
                break;
            case 3:
                if (lastLevel != level)
                {
                    StartPlaylist();
                }
                break;
            case 4:
                if (lastLevel != 2)
                {
                    MenuPlay();
                }
                break;
        }
        lastLevel = level;
    }

    void NextTrack()
    {
        // Draws from one fewer track and shifts past the current one, so the same track never
        // plays twice in a row. Example: 4 tracks with nowIndex 1 draw 0, 1 or 2, and these map to
        // 0, 2 or 3.
        int i = Random.Range(0, playlist.Length - 1);
        if (i >= nowIndex && i < playlist.Length - 1)
        {
            i++;
        }
        nowIndex = i;
        musicSource.clip = playlist[nowIndex];
        musicSource.Play();
    }

    void Update()
    {
        if (lastLevel == 3 && !musicSource.isPlaying)
        {
            NextTrack();
        }
    }
}
