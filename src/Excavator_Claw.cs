using UnityEngine;

public class Excavator_Claw : MonoBehaviour
{
    // The log the claw holds.
    public GameObject TreeLog;
}
