/*
 * Slides this object along local x one maxPos-wide slot at a time while work is true. Once work is
 * cleared, it moves randomExtraMove more slots, each slower than the last. It then clears spinning
 * and, after 0.25 s, raises OnEndRoulette. Update starts the coroutine only when work is set and
 * no spin is running.
 */
using UnityEngine;
using System.Collections;

public class MiniRoulette : MonoBehaviour
{
    public delegate void EventHandler();
    public static event EventHandler OnEndRoulette;

    public bool work = false;
    public int mid = 6;
    public float speed = 600;
    public float maxPos = 254;
    bool spinning = false;
    public int randomExtraMove = 5;

    public static void NotifyEndRoulette()
    {
        if (OnEndRoulette != null)
            OnEndRoulette();
    }

    void DoSpin()
    {
        if (!spinning)
        {
            spinning = true;
            StartCoroutine(MoveSpin());
        }

    }

    IEnumerator MoveSpin()
    {
        while (work)
        {
            // Wraps the strip so it loops: with maxPos 254 and mid 6, a position of 1524 or more
            // is negated, here to -1524.
            if (transform.localPosition.x >= maxPos * mid)
                transform.localPosition = new Vector3(transform.localPosition.x * -1, 0, 0);

            float step = 0;

            Vector3 currentPos = transform.localPosition;
            Vector3 target = currentPos + new Vector3(maxPos, 0, 0);

            while (step < 1)
            {
                // With speed 600 at 60 fps, step grows by 0.1 per frame, so one slot takes about
                // 10 frames.
                step += 0.01f * speed * Time.deltaTime;
                if (step > 1)
                    step = 1;

                transform.localPosition = Vector3.Lerp(currentPos, target, step);

                yield return new WaitForEndOfFrame();
            }
        }

        int extraRandom = Random.Range(2, randomExtraMove);

        for(int i = 1; i <= randomExtraMove; i++)
        {
            if (transform.localPosition.x >= maxPos * mid)
                transform.localPosition = new Vector3(transform.localPosition.x * -1, 0, 0);

            float step = 0;

            Vector3 currentPos = transform.localPosition;
            Vector3 target = currentPos + new Vector3(maxPos, 0, 0);

            while (step < 1)
            {
                // Dividing by i slows each extra slot. At i = 5 the same 600 becomes 120, which is
                // 0.02 per frame or about 50 frames per slot.
                step += 0.01f * (speed / i) * Time.deltaTime;
                if (step > 1)
                    step = 1;

                transform.localPosition = Vector3.Lerp(currentPos, target, step);

                yield return new WaitForEndOfFrame();
            }
        }



        yield return new WaitForEndOfFrame();
        // spinning is cleared before the end event, so Update may start a new spin during the 0.25
        // s wait if work is set again.
        spinning = false;

        yield return new WaitForSeconds(0.25f);
        NotifyEndRoulette();
    }

    void Update()
    {
        if (work && !spinning)
            DoSpin();
    }
}
