/*
 * Turns taps on the board into moves and runs the paid undo and hint actions. A first tap on a
 * free tile picks it. A second tap either unpicks it, removes both tiles when Raven matches them,
 * or unpicks both and deducts points. Each removed pair is pushed onto history so BackStep can
 * restore it. While animTime is positive, Update only counts it down, and both paid actions return
 * at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class DibMapManager : MonoBehaviour
{
    public GameObject prefabDib;
    public MahjongManager manager;

    public Dib prev = null;
    public Para showPara;

    /// <summary>
    /// Sorts the tiles by descending world z by swapping over every pair. It then creates one
    /// prefab per tile under this object in that order.
    /// </summary>
    public void InitMapDibs(DibMap map)
    {
        int count = map.dibs.Count;
        for(int i = 0; i < count - 1; i++)
        {
            for(int j = i + 1; j < count; j++)
            {
                if(Dib.DibPositionToWorldPosition(map.dibs[i].pos, false).z < Dib.DibPositionToWorldPosition(map.dibs[j].pos, false).z)
                {
                    Dib temp = map.dibs[i];
                    map.dibs[i] = map.dibs[j];
                    map.dibs[j] = temp;
                }
            }
        }

        foreach(Dib d in map.dibs)
        {
            d.gameObject = Instantiate(prefabDib);
            d.gameObject.transform.SetParent(transform);
            d.Reposition();
        }
    }

    public void UnpickAllDibs(DibMap map, bool withReposition=false)
    {
        foreach(Dib d in map.dibs)
        {
            d.Unpick(manager);
            if(withReposition)
            {
                d.Reposition();
            }
        }
    }

    public List<Para> history = new List<Para>();

    public class Para
    {
        public Dib one;
        public Dib two;

        public Para(Dib one, Dib two)
        {
            this.one = one;
            this.two = two;
        }
    }

    public float animTime = 0.0f;

    /// <summary>
    /// Undo runs only once both tiles of the last removed pair are deactivated. Until then it
    /// returns without charging.
    /// </summary>
    public void BackStep()
    {
        if(animTime > 0)
            return;

        // Without enough balance, it opens the shop and its shadow instead.
        if(SoomlaManager.balance >= PlayerInfo.Shop.COST_BACK)
        {
            if(history.Count > 0)
            {
                var para = history[history.Count - 1];
                if(para.one.gameObject.activeSelf || para.two.gameObject.activeSelf)
                    return;
                history.RemoveAt(history.Count - 1);
                para.one.Reincarnation(manager);
                para.two.Reincarnation(manager);
                manager.UpdateMinScale();
                // Unpicking every tile and clearing prev drops any selection made before the undo.
                UnpickAllDibs(manager.map);
                prev = null;

                animTime = 0.5f;

                SoomlaManager.AddMoney(-PlayerInfo.Shop.COST_BACK);
                AdSDK.SendEvent("BACK_MONEY");
            }
        }
        else
        {
            manager.shop.Open(0.2f);
            manager.shadow.Open(0.2f);
        }
    }

    /// <summary>
    /// Highlights a matching free pair for money. The highlight lasts until the next mouse press,
    /// when Update stops it.
    /// </summary>
    public void ShowAvalible()
    {
        if(animTime > 0)
            return;

        if(SoomlaManager.balance >= PlayerInfo.Shop.COST_AVALIBLE)
        {
            showPara = manager.map.FindAvaliblePara();
            manager.podskazival = true;
            
            showPara.one.StartAnimShow();
            showPara.two.StartAnimShow();
            
            animTime = 0.5f;
            SoomlaManager.AddMoney(-PlayerInfo.Shop.COST_AVALIBLE);
            AdSDK.SendEvent("SHOW_MONEY");
        }
        else
        {
            manager.shop.Open(0.2f);
            manager.shadow.Open(0.2f);
        }
    }

    /// <summary>
    /// Mouse down ends a showing hint. Mouse up raycasts the 2D collider under the pointer, but
    /// only when the board was not dragged and the game is not paused.
    /// </summary>
    void Update()
    {
        if(animTime > 0.0f)
        {
            animTime -= Time.deltaTime;
            return;
        }

        if(Input.GetMouseButtonDown(0))
        {
            if(showPara != null)
            {
                showPara.one.StopAnimShow(manager);
                showPara.two.StopAnimShow(manager);
                showPara = null;
            }
        }

        if(Input.GetMouseButtonUp(0) && !Zoomer.moved && !manager.pause)
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction);

            if(hit.collider != null)
            {
                if(hit.transform.tag == "Dib")
                {
                    Dib d = hit.transform.GetComponent<DibBehaviour>().dib;
                    if(prev == null)
                    {
                        if(d.free)
                        {
                            d.Pick(manager);
                            prev = d;
                            Sounds.Play(Musics.Accept);
                        }
                    }
                    else
                    {
                        if(d.free)
                        {
                            if(d == prev)
                            {
                                d.Unpick(manager);
                            }
                            else if(d.Raven(prev))
                            {
                                history.Add(new Para(d, prev));
                                d.Kill(manager);
                                prev.Kill(manager);
                                // The value Minus2 returns becomes the time during which input is
                                // blocked.
                                animTime = manager.Minus2();
                                Sounds.Play(Musics.Accept2);

                                // Records the game time of each successful match.
                                times.Add(manager.gameTime);
                            }
                            else
                            {
                                d.Unpick(manager);
                                prev.Unpick(manager);

                                // A mismatch deducts points and clears withoutErrors. Nothing in
                                // this class sets it back.
                                manager.AddPoints(0, -0.05f);

                                withoutErrors = false;

                                Sounds.Play(Musics.Fail);
                            }
                            // Any second tap on a free tile ends the selection, whatever its
                            // result.
                            prev = null;
                        }
                    }
                }
            }
        }

    }


    [HideInInspector]
    public bool withoutErrors = true;
    [HideInInspector]
    public List<float> times = new List<float>();
}
