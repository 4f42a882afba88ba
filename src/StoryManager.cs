/*
 * Shows one-time story panels keyed by id. ShowStory waits half a second, then shows the first
 * story whose id contains the requested one. Each story saves its own shown flag, so it appears at
 * most once. A static idToShow lets a story be requested before this manager is enabled: OnEnable
 * shows it, and disabling clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class StoryManager : MonoBehaviour
{
    public static StoryManager instance;
    public static string idToShow = string.Empty;
    public List<Story> stories;

    private void Awake()
    {
        instance = this;
    }

    [System.Serializable]
    public class Story
    {
        public string id;
        public GameObject panel;
        public DOTweenAnimation anim;

        /// <summary>
        /// Persisted under Story_ plus the id, so the once-only rule survives restarts.
        /// </summary>
        private bool showed
        {
            get
            {
                return SerializationManager.ReadFileBool("Story_" + id, false);
            }
            set
            {
                SerializationManager.SaveFile("Story_" + id, value);
            }
        }

        public void Show()
        {
            if (showed)
                return;

            panel.SetActive(true);
            PlayAnim();

            showed = true;
        }

        void PlayAnim()
        {
            // The text comes from the translation table, using the phrase id on the anim object's
            // Sentences component.
            anim.GetComponent<Text>().text = SentencesReader.instance.Translation(anim.GetComponent<Sentences>().idPhrase);
            anim.gameObject.SetActive(true);
        }
    }

    public void ShowStory(string id)
    {
        StartCoroutine(WaitToShow(id));
    }

    private IEnumerator WaitToShow(string id)
    {
        yield return new WaitForSeconds(.5f);
        Show(id);
    }

    private void Show(string id)
    {
        foreach (Story s in stories)
        {
            // Substring match; the first match in list order wins.
            if (s.id.Contains(id))
            {
                s.Show();
                break;
            }
        }

        // Clears the pending id only when it contains the shown id.
        if (idToShow.Contains(id))
            idToShow = string.Empty;
    }

    void OnEnable()
    {
        if (idToShow != string.Empty)
            ShowStory(idToShow);
    }

    void OnDisable()
    {
        idToShow = string.Empty;
    }
}
