using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// The fill is current over max: ch 30 and mh 120 give 0.25. An mh of 0 gives an infinite or
    /// NaN fill.
    /// </summary>
    public void showCurrentHealth(float ch,float mh)
    {
      ch = ch / mh;
      this.GetComponent<Image>().fillAmount = ch;
    }

}
