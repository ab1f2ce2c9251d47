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
    /// The fill is current over max: currentHealth 30 and maxHealth 120 give 0.25. A maxHealth of 0
    /// gives an infinite or NaN fill.
    /// </summary>
    public void showCurrentHealth(float currentHealth,float maxHealth)
    {
      this.GetComponent<Image>().fillAmount = currentHealth / maxHealth;
    }

}
