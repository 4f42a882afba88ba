/*
 * Rotates a boot showcase around an axis and keeps a small set of materials textured with a
 * sliding window over a larger skin list. SetSkin snaps the axis to angle times the index and
 * reassigns each material's texture. Left and Right animate a one-step rotation, then call SetSkin
 * with the new index. The wrapped currentMat and currentIndex properties keep both counters inside
 * their lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowcaseSetter : MonoBehaviour
{
    public static ShowcaseSetter instance;
    public Transform axis;
    public float angle = 40f;
    public float speed = 1.5f;
    public List<Material> bootMats;
    public List<Texture> bootSkins;

    private int currentMatR = 0;
    private int currentIndexR = 0;

    private int currentMat
    {
        set
        {
            // Wraps only one step. Any negative value becomes the last index, and any value at or
            // past Count becomes 0.
            if (value < 0)
                currentMatR = bootMats.Count - 1;
            else if (value >= bootMats.Count)
                currentMatR = 0;
            else
                currentMatR = value;
        }
        get { return currentMatR; }
    }

    private int currentIndex
    {
        set
        {
            if (value < 0)
                currentIndexR = bootSkins.Count - 1;
            else if (value >= bootSkins.Count)
                currentIndexR = 0;
            else
                currentIndexR = value;
        }
        get { return currentIndexR; }
    }

    private void Awake()
    {
        instance = this;
    }

    public void SetSkin(int index)
    {
        //set Axis pos
        axis.localEulerAngles = new Vector3(0f, 0f, angle * index);

        //set currentMat and currentIndex
        currentMat = index >= bootMats.Count ? index - bootMats.Count : index;
        currentIndex = index;

        //set Mats' skins
        for (int i = 0; i < bootMats.Count; i++)
        {
            // lastMat is four materials past currentMat, wrapped once, and is the same on every
            // pass.
            int lastMat = currentMat + 4;
            if (lastMat > bootMats.Count - 1)
                lastMat -= bootMats.Count;
            int skinIndex = 0;

            // Materials up to lastMat take skin i, or skin Count+i once currentIndex exceeds 4,
            // wrapped by the skin count.
            if (i <= lastMat)
            {
                skinIndex = currentIndex > 4 ? bootMats.Count + i : i;
                if (skinIndex >= bootSkins.Count)
                    skinIndex -= bootSkins.Count;
            }
            else
            {
                // Later materials count back from currentIndex. With currentIndex 2, lastMat 4 and
                // i 5, the result is 2 - 4 = -2, which wraps to skin Count-2. Above index 4 they
                // take skin i.
                skinIndex = currentIndex > 4 ? i : currentIndex - (4 - (i - (lastMat + 1)));
                if (skinIndex < 0)
                    skinIndex += bootSkins.Count;
            }

            bootMats[i].mainTexture = bootSkins[skinIndex];
        }
    }

    private IEnumerator RotShowcase(int dir)
    {
        float step = 0f;

        Vector3 origin = new Vector3(0f, 0f, axis.localEulerAngles.z);
        Vector3 destiny = new Vector3(0f, 0f, axis.localEulerAngles.z + (dir * angle));

        while (step < 1f)
        {
            // Progress per second is speed/angle, so the defaults of 1.5 and 40 give 0.0375 per
            // second.
            step += speed / angle * Time.deltaTime;
            if (step >= 1f)
                step = 1f;
            axis.localEulerAngles = Vector3.Lerp(origin, destiny, step);
            yield return new WaitForEndOfFrame();
        }

        // The counters change only after the rotation finishes. SetSkin then re-snaps the axis to
        // angle times the wrapped index.
        currentIndex += dir;
        currentMat += dir;

        yield return new WaitForEndOfFrame();
        SetSkin(currentIndex);
        yield return new WaitForEndOfFrame();
    }

    public void Left()
    {
        StartCoroutine(RotShowcase(-1));
    }

    public void Right()
    {
        StartCoroutine(RotShowcase(1));
    }
}
