/*
 * At start, activates the stadium and fence whose index matches the level's stadio and hides the
 * others. It then shows each group of targets the level enables.
 */
using System.Collections.Generic;
using UnityEngine;

public class StadioSetter : MonoBehaviour {

    public List<GameObject> stadios;
    public List<GameObject> fences;

    public GameObject dianasInGoal, dianasOutGoal, dianasInMovement;

    public static int currentStadio = 0;

    void Start () {
        currentStadio = LevelManager.GetCurrentLevel().stadio;
        SetSkin();
	}

	public void SetSkin() {
        for (int i = 0; i < stadios.Count; i++) {
            stadios[i].SetActive(i == currentStadio);
            // fences is indexed by the count of stadios, so it needs at least as many entries.
            fences[i].SetActive(i == currentStadio);
        }

        //Cargamos los grupos de dianas
        dianasInGoal.SetActive(LevelManager.GetCurrentLevel().dianasInGoal);

        dianasOutGoal.SetActive(LevelManager.GetCurrentLevel().dianasOutGoal);

        dianasInMovement.SetActive(LevelManager.GetCurrentLevel().dianasInMovement);
    }
}
