/*
 * Fades every UI Graphic under this object out or in over a given time, then hides the object
 * after a close or leaves it shown after an open. Open and Close each record the children's
 * current alphas and start a stepping method, DoOpen or DoClose. That method scales each alpha by
 * the elapsed share of the duration and schedules itself again. The block object stays active for
 * the whole fade and is turned off at the end. The recorded alphas are then written back, so the
 * next fade starts from the same values.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AlphaCloser : MonoBehaviour
{
    public GameObject block;
    float time;
    float t;

    /// <summary>
    /// These lists run in parallel: startAlpha[i] is the alpha graphs[i] had when the fade began.
    /// Both are rebuilt on every Open or Close.
    /// </summary>
    List<Graphic> graphs = new List<Graphic>();
    List<float> startAlpha = new List<float>();

    public void Close(float time)
    {
        block.SetActive(true);

        graphs.Clear();
        startAlpha.Clear();

        Graphic[] all = GetComponentsInChildren<Graphic>();
        foreach(Graphic g in all)
        {
            graphs.Add(g);
            startAlpha.Add(g.color.a);
        }

        this.time = time;
        t = time;
        DoClose();
    }

    void DoClose()
    {
        t -= Time.deltaTime;

        if(t > 0.0f)
        {
            for(int i = 0; i < graphs.Count; i++)
            {
                Graphic g = graphs[i];
                Color c = g.color;
                // This is a linear fade. For example, a start alpha of 1 with time 0.5 and t 0.25
                // gives 0.5.
                c.a = startAlpha[i] * t / time;
                g.color = c;
            }
            // Schedules itself again about one frame later. The chain stops only when t runs out.
            Invoke("DoClose", Time.deltaTime);
        }
        else
        {
            gameObject.SetActive(false);
            block.SetActive(false);
            for(int i = 0; i < graphs.Count; i++)
            {
                Graphic g = graphs[i];
                Color c = g.color;
                // Writes the recorded alphas back after the object is hidden, so the next Open
                // records full values rather than faded ones.
                c.a = startAlpha[i];
                g.color = c;
            }
        }
    }

    public void Open(float time)
    {
        gameObject.SetActive(true);
        block.SetActive(true);

        graphs.Clear();
        startAlpha.Clear();

        Graphic[] all = GetComponentsInChildren<Graphic>();
        foreach(Graphic g in all)
        {
            graphs.Add(g);
            startAlpha.Add(g.color.a);
            Color c = g.color;
            // Each graphic starts fully transparent. The recorded alpha is the value DoOpen ramps
            // toward.
            c.a = 0;
            g.color = c;
        }

        this.time = time;
        t = 0;
        DoOpen();
    }

    void DoOpen()
    {
        t += Time.deltaTime;

        if(t < time)
        {
            for(int i = 0; i < graphs.Count; i++)
            {
                Graphic g = graphs[i];
                Color c = g.color;
                c.a = startAlpha[i] * t / time;
                g.color = c;
            }
            Invoke("DoOpen", Time.deltaTime);
        }
        else
        {
            block.SetActive(false);
            for(int i = 0; i < graphs.Count; i++)
            {
                Graphic g = graphs[i];
                Color c = g.color;
                c.a = startAlpha[i];
                g.color = c;
            }
        }
    }
}
