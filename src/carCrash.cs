/*
 * Detects crashes and carrying: touching "Environment" shows the crash effect and sets GameOver to
 * "carcrash" half a second later, while touching a Player-tagged collider parents this object
 * under that player's third child.
 */
using UnityEngine;
using System.Collections;

public class carCrash : MonoBehaviour {
	public Transform carsParent;
	public Transform crashEffect;
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}


	void  OnTriggerEnter ( Collider other  ){
		if (other.name== "Environment") {
			StartCoroutine(wait ());
			crashEffect.gameObject.SetActive(true);
		}
		else if (other.tag == "Player") {
			transform.parent = other.transform.GetChild(2);
		}
	}
	
	void  OnTriggerStay ( Collider other  ){
		if (other.tag == "Player") {
			transform.parent = other.transform.GetChild(2);
		}
	}
	
	void  OnTriggerExit ( Collider other  ){
		if (other.tag == "Player") {
			// Leaving the player restores carsParent as parent, so this object stops following the
			// player.
			transform.parent = carsParent;
		}
	}

	IEnumerator wait(){
		yield return new WaitForSeconds(0.5f);
		PlayerPrefs.SetString("GameOver","carcrash");
		}
}
