/*
 * Drives the scene object of one mahjong tile, linked to its Dib model. It runs the shuffle,
 * hint-highlight and destroy animations, and can revive the tile. The shuffle coroutine moves the
 * tile away from the world origin and fades it and its shadow out. It then calls Unpick once so
 * the model can apply its new face, fades back in and returns to the start position. Destroying
 * plays an animation clip, then shows a particle burst, and deactivates the object when the
 * particles' lifetime ends. Dib.isPlaying keeps a second shuffle from starting while one runs.
 */
using UnityEngine;
using System.Collections;

public class DibBehaviour : MonoBehaviour
{
    public SpriteRenderer shadow;
    [HideInInspector]
    public GameObject imageContent;
    public ParticleSystem particle;
    public Collider2D body;

    /// <summary>
    /// Falls back to this object when imageContent is unset, and stores that, so later reads skip
    /// the fallback.
    /// </summary>
    public SpriteRenderer image
    {
        get {
            if(imageContent == null)
                imageContent = gameObject;
            return imageContent.GetComponent<SpriteRenderer>();
        }
    }

    public Dib dib;
    public int id;


    public void ShowClosedCallback(MahjongManager mj)
    {
        dib.SetSprite (0, mj);
    }

    /// <summary>
    /// timeShuffle counts down from 1 second. change marks that the mid-animation Unpick is still
    /// pending.
    /// </summary>
    public void StartAnimationShuffle(MahjongManager mj)
    {
        if(!dib.isPlaying)
        {
            dib.isPlaying = true;
            oldPos = transform.position;
            timeShuffle = 1.0f;
            change = true;

            StartCoroutine(DoShuffleUpdate(mj));
        }
    }

    Vector3 oldPos;
    float timeShuffle;
    bool change = false;

    /// <summary>
    /// Each call handles one frame: it subtracts the frame time, updates the tile, yields, and
    /// starts a new coroutine for the next frame. This continues until timeShuffle reaches 0. The
    /// position is oldPos scaled from the world origin: by 1 at the start, 2 at 0.5, and back to 1
    /// at the end.
    /// </summary>
    IEnumerator DoShuffleUpdate(MahjongManager mj)
    {
        timeShuffle -= Time.deltaTime;

        if(timeShuffle > 0.7f)
        {
            // The factor is 1+(1-timeShuffle)*2, for example 1.6 at 0.7.
            this.transform.position = new Vector3(oldPos.x * (1.0f + (1.0f - timeShuffle) * 2.0f), oldPos.y * (1.0f + (1.0f - timeShuffle) * 2.0f), oldPos.z);
            yield return null;

            StartCoroutine(DoShuffleUpdate(mj));
        }
        else if(timeShuffle > 0.5f)
        {
            SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
            SpriteRenderer sr2 = transform.FindChild("shadow").GetComponent<SpriteRenderer>();
            Color c = sr.color;
            // Alpha falls from 1 at 0.7 to 0 at 0.6, and is clamped at 0 until 0.5. This hides the
            // tile and its shadow before the face changes.
            float a = (timeShuffle - 0.6f) * 10.0f;
            if(a < 0.0f)
                a = 0.0f;
            c.a = a;
            sr.color = c;
            sr2.color = c;

            this.transform.position = new Vector3(oldPos.x * (1.0f + (1.0f - timeShuffle) * 2.0f), oldPos.y * (1.0f + (1.0f - timeShuffle) * 2.0f), oldPos.z);
            yield return null;
            StartCoroutine(DoShuffleUpdate(mj));
        }
        else
        {
            // change makes Unpick run only once, on the first frame below 0.5, while the tile is
            // invisible.
            if(change)
            {
                change = false;
                dib.Unpick(mj);
            }

            if(timeShuffle > 0.3f)
            {
                this.transform.position = new Vector3(oldPos.x * (1.0f + 2.0f * timeShuffle), oldPos.y * (1.0f + 2.0f * timeShuffle), oldPos.z);
                SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
                SpriteRenderer sr2 = transform.FindChild("shadow").GetComponent<SpriteRenderer>();
                Color c = sr.color;
                // Mirrors the fade-out: alpha is clamped at 0 until 0.4, then rises to 1 at 0.3.
                float a = (0.4f - timeShuffle) * 10.0f;
                if(a < 0.0f)
                    a = 0.0f;
                c.a = a;
                sr.color = c;
                sr2.color = c;
                yield return null;
                StartCoroutine(DoShuffleUpdate(mj));
            }
            else
            {
                SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
                SpriteRenderer sr2 = transform.FindChild("shadow").GetComponent<SpriteRenderer>();
                sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1.0f);
                sr2.color = new Color(sr2.color.r, sr2.color.g, sr2.color.b, 1.0f);

                if(timeShuffle > 0.0f)
                {
                    this.transform.position = new Vector3(oldPos.x * (1.0f + 2.0f * timeShuffle), oldPos.y * (1.0f + 2.0f * timeShuffle), oldPos.z);
                    yield return null;
                    StartCoroutine(DoShuffleUpdate(mj));
                }
                else
                {
                    // Clearing isPlaying lets StartAnimationShuffle run again. Snapping to oldPos
                    // removes any leftover per-frame step.
                    dib.isPlaying = false;
                    this.transform.position = oldPos;
                }
            }
        }
    }





    public bool animShow = false;
    /// <summary>
    /// Runs while animShow is true, moving the blue channel in a triangle wave between 0.2 and 0.7.
    /// It rises over one half second and falls over the next, so the tint pulses once per second.
    /// Setting animShow to false ends the loop and leaves the last tint in place.
    /// </summary>
    public IEnumerator AnimShow()
    {
        while(animShow)
        {
            float value = 0.0f;
            float time = Time.time*2;
            float floor = time - Mathf.Floor(time);
            if(Mathf.FloorToInt(time) %2 == 0)
            {
                value = 0.7f-(1-floor)*0.5f;
            }
            else
            {
                value = 0.7f-floor*0.5f;
            }
            image.color = new Color(1,1,value);
            yield return null;
        }
    }

    void ChangeSpriteInAnim(MahjongManager mj)
    {
        dib.Unpick(mj);
    }

    public void StartDestroying()
    {
        // Waits the clip's length before the particle step, so the burst starts when the destroy
        // animation ends.
        float duration = GetComponent<Animation>().GetClip("Dib Destroying").length;
        GetComponent<Animation>().Play("Dib Destroying");
        Invoke("StartDestroyingCallback", duration);
    }

    public void StartAlive()
    {
        gameObject.SetActive(true);
        particle.gameObject.SetActive(false);
        transform.localScale = Vector3.one;
    }

    void StartDestroyingCallback()
    {
        transform.localScale = Vector3.one;
        particle.gameObject.SetActive(true);
        // Scales particle speed with the x scale of the transform two levels up, so the burst
        // spreads in proportion to it.
        particle.startSpeed = 10 * transform.parent.parent.localScale.x;
        // Deactivates the tile once a particle emitted now would have expired.
        Invoke("InvokeDeactive", particle.startLifetime);
    }

    void InvokeDeactive()
    {
        gameObject.SetActive(false);
    }
}
