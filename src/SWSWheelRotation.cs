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
        // About 500 degrees per second around local X.
        this.gameObject.transform.Rotate((Time.deltaTime * 500),
                                                                                                            0,
                                                                                                           0);
    }
}
