/*
 * One garage list of shop items; ShowItem refreshes the owned mark of each item.
 */
using UnityEngine;

public class ItemsCollect : MonoBehaviour
{
    public ShopItem[] carItems;

    public void ShowItem()
    {
        for (int i = 0; i < carItems.Length; i++)
        {
            carItems[i].ShowMark();
        }
    }
}
