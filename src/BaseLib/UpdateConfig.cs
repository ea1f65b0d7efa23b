/*
 * On start, finds the PriceTip image and its PriceNum text child and adjusts both from two
 * AndroidCaller flags. When ShowTipHD_Function returns 1, their alpha is halved; when
 * ShowTip_Function returns 0, they are hidden. Each flag is queried again for each element.
 */
using UnityEngine;
using UnityEngine.UI;
using BaseLib;
namespace BaseLib
{
    public class UpdateConfig : MonoBehaviour
    {
        private Image priceTip;
        private Text priceNum;

        void Start()
        {
            priceTip = transform.Find("PriceTip").GetComponent<Image>();
            priceNum = transform.Find("PriceTip/PriceNum").GetComponent<Text>();
            if (null != priceNum)
            {
                if (AndroidCaller.Instance.ShowTipHD_Function() == 1)
                {
                    // Only alpha changes, and RGB is kept; for example, alpha 1 becomes 0.5.
                    priceNum.color = new Color(priceNum.color.r, priceNum.color.g, priceNum.color.b, priceNum.color.a / 2.0f);
                }
                if (AndroidCaller.Instance.ShowTip_Function() == 0)
                {
                    priceNum.gameObject.SetActive(false);
                }
            }
            if (null != priceTip)
            {
                if (AndroidCaller.Instance.ShowTipHD_Function() == 1)
                {
                    priceTip.color = new Color(priceTip.color.r, priceTip.color.g, priceTip.color.b, priceTip.color.a / 2.0f);
                }
                if (AndroidCaller.Instance.ShowTip_Function() == 0)
                {
                    priceTip.gameObject.SetActive(false);
                }
            }
        }
        void Update()
        {

        }
    }
}
