/*
 * Displays one location and forwards a click to the LocationLoader on its parent. Setting location
 * fills the title, logo, popup sprite and star label once, and links the location back to this
 * window. OnDestroy breaks that link again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationWindow : MonoBehaviour
{
    public Text title = null;
    public Image logo = null;
    public Text stars = null;
    public Image popap = null;
    public GameObject block = null;
    public Graphic[] hideColorObjects;

    Location _location;
    public Location location
    {
        get
        {
            return _location;
        }
        set
        {
            // Only the first assignment takes effect; any later one logs a warning and keeps the
            // original location.
            if (_location == null)
            {
                _location = value;
                title.text = value.title;
                logo.sprite = Resources.Load<Sprite>("graphics/menu/levels/" + value.prefix);
                popap.sprite = Resources.Load<Sprite>("graphics/menu/levels/" + value.prefix + "_popup");
                // Shows stars earned out of three per level. Example: 20 stars in a 10-level
                // location shows 20/30.
                stars.text = string.Empty + value.countStars + "/" + value.countMax * 3;
                value.window = this;
            }
            else
            {
                MyDebug.LogWarning("Нельзя переприсваивать локацию на окно!");
            }
        }
    }

    public void Choose()
    {
        Sounds.Play(Musics.Other);
        LocationLoader llo = transform.parent.GetComponent<LocationLoader>();
        llo.LoadLocation(location);
    }

    void OnDestroy()
    {
        // Clears the back-reference so the Location data does not keep pointing at a destroyed
        // window.
        location.window = null;
        _location = null;
    }
}
