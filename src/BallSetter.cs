/*
 * Applies ball textures to a list of materials: the first material gets the plain skin and every
 * later one the HD skin. The selected ball is applied 0.25 seconds after enable or an item
 * selection change, while a preview index from SelectionManager is applied at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallSetter : MonoBehaviour
{
	public 	List<Material> 	mats	   = null;


	void OnEnable ()
	{
		SetSkin ();
		ItemInfo.OnChangedItemSelected += SetSkin;
        SelectionManager.OnChangeBall += SetBallSkin;
    }

	void OnDisable ()
	{
		ItemInfo.OnChangedItemSelected -= SetSkin;
        SelectionManager.OnChangeBall -= SetBallSkin;
    }

	public void SetSkin ()
	{
		Invoke ("SkinSet", 0.25f);
	}

	private void SkinSet()
	{
		for (int i = 0; i < mats.Count; i++) 
		{
			mats [i].mainTexture = i > 0 ? BallInfo.GetSelected ().skinHD : BallInfo.GetSelected ().skin;
		}
	}

    public void SetBallSkin (int index)
    {
        for (int i = 0; i < mats.Count; i++)
        {
            mats[i].mainTexture = i > 0 ? GuiManager.balls[index].skinHD : GuiManager.balls[index].skin;
        }
    }
}
