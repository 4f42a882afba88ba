/*
 * Stores the music, sound-effect and precision-control preferences through SerializationManager
 * and connects them to UI toggles. Each static property reads the saved value on every get. Music
 * and fx default to on and precision to off. Each set saves the value, then raises its change
 * event so listeners such as MusicSetter update. On enable the toggles are synced from the saved
 * values, and the toggle handlers write them back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using EasyMobile;

public class SettingsManager : MonoBehaviour
{
    public Toggle musicToggle;
    public Toggle fxToggle;
    public Toggle precisionToggle;

    #region INFO
    /// <summary>
    /// There is no cached field. Every read goes through SerializationManager, and every write
    /// fires OnChangeMusic even when the value is unchanged.
    /// </summary>
    public static bool music
    {
        get
        {
            return SerializationManager.ReadFileBool("music", true);
        }
        set
        {
            SerializationManager.SaveFile("music", value);
            NotifyChangeMusic();
        }
    }
    public static bool fx
    {
        get
        {
            return SerializationManager.ReadFileBool("fx", true);
        }
        set
        {
            SerializationManager.SaveFile("fx", value);
            NotifyChangeFx();
        }
    }
    public static bool precisionMode
    {
        get
        {
            return SerializationManager.ReadFileBool("precisionMode", false);
        }
        set
        {
            SerializationManager.SaveFile("precisionMode", value);
            NotifyChangeMode();
        }
    }

    #endregion

    #region METHODS
    private void OnEnable()
    {
        SetSkin();
    }

    private void SetSkin()
    {
        // The null checks let an instance carry only some of the three toggles.
        if (musicToggle != null)
        {
            musicToggle.isOn = music;
        }

        if (fxToggle != null)
        {
            fxToggle.isOn = fx;
        }

        if (precisionToggle != null)
        {
            precisionToggle.isOn = precisionMode;
        }        
    }
    #endregion

    #region EVENTS
    public delegate void EventHandler();
    public static event EventHandler OnChangeMusic;
    public static event EventHandler OnChangeFx;
    public static event EventHandler OnChangeMode;

    private static void NotifyChangeMusic()
    {
        if (OnChangeMusic != null)
        {
            OnChangeMusic();
        }
    }

    private static void NotifyChangeFx()
    {
        if (OnChangeFx != null)
        {
            OnChangeFx();
        }
    }
    private static void NotifyChangeMode()
    {
        if (OnChangeMode != null)
        {
            OnChangeMode();
        }
    }
    #endregion

    #region PUBLIC METHODS   
    /// <summary>
    /// Unlike SetSkin, these handlers require their toggle to be assigned.
    /// </summary>
    public void ChangeMusic()
    {
        music = musicToggle.isOn;
        Debug.Log("ChangeMUSIC");
    }

    public void ChangeFx()
    {
        fx = fxToggle.isOn;
        Debug.Log("ChangeFX");
    }

    public void ChangeMode()
    {
        precisionMode = precisionToggle.isOn;
        Debug.Log("ChangeMode");        
        // The mode name is sent after the new value has been saved.
        AnalyticsManager.instance.SendEvent("Change Control", precisionToggle.isOn ? "Precision" : "Normal", string.Empty);
    }
    #endregion
}
