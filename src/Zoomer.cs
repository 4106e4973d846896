/*
 * Pans and pinch-zooms the board by moving and scaling the MahjongManager's transform. Update
 * turns touches into a target position toS and a target scale toScale: one finger drags, two
 * fingers pinch and drag, and with no touch the targets are only clamped. In each case the board
 * is kept covering the hall edges when it is larger than the hall, or centred on the hall when
 * smaller. LateUpdate then moves the transform to the targets, either at once or eased per frame.
 */
using UnityEngine;

public class Zoomer : MonoBehaviour
{
    /// <summary>
    /// Reset on each mouse-button press; set by any two-finger frame or by a one-finger drag past
    /// DISTANCE_MOVED world units.
    /// </summary>
    public static bool moved = false;
    public MahjongManager manager;
    public float speed = 0.1f;
    /// <summary>
    /// True only when there is no touch and manager.gameTime is above 0.5; it makes LateUpdate ease
    /// rather than snap.
    /// </summary>
    [HideInInspector]
    public bool delay;

    float DISTANCE_MOVED = 1f;//расстояние которое нужно пройти чтение перетащить 
    /// <summary>
    /// mouse is the touch or pinch midpoint in world space, toS the target position, p0 the offset
    /// from finger to board centre, and mouse0 the drag start point.
    /// </summary>
    Vector2 mouse = Vector2.one, toS, p0, mouse0;
    float startDistance, startScale;
    /// <summary>
    /// Target scale; its tiny start value is raised to min in the no-touch branch.
    /// </summary>
    float toScale = 0.001f;

    /// <summary>
    /// These flags mark the first frame of a one- or two-finger gesture, so its anchors are
    /// captured once. Each is reset while the other gesture, or no touch, is active.
    /// </summary>
    bool begin1 = true, begin2 = true;

    float min { get { return manager.minScale; } }
    float max { get { return MahjongManager.MAX_SCALE; } }
    float now { get { return manager.transform.localScale.x; } }
    /// <summary>
    /// Converts pinch pixels to scale: on a 1000-pixel-high screen, spreading the fingers 200
    /// pixels further apart adds 0.2 to toScale.
    /// </summary>
    float speedH { get { return 1f / Screen.height; } }

    void Update()
    {
        // While paused no targets change, but LateUpdate still runs.
        if (manager.pause)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            moved = false;
        }

