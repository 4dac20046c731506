/*
 * Replaces this object with StonePrefab, which takes over its position and rotation. It then hides
 * this object, its HUD and its minimap item, and counts a task complete.
 */
using UnityEngine;

public class StoneDestroy : MonoBehaviour
{
    public GameObject StonePrefab;
    

    public void GenerateStone()
    {
        StonePrefab.transform.position = gameObject.transform.position;
        StonePrefab.transform.rotation = gameObject.transform.rotation;
        gameObject.SetActive(false);
        gameObject.GetComponent<bl_Hud>().Hide();
        gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        StonePrefab.SetActive(true);
        GameManager.Instance.TaskComplete();
    }
}
