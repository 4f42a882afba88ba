/*
 * Keeps at most one effect in fxs active: the one whose index equals the ball's fx value. The ball
 * is the selected one on enable and a quarter second after any item selection changes, or
 * GuiManager.balls[index] when SelectionManager changes ball.
 */
using System.Collections.Generic;
using UnityEngine;

public class FxParticleSetter : MonoBehaviour {

    public List<GameObject> fxs;

    void OnEnable() {
        SetFxSelected();
		ItemInfo.OnChangedItemSelected += SetSkin;
		SelectionManager.OnChangeBall += SetFx;
	}

	void OnDisable() {
		ItemInfo.OnChangedItemSelected -= SetSkin;
		SelectionManager.OnChangeBall -= SetFx;
	}

	public void SetSkin() {
        Invoke("SetFxSelected", 0.25f);
	}

    void SetFxSelected() {
        var id = (int)BallInfo.GetSelected().fx;

        for (int i = 0; i < fxs.Count; i++) {
            fxs[i].SetActive(id == i);
        }
    }

    void SetFx(int index) {
        var id = (int)GuiManager.balls[index].fx;

        for (int i = 0; i < fxs.Count; i++) {
            fxs[i].SetActive(id == i);
        }
    }
}