        Vector2 HallSize = new Vector2(manager.rightEdge.position.x - manager.leftEdge.position.x, manager.topEdge.position.y - manager.botEdge.position.y);
        Vector2 HallCenter = new Vector2(manager.leftEdge.position.x + manager.rightEdge.position.x, manager.botEdge.position.y + manager.topEdge.position.y) / 2;
        if (Input.touchCount == 2)
        {
            begin1 = true;
            moved = true;

            // The loop leaves t1 and t2 as the last two touches, which with exactly two touches
            // are touches 0 and 1.
            Touch t1 = Input.touches[0], t2 = Input.touches[0];

            foreach (Touch t in Input.touches)
            {
                t1 = t2;
                t2 = t;
            }

            mouse = Camera.main.ScreenToWorldPoint((t1.position + t2.position) / 2);
            if (begin2)
            {
                startDistance = Vector2.Distance(t1.position, t2.position);
                startScale = toScale;
                // dS is the board's local centre at the target scale, so toS + dS is where the
                // board centre goes; p0 keeps the fingers at the same spot on the board.
                Vector2 center = toS + dS;
                mouse0 = mouse;
                p0 = mouse - center;
                begin2 = false;
                delay = false;
            }
            else
            {
                float dist = Vector2.Distance(t1.position, t2.position);
                toScale = startScale + (dist - startDistance) * speedH;
                if (toScale > max)
                {
                    toScale = max;
                }
                if (toScale < min)
                {
                    toScale = min;
                }
                Vector2 center = mouse - p0;

                // Example: with the hall from -5 to 5, a board width of 14 and a centre of -3, the
                // right side sits at 4, inside the hall, so the centre moves to 5 - 7 = -2.
                if (H.x > HallSize.x)
                {
                    if (center.x + H.x / 2 < manager.rightEdge.position.x)
                    {
                        center.x = manager.rightEdge.position.x - H.x / 2;
                    }
                    if (center.x - H.x / 2 > manager.leftEdge.position.x)
                    {
                        center.x = manager.leftEdge.position.x + H.x / 2;
                    }
                }
                else
                {
                    center.x = HallCenter.x;
                }
                if (H.y > HallSize.y)
                {
                    if (center.y + H.y / 2 < manager.topEdge.position.y)
                    {
                        center.y = manager.topEdge.position.y - H.y / 2;
                    }
                    if (center.y - H.y / 2 > manager.botEdge.position.y)
                    {
                        center.y = manager.botEdge.position.y + H.y / 2;
                    }
                }
                else
                {
                    center.y = HallCenter.y;
                }
                // Subtracting dS turns the clamped board centre back into a transform position.
                toS = center - dS;
            }
        }
        else
        {
            begin2 = true;
            if (Input.touchCount == 1)
            {
                Touch t = Input.touches[0];
                foreach (Touch t2 in Input.touches)
                {
                    t = t2;
                }

                if (begin1)
                {
                    mouse = Camera.main.ScreenToWorldPoint(t.position);
                    Vector2 center = toS + dS;
                    p0 = mouse - center;
                    mouse0 = mouse;
                    begin1 = false;
                    delay = false;
                }
                else
                {
                    mouse = Camera.main.ScreenToWorldPoint(t.position);
                    Vector2 center = mouse - p0;

                    // moved only ever turns true here, so once a drag passes the threshold it
                    // stays a drag until the next press.
                    if (!moved && Vector2.Distance(mouse, mouse0) > DISTANCE_MOVED)
                    {
                        moved = true;
                    }

                    if (H.x > HallSize.x)
                    {
                        if (center.x + H.x / 2 < manager.rightEdge.position.x)
                        {
                            center.x = manager.rightEdge.position.x - H.x / 2;
                        }
                        if (center.x - H.x / 2 > manager.leftEdge.position.x)
                        {
                            center.x = manager.leftEdge.position.x + H.x / 2;
                        }
                    }
                    else
                    {
                        center.x = HallCenter.x;
                    }
                    if (H.y > HallSize.y)
                    {
                        if (center.y + H.y / 2 < manager.topEdge.position.y)
                        {
                            center.y = manager.topEdge.position.y - H.y / 2;
                        }
                        if (center.y - H.y / 2 > manager.botEdge.position.y)
                        {
                            center.y = manager.botEdge.position.y + H.y / 2;
                        }
                    }
                    else
                    {
                        center.y = HallCenter.y;
                    }
                    toS = center - dS;
                }

            }
            else
            {
                begin1 = true;

                // During the first half second of game time the board therefore snaps to its
                // targets.
                if (manager.gameTime > 0.5f)
                {
                    delay = true;
                }
                else
                {
                    delay = false;
                }

                if (!manager.pause)
                {
                    if (toScale < min)
                    {
                        toScale = min;
                    }
                    Vector2 size = new Vector2(manager.right - manager.left, manager.top - manager.bot) * toScale;
                    Vector2 center = toS + dS;

                    if (size.x > HallSize.x)
                    {
                        if (center.x + size.x / 2 < manager.rightEdge.position.x)
                        {
                            center.x = manager.rightEdge.position.x - size.x / 2;
                        }
                        if (center.x - size.x / 2 > manager.leftEdge.position.x)
                        {
                            center.x = manager.leftEdge.position.x + size.x / 2;
                        }
                    }
                    else
                    {
                        center.x = HallCenter.x;
                    }
                    if (size.y > HallSize.y)
                    {
                        if (center.y + size.y / 2 < manager.topEdge.position.y)
                        {
                            center.y = manager.topEdge.position.y - size.y / 2;
                        }
                        if (center.y - size.y / 2 > manager.botEdge.position.y)
                        {
                            center.y = manager.botEdge.position.y + size.y / 2;
                        }
                    }
                    else
                    {
                        center.y = HallCenter.y;
                    }
                    toS = center - dS;
                }
            }
        }
    }

    private void LateUpdate()
    {
        // Runs only while the position or scale differs from the target, each checked with
        // Mathf.Approximately.
        if (!Mathf.Approximately(S.x, toS.x) ||
            !Mathf.Approximately(S.y, toS.y) ||
            !Mathf.Approximately(toScale, now))
        {
            Vector2 newS;
            float newScale;

            // With speed 0.1, each frame covers a tenth of the remaining gap, so x moving from 0
            // toward 10 goes 1, 1.9, 2.71. It also eases on the frame a single touch ends.
            if (delay || (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended))
            {
                newS = Vector2.Lerp(S, toS, speed);
                newScale = Mathf.Lerp(now, toScale, speed);
            }
            else
            {
                newS = toS;
                newScale = toScale;
            }

            S = newS;
            // Resize sets only the x and y scale, keeping z at 1.
            Resize(newScale, mouse);
        }
    }

    Vector2 S { get { return manager.transform.position; } set { manager.transform.position = value; } }
    Vector2 dS { get { return new Vector2(manager.left + manager.right, manager.bot + manager.top) / 2 * toScale; } }
    /// <summary>
    /// The board's width and height at the target scale, taken from the manager's bounds.
    /// </summary>
    Vector2 H { get { return new Vector2(manager.right - manager.left, manager.top - manager.bot) * toScale; } }

    public void Resize(float scale, Vector2 mouse)
    {
        manager.transform.localScale = new Vector3(scale, scale, 1);
    }
}
