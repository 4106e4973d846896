/*
 * Acts as the back action for popup windows, on Escape or a direct DoEscape call. It closes the
 * active windows, fading those that have an AlphaCloser, and loads the Menu scene if the win popup
 * is showing. Nothing happens while any blocker is active. Enabling pauses the linked game and
 * disabling resumes it; Awake also calls OnEnable directly.
 */
using UnityEngine;

public class EscapeShadow : MonoBehaviour
{
    public GameObject winPopap;
    public GameObject[] blockers;
    public Transform windows;
    public MahjongManager mahjongManager;

    public void DoEscape()
    {
        foreach(GameObject o in blockers)
        {
            if(o.activeSelf)
                return;
        }

        int count = transform.parent.childCount;
        for(int i = 0; i < count; i++)
        {
            Transform t = windows.GetChild(i);
            if(t.gameObject.activeSelf)
            {
                AlphaCloser closer = t.GetComponent<AlphaCloser>();
                if(closer == null)
                {
                    t.gameObject.SetActive(false);
                }
                else
                {
                    // A window whose block is active is already fading, so it is not closed a
                    // second time.
                    if(!closer.block.activeSelf)
                        closer.Close(0.1f);
                }
            }
        }
        if(winPopap != null && winPopap.activeSelf)
        {
            Application.LoadLevel("Menu");
        }
    }

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            DoEscape();
        }
    }

    void Awake()
    {
        OnEnable();
    }

    void OnEnable()
    {
        if(mahjongManager != null)
        {
            mahjongManager.Pause(true);
        }
    }

    void OnDisable()
    {
        if(mahjongManager != null)
        {
            mahjongManager.Pause(false);
        }
    }

    void OnDestroy()
    {
        winPopap = null;
        blockers = null;
        windows = null;
    }
}
