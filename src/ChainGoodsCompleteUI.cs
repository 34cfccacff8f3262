/*
 * Fills the completed marker's message label from a localized string id.
 */
using UnityEngine;

public class ChainGoodsCompleteUI : MonoBehaviour 
{
    [SerializeField]
    UILabel label_NotiMessage;

    public void Setup()
    {
        UIUtil.SetLabel(label_NotiMessage, 936334);
    }
}
