/*
 * On each enable, activates one random entry of models and deactivates all the others.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomWallModel : MonoBehaviour {

    public List<GameObject> models;

    void OnEnable () {
        int id = Random.Range(0, models.Count);

        for (int i = 0; i < models.Count; i++) {
            models[i].SetActive(id == i);
        }
    }
}
