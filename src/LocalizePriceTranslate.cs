/*
 * Fills a Text with a translated sentence, replacing its placeholder key with the store's
 * localized price for the product mapped from code. The lookup runs on every enable. If the
 * product or its localized data is missing, the text keeps its previous content.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using UnityEngine.SceneManagement;

public class LocalizePriceTranslate : MonoBehaviour
{
    private Text price;
    public PurchaseIds.codes code;
    public int index;
    public string key;
    IAPProduct inapp;

    private void Awake()
    {
        price = GetComponent<Text>();
    }

    private void OnEnable()
    {
        inapp = InAppPurchaseManager.instance.GetProductById(PurchaseIds.GetProductByCode(code).id);

        if (inapp != null)
        {
            var data = InAppPurchasing.GetProductLocalizedData(inapp.Name);

            if (data != null)                            
                price.text = SentencesReader.instance.Translation(index).Replace(key, data.localizedPriceString);
        }

    }
}
