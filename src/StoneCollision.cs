/*
 * Runs a 3.5-second timer while this object stays inside a layer-18 trigger. When the timer
 * finishes and the tag is "StoneDone", it reports a task complete. On level 6 it also increments
 * the touching object's TruckInventory. Leaving the layer-18 trigger, or touching layer 19,
 * cancels the timer and shows the icon again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class StoneCollision : MonoBehaviour
{
    public SpriteRenderer Icon;
    /// <summary>
    /// Set while CompleteTask is pending, so that OnTriggerStay, which is called every physics
    /// step, starts only one timer.
    /// </summary>
    bool trigger = false;
    public PlayerSwitcher player;

    // Start is called before the first frame update
    void Start()
    {
        Icon = gameObject.GetComponentInChildren<SpriteRenderer>();
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.layer == 18)
        {
            if (!trigger)
            {
                Debug.Log("Helllo");
                trigger = true;
                StartCoroutine(CompleteTask(col.gameObject));
            }
            Icon.enabled = false;
        }
        if (col.gameObject.layer == 19)
        {
            // Contact with layer 19 resets the tag to "Stone" and cancels any pending timer.
            gameObject.tag = "Stone";
            StopAllCoroutines();
            trigger = false;
            Icon.enabled = true;
        }

    }

    IEnumerator CompleteTask(GameObject go)
    {
  
        yield return new WaitForSeconds(3.5f);
        trigger = false;
        Debug.Log("Complete ho gya hai task");
        if (gameObject.tag == "StoneDone")
        {
            GameManager.Instance.TaskComplete();
            // This removes only this component, and the removal is deferred, so the level-6 checks
            // below still run in this call.
            Destroy(this);
            if (GameManager.Instance.CurrentLevel == 6)
            {
                go.GetComponent<TruckInventory>().IncreaseCount();
                if (GameManager.Instance.Objectives == 2)
                {
                    player.SwitchPlayer(0);
                }

            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == 19)
        {
            gameObject.tag = "Stone";
            StopAllCoroutines();
            trigger = false;
            Icon.enabled = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.layer == 18)
        {
            StopAllCoroutines();
            trigger = false;
            Icon.enabled = true;
        }

    }
}
