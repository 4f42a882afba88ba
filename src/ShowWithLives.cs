/*
 * Shows the listed objects only while GuiManager.lives is above zero, checking on enable and again
 * each time GuiManager raises OnChangeLives.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowWithLives : MonoBehaviour
{
    public List<GameObject> goes = null;

    void OnEnable ()
    {
        SetSkin();
        GuiManager.OnChangeLives += SetSkin;
    }

    void OnDisable ()
    {
        GuiManager.OnChangeLives -= SetSkin;
    }

    private void SetSkin ()
    {
        foreach (GameObject go in goes)
        {
            go.SetActive(GuiManager.lives > 0);
        }
    }
}
