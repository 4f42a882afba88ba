/*
 * Parses its GameObject's name as an index into RouletteManager.instance.miniRoulettePrizes.
 * Whenever PrizeInfo.OnSetSkin fires, it shows that prize's icon and star count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MiniRouletteItem : MonoBehaviour {

	public int currentId = 0;
    public Image icon;
    public List<Image> starImages;


    void Awake()
    {
        // Convert.ToInt32 throws a FormatException unless the object's name is a plain integer.
        currentId = Convert.ToInt32(this.name);
    }

    void OnEnable()
    {
        PrizeInfo.OnSetSkin += SetSkin;
    }

    void OnDisable()
    {
        PrizeInfo.OnSetSkin -= SetSkin;
    }

    void SetSkin()
    {
        icon.sprite = RouletteManager.instance.miniRoulettePrizes[currentId].icon;
        SetStars();
    }

    void SetStars()
    {
        for(int i = 0; i < starImages.Count; i++)
        {
            // Turns on the first starAmount images; a starAmount of 2 with three images shows two
            // of them.
            starImages[i].gameObject.SetActive(i < RouletteManager.instance.miniRoulettePrizes[currentId].starAmount);
        }
    }

}
