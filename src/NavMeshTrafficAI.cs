/*
 * Drives one traffic vehicle around a closed loop of waypoints with a NavMeshAgent. Start collects
 * the waypoints from the children of wpp, places the vehicle on waypoints[spawnIndex] and heads
 * for the next one. Update advances the target as each waypoint is reached and wraps back to the
 * first. Trigger contact with another "Traffic" object can pause the agent and the wheel spinners,
 * under a static flag shared by every vehicle.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavMeshTrafficAI : MonoBehaviour
{
    public GameObject[] waypoints;
    public GameObject wpp;
    public int spawnIndex;
    public int nextWayPointIndex;
    NavMeshAgent agent;
    /// <summary>
    /// Static, so one value is shared by all traffic vehicles, and OnTriggerExit on any of them
    /// clears it for all.
    /// </summary>
    static bool isStopedByCharacter = false;


    void Start()
    {
        // waypoints must already be sized in the inspector to hold at least wpp's child count;
        // child order sets the route order.
        for(int i = 0; i < wpp.transform.childCount; i++)
        {
            waypoints[i] = wpp.transform.GetChild(i).gameObject;
        }

        this.transform.position = waypoints[spawnIndex].transform.position;
        agent = this.gameObject.GetComponent<NavMeshAgent>();

        agent.enabled = true;
        nextWayPointIndex = spawnIndex + 1;
        agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (nextWayPointIndex < waypoints.Length)
        {
            float distance = Vector3.Distance(waypoints[nextWayPointIndex].transform.position, this.transform.position);


            // Within 3 units counts as arrived and the target moves on; once the index passes the
            // end, the else branch restarts the route at waypoint 0 on the following frame.
            if (distance <= 3f)
            {
                nextWayPointIndex++;

                if (nextWayPointIndex < waypoints.Length)
                {

                    agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
                }


            }
        }
        else
        {
            nextWayPointIndex = 0;
            agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
        }






    }

    void OnTriggerEnter(Collider other)
    {
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Traffic"))
        {
            if (isStopedByCharacter)
            {
                this.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                SWSWheelRotation[] wheelRotations = this.GetComponentsInChildren<SWSWheelRotation>();
                foreach (SWSWheelRotation wheelRotation in wheelRotations)
                {
                    wheelRotation.enabled = false;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Traffic"))
        {
            this.gameObject.GetComponent<NavMeshAgent>().enabled = true;
            agent.SetDestination(waypoints[nextWayPointIndex].transform.position);

            isStopedByCharacter = false;

            SWSWheelRotation[] wheelRotations = this.GetComponentsInChildren<SWSWheelRotation>();
            foreach (SWSWheelRotation wheelRotation in wheelRotations)
            {
                wheelRotation.enabled = true;
            }

        }
    }
}
