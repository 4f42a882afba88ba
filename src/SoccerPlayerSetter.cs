/*
 * Writes boot and outfit textures into shared materials. It uses the selected items on enable and
 * a quarter second after any item selection changes. When SelectionManager browses, it uses the
 * item at the given index in GuiManager's lists instead.
 */
using UnityEngine;

public class SoccerPlayerSetter : MonoBehaviour {

    public Material bootsMat;
    public Material wearMat;

    void OnEnable() {
        SetSkins();
        ItemInfo.OnChangedItemSelected += SetSkins;
        SelectionManager.OnChangeWear += SetWearSkin;
        SelectionManager.OnChangeBoots += SetBootsSkin;
    }

    void OnDisable() {
        ItemInfo.OnChangedItemSelected -= SetSkins;
        SelectionManager.OnChangeWear -= SetWearSkin;
        SelectionManager.OnChangeBoots -= SetBootsSkin;
    }

    void SetSkins() {
        Invoke("SkinSet", 0.25f);
    }

    void SkinSet() {
        bootsMat.mainTexture = BootInfo.GetSelected().skin;
        wearMat.mainTexture = EquipationInfo.GetSelected().skin;
    }

    void SetBootsSkin(int index) {
        bootsMat.mainTexture = GuiManager.boots[index].skin;
    }

    void SetWearSkin(int index) {
        wearMat.mainTexture = GuiManager.equipations[index].skin;
    }
}
