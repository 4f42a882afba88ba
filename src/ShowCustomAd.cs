/*
 * Shows an interstitial each time it is enabled, until a count shared by all instances reaches
 * this component's times limit.
 */
using UnityEngine;

public class ShowCustomAd : MonoBehaviour
{
	public AdmanReader.networks network = AdmanReader.networks.adsKraken;
	public bool ignoreWait = true;

	public static int showed = 0;

	public int times = 1;

	void OnEnable()
	{
		ShowAd();
	}

	void ShowAd ()
	{
		if(showed >= times)
			return;

		Adman.instance.ShowInterstitial(network,ignoreWait);

		showed++;
	}
		
	
}
