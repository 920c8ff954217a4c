/*
 * A health pickup. Start sets its amount to 20 plus a random offset and labels it. When a Player
 * or Soldier_walk object enters the trigger, the amount is added to that object's
 * playerDamageControl.playerHP, the pickup's root object is destroyed and the PickupHp sound plays
 * if it is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickUpHpScript : MonoBehaviour {

    public Text txtHP;
    private int packetHP = 20;
	void Start()
	{
        // The integer Random.Range excludes its upper bound, so the amount ends up between 15 and
        // 24.
        packetHP += Random.Range(-5, 5);
        txtHP.text = string.Format(packetHP + "+ HP Packet");
	}
	
	void Update()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
        if (other.tag == "Player" || other.tag == "Soldier_walk")
        {
			other.gameObject.GetComponent<playerDamageControl>().playerHP += packetHP;
			Destroy(transform.root.gameObject);
            if (GameObject.Find("AUDIO/PickupHp"))
			GameObject.Find("AUDIO/PickupHp").GetComponent<AudioSource>().Play();
		}
	}
}
