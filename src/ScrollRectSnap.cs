/*
 * Snaps a horizontal ScrollRect to evenly spaced pages. MyStart must run before snapping or horPos
 * work, since it builds the page points and step size. Update eases toward points[target], which
 * is chosen either by DragEnd on mouse release or by GoToPage. Pressing the mouse cancels the
 * easing and hands control back to dragging with inertia.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnap : MonoBehaviour
{
    private float[] points;
    //stores the positions of the screens.
    [Tooltip("how many screens or pages are there within the content (steps)")]
    public int screens = 0;
    //number of screens
    private float stepSize;
    //the width of each screen
    [Tooltip("Snap horizontally")]
    public bool snapInH = true;
    //Use snap on horizontal axis
    ScrollRect scroll;
    //reference to the scroll rect
    bool LerpH = false;

    public float horPos
    {
        get
        {
            // Position in page units. Example: with 3 screens the step is 0.5, so a normalized
            // position of 0.75 gives 1.5.
            return scroll.horizontalNormalizedPosition / stepSize;
        }
    }

    void Awake()
    {
        scroll = gameObject.GetComponent<ScrollRect>();
        // Snapping stays off until MyStart turns it on.
        snapInH = false;
    }

    public void MyStart(int screenCount)
    {
        snapInH = true;
        scroll.inertia = false;

        screens = screenCount;

        if (screens > 0)
        {
            points = new float[screens];
            // Pages are spread from 0 to 1. Example: 3 screens give 0, 0.5 and 1, and a single
            // screen gives just 0 with step 1.
            stepSize = 1f / Mathf.Max(screens - 1, 1);

            for (int i = 0; i < screens; ++i)
                points[i] = i * stepSize;
        }
        else
        {
            points = new float[1];
            points[0] = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After GoToPage the whole next Update is skipped, including the mouse-up check, so
        // DragEnd cannot replace the chosen target in that frame.
        if (skipUpdate)
        {
            skipUpdate = false;
            return;
        }

        //lerp the scroll rect to the target
        if (LerpH)
        {
            // Eases a share of the remaining distance each frame. Example: decelerationRate 0.135
            // at 60 fps moves about 18 percent per frame.
            scroll.horizontalNormalizedPosition = Mathf.Lerp(scroll.horizontalNormalizedPosition, points[target], 80 * scroll.decelerationRate * Time.deltaTime);
            if (Mathf.Approximately(scroll.horizontalNormalizedPosition, points[target])) LerpH = false;
        }

        //End the drag on mouse up
        if (Input.GetMouseButtonUp(0))
        {
            DragEnd();
        }

        //begin drag on mouse down
        if (Input.GetMouseButtonDown(0))
        {
            OnDrag();
        }
    }

    public int target = 0;

    private bool skipUpdate = false;

    public void GoToPage(int page)
    {
        if (scroll.horizontal)
        {
            if (snapInH)
            {
                skipUpdate = true;
                target = page;
                LerpH = true;
            }
        }
    }

    void DragEnd()
    {
        //find closest position on drag release
        if (scroll.horizontal)
        {
            if (snapInH)
            {
                target = FindNearest(scroll.horizontalNormalizedPosition, points, scroll.velocity.x);
                LerpH = true;
            }
        }

        // Inertia is turned off so the easing alone moves the content to the target.
        scroll.inertia = false;
    }

    void OnDrag()
    {
        //disable lerping on drag begin
        scroll.inertia = true;
        LerpH = false;
    }

    int FindNearest(float f, float[] array, float velocity)
    {
        float distance = Mathf.Infinity;
        int output = 0;

        int diraction = 0;
        // A fast fling moves one page past the nearest: velocity below -400 goes to the next page,
        // and above 400 to the previous one.
        if (velocity < -400)
        {
            diraction++;
        }
        if (velocity > 400)
        {
            diraction--;
        }
        for (int index = 0; index < array.Length; index++)
        {
            if (Mathf.Abs(array[index] - f) < distance)
            {
                distance = Mathf.Abs(array[index] - f);
                output = index;
            }
        }
        // Example: points 0, 0.5 and 1 with f 0.3 give nearest index 1, and velocity -500 makes it
        // 2. The result is then clamped to the valid range.
        output += diraction;

        if (output < 0)
        {
            output = 0;
        }
        if (output >= array.Length)
        {
            output = array.Length - 1;
        }
        return output;
    }
}
