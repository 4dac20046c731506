/*
 * Counts IncreaseCount calls, and on exactly the second call hides this object, its HUD and its
 * minimap item.
 */
using UnityEngine;

public class TruckInventory : MonoBehaviour
{
    int count;

    public void IncreaseCount()
    {
        count++;
        if (count == 2)
        {
            gameObject.SetActive(false);
            gameObject.GetComponent<bl_Hud>().Hide();
            gameObject.GetComponent<bl_MiniMapItem>().HideItem();

        }
    }
}
