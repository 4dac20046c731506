/*
 * An empty behaviour: it defines no fields and no messages for a frame to call.
 */
using UnityEngine;

public class GSF_GameController : MonoBehaviour
{
}
