using UnityEngine;

/// <summary>
/// On the fire truck and the ambulance. While enabled, entering a "parking" trigger parks the vehicle
/// (undone by GamePlaymanager.checkNextActivityForLevelComplete) and starts the activity: the fire truck
/// sprays, which LevelsManager.Update carries on, and the ambulance picks the patient up.
/// </summary>
public class FourWheelParking : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        // The engine sends trigger messages to disabled scripts too, so a parked vehicle checks it here.
        if (!enabled || !other.CompareTag("parking"))
            return;

        enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<RCC_CarControllerV3>().enabled = false;

        if (gameObject == GamePlaymanager._instance.fireTruck)
        {
            GamePlaymanager._instance.waterSpray.SetActive(true);
            GamePlaymanager._instance.isfirefighting = true;
            SoundManager.instance.playWaterSpraySound();
        }
        else
        {
            GamePlaymanager._instance.pickPatient = true;
            SoundManager.instance.playPickUpSound();
            GamePlaymanager._instance.StartCoroutine("checkNextActivityForLevelComplete");
        }
    }
}
