/*
 * Shows the current page of a ScrollRectSnap as a 1-based label and creates buttons that jump to a
 * page.
 */
using UnityEngine;
using UnityEngine.UI;

public class PagesScrolling : MonoBehaviour
{
    public ScrollRectSnap snapRect = null;

    public GameObject prefab = null;

    public Text pages = null;

    int last = 0;

    void LateUpdate()
    {
        if (snapRect.screens > 0)
        {
            // last caches the page last shown, so the label is rewritten only on change.
            int page = 0;

            // Finds the page nearest to horPos, and the strict comparison keeps the lower page on
            // a tie. Example: 3 screens and horPos 1.4 gives page 1, shown as 2/3.
            for (int i = 1; i < snapRect.screens; i++)
            {
                if (Mathf.Abs(snapRect.horPos - page) > Mathf.Abs(snapRect.horPos - i))
                {
                    page = i;
                }
            }

            page++;

            if (last != page)
            {
                last = page;

                pages.text = string.Empty + page + "/" + snapRect.screens;
            }
        }
    }

    public void AddButton(int i)
    {
        GameObject go = Instantiate(prefab);
        go.GetComponent<RectTransform>().SetParent(GetComponent<RectTransform>());
        go.transform.localScale = Vector3.one;
        // Each call captures its own i, so every button goes to the page it was created for.
        go.GetComponent<Button>().onClick.AddListener(() => { snapRect.GoToPage(i); });
    }
}
