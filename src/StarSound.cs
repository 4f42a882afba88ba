/*
 * Plays the good sound for a toggle turned on and the evil sound for one turned off. For a Text
 * label, it plays the good sound whenever the text is not "0".
 */
using UnityEngine;
using UnityEngine.UI;

public class StarSound : MonoBehaviour {
    public AudioSource good;
    public AudioSource evil;

    public void StarOn() {
        good.Play();
    }

    public void StarOff() {
        evil.Play();
    }

    public void PlaySound(Toggle toggle) {
        if (toggle.isOn) {
            StarOn();
        }
        else {
            StarOff();
        }
    }

    public void PlaySound(Text label) {
        if (label.text != "0") {
            StarOn();
        }
    }
}
