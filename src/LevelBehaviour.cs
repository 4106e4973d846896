/*
 * Level holds a level's number and star count and starts the asynchronous load of the Game scene.
 * LevelBehaviour is a level-select button that shows the lock state and stars, and starts that
 * load when clicked, while showing the loading indicator. LoadInit must run before GameLoad, so
 * that levelChoosed holds the one-based number, number + 1, before the scene begins loading.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    public int number;
    public int stars;

    public void LoadInit()
    {
        MahjongManager.levelChoosed = number + 1;
        AdSDK.PreloadFullscreen();
    }

    public IEnumerator GameLoad()
    {
        AsyncOperation async = Application.LoadLevelAsync("Game");
        yield return async;
    }
}

public class LevelBehaviour : MonoBehaviour
{
    public Image preview;
    public GameObject lockedObject;

    [HideInInspector]
    public Level level;

    public Image[] stars;
    public Sprite noStar;

    public GameObject starContent;

    void OnDestroy()
    {
        level = null;
        preview = null;
        lockedObject = null;
        stars = null;
        noStar = null;
        starContent = null;
    }

    /// <summary>
    /// The lock state is stored in the button's interactable flag. Setting it also swaps the lock
    /// overlay for the stars.
    /// </summary>
    public bool locked
    {
        get
        {
            return !GetComponent<Button>().interactable;
        }
        set
        {
            GetComponent<Button>().interactable = !value;
            lockedObject.SetActive(value);
            starContent.SetActive(!value);
        }
    }

    public void SetCountStars(int k)
    {
        // Sets the stars from index level.stars up to the third to the empty sprite. Earlier stars
        // keep their sprite.
        for(int i = level.stars; i < 3; i++)
        {
            stars[i].sprite = noStar;
        }
    }

    public void LoadThisLevel()
    {
        Sounds.Play(Musics.Other);
        level.LoadInit();
        StartCoroutine(level.GameLoad());
        Loading.SetActive(true);
    }
}
