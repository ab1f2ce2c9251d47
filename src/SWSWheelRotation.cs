using UnityEngine;

public class SWSWheelRotation : MonoBehaviour
{
    float speed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // rotation.x is a quaternion component between -1 and 1. The spin is therefore about 500
        // degrees per second around local X.
        this.gameObject.transform.Rotate((this.transform.rotation.x + Time.deltaTime * 500),
                                                                                                            0,
                                                                                                           0);
    }
}
