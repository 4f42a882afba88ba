/*
 * Mirrors this component's enabled state onto go, switching it on and off together.
 */
using UnityEngine;

public class SincronizeEnable : MonoBehaviour {

    public GameObject go;

	void OnEnable () {
		if(go != null) {
            go.SetActive(true);
        }
	}

	void OnDisable () {
		if(go != null) {
            go.SetActive(false);
        }
	}
}
