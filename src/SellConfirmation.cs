/*
 * The shop's question before selling an item whose canSell is false (ShopMain.confirmBeforeSellingItem
 * opens it): the OK button sells the shop's itemSelected and hides it, the cancel button only hides it.
 */
using UnityEngine;

public class SellConfirmation : MonoBehaviour
{
    public void ok()
    {
        gameObject.SetActive(false);
        PlayerModel.Instance.shopMain.sellSelectedItem(PlayerModel.Instance.shopMain.itemSelected);
    }

    public void cancel()
    {
        gameObject.SetActive(false);
    }
}
