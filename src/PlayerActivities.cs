/*
 * Logs the name of any "parking" trigger entered, but only when this object is tagged "firetruck".
 */
using UnityEngine;

public class PlayerActivities : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {

    }


    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("parking") && this.gameObject.CompareTag("firetruck"))
        {

            Debug.Log(other.gameObject.name);
        }


    }


}
