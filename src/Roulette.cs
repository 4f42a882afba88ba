/*
 * Turns its transform about the local Z axis in maxAngle steps while work is true. When work is
 * cleared, it slows down over randomExtraMove further steps and then raises OnEndRoulette. Update
 * starts the MoveSpin coroutine once work is set, and the spinning flag keeps a second coroutine
 * from starting. RouletteManager clears work on a mouse press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roulette : MonoBehaviour
{
    public delegate void EventHandler();
    public static event EventHandler OnEndRoulette;
    public static void NotifyEndRoulette()
    {
        if (OnEndRoulette != null)
        {
            OnEndRoulette();
        }
    }
    private bool spinning;

    public bool work;
    public float speed = 1800f;
    public float maxAngle = 30f;
    public int randomExtraMove = 5;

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
            float step = 0;

            Vector3 currentPos = transform.localEulerAngles;
            Vector3 target = currentPos + new Vector3(0, 0, maxAngle);

            while (step < 1f)
            {
                // step gains 0.01 times speed per second. With speed 1800, one step takes 1/18 of
                // a second, which is 540 degrees per second at a maxAngle of 30.
                step += 0.01f * speed * Time.deltaTime;
                if (step > 1) step = 1f;
                transform.localEulerAngles = Vector3.Lerp(currentPos, target, step);
                yield return new WaitForEndOfFrame();
            }
        }
        int extraRandom = Random.Range(2, randomExtraMove);
        // The slowdown runs step i at speed / i. With randomExtraMove 5, the steps take 1, 2, 3, 4
        // and 5 times as long as a full-speed step. The wheel always turns randomExtraMove times
        // maxAngle further after work is cleared.
        for (int i = 1; i <= randomExtraMove; i++)
        {
            float step = 0;

            Vector3 currentPos = transform.localEulerAngles;
            Vector3 target = currentPos + new Vector3(0, 0, maxAngle);

            while (step < 1f)
            {
                step += 0.01f * (speed / i) * Time.deltaTime;
                if (step > 1) step = 1f;
                transform.localEulerAngles = Vector3.Lerp(currentPos, target, step);
                yield return new WaitForEndOfFrame();
            }
        }
        yield return new WaitForEndOfFrame();
        // spinning is cleared before the pause and the end event, so setting work again before
        // then would start a new spin.
        spinning = false;

        yield return new WaitForSeconds(0.25f);
        NotifyEndRoulette();
    }

    private void Update()
    {
        if (work && !spinning)
        {
            DoSpin();
        }
    }
}
