/*
 * Animates a fence texture by sliding the material's main texture vertically between six fixed
 * offsets. Start picks a random offset, then a loop waits time seconds, advances the wrapping
 * index and starts a slide to the next offset, repeating while work is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeFences : MonoBehaviour
{
    public Material         mat = null;
    public bool             work = true;
    public float            speed = 5;
    public float            time = 5;
    
    private int             currentFenceR = 0;

    private int currentFence
    {
        get {return currentFenceR;}

        // Wraps out-of-range values: 6 becomes 0 and -1 becomes 5, so NextFence cycles forever.
        set{
            if (value < 0)
            {
                currentFenceR = offsets.Count - 1;
            }
            else 
            if (value >= offsets.Count)
            {
                currentFenceR = 0;
            }
            else
            {
                currentFenceR = value;
            }
        }
    }

    private readonly List<float> offsets = new List<float>(){0, 0.152f, 0.305f, 0.459f, 0.613f, 0.768f};

    void Start () 
    {
        SetRandomPos();
        StartCoroutine(Change());
    }

    private void SetRandomPos()
    {
        // The int overload excludes the upper bound, giving an index from 0 to 5.
        currentFence = Random.Range(0, offsets.Count);
        SetPos(new Vector2(0, offsets[currentFence]));
    }

    private void SetPos(Vector2 offset)
    {
        mat.SetTextureOffset("_MainTex", offset);
    }

    private Vector2 GetPos()
    {
        return mat.GetTextureOffset("_MainTex");
    }

    private void NextFence()
    {
        currentFence++;
        StopCoroutine("MoveToPoint");
        StartCoroutine(MoveToPoint(new Vector2(0, offsets[currentFence])));
    }

    IEnumerator MoveToPoint(Vector2 point)
    {
        float step = 0;
        Vector2 origin = GetPos();
        Vector2 destiny = point;
        float distance = Vector3.Distance(origin, destiny);

        while (step < 1)
        {
            // Advancing by speed/distance per second makes a slide last distance/speed seconds:
            // offsets 0.152 apart at speed 5 take about 0.03 s, while the wrap from 0.768 back to
            // 0 takes about 0.15 s.
            step += (speed / distance) * Time.deltaTime;
            if (step >= 1)
            {
                step = 1;
            }

            SetPos(Vector2.Lerp(origin, destiny, step));

            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();
    }

    IEnumerator Change()
    {
        while (work)
        {
            yield return new WaitForSeconds(time);

            NextFence();
        }
        yield return new WaitForEndOfFrame();
    }
}
