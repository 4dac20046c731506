/*
 * Ends a parking task: when a layer-20 collider enters this trigger, its HUD and minimap marker
 * hide, the car stops taking input and this spot deactivates.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingCollision : MonoBehaviour
{
    public PlayerSwitcher player;
	void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.layer == 20)
        {
            gameObject.GetComponent<bl_Hud>().Hide();
            gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            GameManager.Instance.TaskComplete();
            col.gameObject.GetComponentInParent<RCC_CarControllerV3>().canControl = false;
            gameObject.SetActive(false);
            // On level 6, control then passes to truck index 1.
            if (GameManager.Instance.CurrentLevel == 6)
            {
                player.SwitchPlayer(1);
            }

        }
    }
    
}
