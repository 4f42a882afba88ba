/*
 * Shows one randomly chosen target from dianas and hides the rest, on enable and again at each new
 * turn. The integer Random.Range yields an index from 0 to Count - 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomDiana : MonoBehaviour {

    public List<GameObject> dianas;

    void OnEnable () {
        SetRandomDiana();
        Shoot.EventDidPrepareNewTurn += SetRandomDiana;
    }

    void OnDisable()
    {
        Shoot.EventDidPrepareNewTurn -= SetRandomDiana;
    }

    void SetRandomDiana()
    {
        foreach (var item in dianas)
        {
            item.SetActive(false);
        }

        int id = Random.Range(0, dianas.Count);

        dianas[id].SetActive(true);
    }
}
