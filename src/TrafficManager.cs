/*
 * Staggers the start of traffic: each Transform in trafficSet is a group whose children are
 * vehicles, and one coroutine per group switches its vehicles on one by one. Every frame it also
 * spins the children of every vehicle to turn their wheels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficManager : MonoBehaviour
{
    public Transform[] trafficSet;

    void Start()
    {
        for (int i = 0; i < trafficSet.Length; i++)
        {
            StartCoroutine(EnableVehicle(i));
        }
    }

    /// <summary>
    /// The wait comes before each vehicle, so a group of three appears at about 5, 10 and 15
    /// seconds, and all groups count at the same time.
    /// </summary>
    IEnumerator EnableVehicle(int setId)
    {
        int i = 0;
        while (i < trafficSet[setId].transform.childCount)
        {
            yield return new WaitForSeconds(5.0f);
            trafficSet[setId].transform.GetChild(i).GetComponent<SWS.splineMove>().enabled = true;
            trafficSet[setId].transform.GetChild(i).gameObject.SetActive(true);

            i++;
        }
    }

    void Update()
    {
        RotateTires();

    }

    /// <summary>
    /// Walks every group, vehicle and child each frame, so the cost grows with the total number of
    /// wheels.
    /// </summary>
    void RotateTires()
    {
        for (int i = 0; i < trafficSet.Length; i++)
        {
            for (int j = 0; j < trafficSet[i].transform.childCount; j++)
            {
                for (int k = 0; k < trafficSet[i].transform.GetChild(j).transform.childCount; k++)
                {
                    // Turns every child of each vehicle, inactive ones included, about local X.
                    // That is 90 degrees per second.
                    trafficSet[i].transform.GetChild(j).transform.GetChild(k).transform.Rotate(new Vector3(90 * Time.deltaTime,
                                                                                                                                                                  0,
                                                                                                                                                                 0));



                }
            }
        }
    }
}
