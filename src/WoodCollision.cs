/*
 * While this object is inside a layer-18 trigger, it clears its tag, hides the icon and reports
 * one task complete. On exit it restores the "Tree" tag and the icon.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class WoodCollision : MonoBehaviour
{
    public SpriteRenderer Icon;
    bool trigger = false;
    // Start is called before the first frame update
    void Start()
    {
        Icon = gameObject.GetComponentInChildren<SpriteRenderer>();
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.layer == 18)
        {
            gameObject.tag = "Untagged";
            Icon.enabled = false;

            if (!trigger)
            {
                Debug.Log("Helllo");
                // The flag is never reset, so TaskComplete fires once per object even if it leaves
                // and re-enters.
                trigger = true;

                GameManager.Instance.TaskComplete();
            }
        }
    }

    void OnTriggerExit(Collider col)
    {

        if (col.gameObject.layer == 18)
        {
            gameObject.tag = "Tree";
            Icon.enabled = true;

        }
        if (col.gameObject.CompareTag("Claw"))
        {
            col.gameObject.GetComponent<Excavator_Claw>().TreeLog = null;
        }
    }
}
