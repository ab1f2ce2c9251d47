/*
 * Damages "enemyvehicle" objects that collide with this car by lowering a health bar fill stored
 * on the enemy. Each hit spawns a short-lived hit effect, and once the bar reads zero or less the
 * enemy is hidden from the minimap and deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoliceCarActivity : MonoBehaviour
{

    public GameObject hitparticle;
    public GameObject explosion;
    float enemycarhealth;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("enemyvehicle"))
        {

			enemycarhealth = other.gameObject.transform.GetChild(0).transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount;
 
			// Each hit takes 0.3 off a full bar of 1, leaving 0.7, 0.4, 0.1 and then below zero,
			// so the fifth hit is the one that finds it at or under 0 and removes the car.
			if (enemycarhealth <= 0)
			{

				GameObject exp = Instantiate(explosion, other.gameObject.transform.position, Quaternion.identity);

				other.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
				other.gameObject.SetActive(false);

				GamePlaymanager._instance.StartCoroutine("checkNextActivityForLevelComplete");
				Destroy(exp, 2.0f);
			}
			enemycarhealth = enemycarhealth-0.3f;

			other.gameObject.transform.GetChild (0).transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount = enemycarhealth;


            GameObject hitEffect = Instantiate(hitparticle, other.contacts[0].point, Quaternion.identity);
            Destroy(hitEffect, 0.3f);


        }


    }

}
