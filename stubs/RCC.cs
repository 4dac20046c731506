// Stand-in for the car controller asset: the vehicle's control switch and the camera that follows it.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
}

public class RCC_Camera : MonoBehaviour
{
    public float distance;
    public float height;
    public GameObject playerCar;

    public void SetPlayerCar(GameObject car) => playerCar = car;
}

public class RCC_CameraOrbit : MonoBehaviour
{
    public Transform target;
}
