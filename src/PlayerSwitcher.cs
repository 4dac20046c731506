/*
 * Moves player control from the excavator to one truck. It enables that truck, disables the
 * excavator and its controls, makes the truck respond to physics, and points the camera and
 * minimap at it.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class PlayerSwitcher : MonoBehaviour
{
	public GSF_GameController gsf;
	public RCC_CarControllerV3[] Trucks;
	public GameObject[] TruckObj;
	public GameObject ExcavatorControls;
	public RCC_CarControllerV3 Excavator;

	/// <summary>
	/// index must be a valid position in Trucks.
	/// </summary>
	public void SwitchPlayer(int index)
	{
		Trucks[index].canControl = true;
		Excavator.canControl = false;
	    ExcavatorControls.SetActive(false);
		// Clearing isKinematic lets physics move the truck so it can drive.
		Trucks[index].gameObject.GetComponent<Rigidbody>().isKinematic = false;
		GameObject.FindGameObjectWithTag ("Camera").GetComponent<RCC_Camera>().SetPlayerCar(Trucks[index].gameObject);
		GameObject.FindGameObjectWithTag ("Camera").GetComponent<RCC_Camera>().distance = 7.65f;
		GameObject.FindGameObjectWithTag ("Camera").GetComponent<RCC_Camera>().height = 4.5f;
		GameObject.FindGameObjectWithTag("Camera").GetComponent<RCC_Camera>().enabled = true;
		// The chase camera takes over with orbit mode off, though the orbit target still follows
		// the truck.
		GameObject.FindGameObjectWithTag ("Camera").GetComponent<RCC_CameraOrbit>().enabled = false;
        GameObject.FindGameObjectWithTag ("Camera").GetComponent<RCC_CameraOrbit>().target = Trucks[index].gameObject.transform;

        GameObject.FindGameObjectWithTag("MiniMap").GetComponent<bl_MiniMap>().m_Target = Trucks[index].gameObject;

    }
}
