/*
 * When Escape is released and no blocker is active, fades the close panel out and the open panel
 * in, each over 0.1 seconds.
 */
using UnityEngine;

public class EscapeLevels : MonoBehaviour
{
    public GameObject[] blockers;
    public AlphaCloser close;
    public AlphaCloser open;

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            foreach(GameObject o in blockers)
            {
                if(o.activeSelf)
                    return;
            }
            close.Close(0.1f);
            open.Open(0.1f);
        }
    }
}
