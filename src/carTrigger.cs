using UnityEngine;
using System.Collections;

public class carTrigger : MonoBehaviour {
	// The player with car & ship
	public Transform player;
	// The parent of cars
	public Transform cars;
	// The parent of all cameras
	public Transform carCams;
	public Transform bridges;
	public Transform changeController;
	public Transform steering;
	public Texture2D sterrShip;
	public Texture2D sterrCar;
	public Transform triggerFor; //cube1-Cube2
	public Transform nextObject; //Trigger of next trigger or drive ship!
	public Transform nextTrigger;//the next trigger for ship
	public Transform[] shipControls;
	public Transform[] carControls;
	public Transform destinations;//arrow1-arrow2..(first);
	public Transform cnCam;



	//
	void  Start (){}
	
	// Update is called once per frame
	void  Update (){}
	
	/// <summary>
	/// The hand-off fires only if triggerFor stays inside for 4 seconds; leaving earlier cancels
	/// it.
	/// </summary>
	void  OnTriggerEnter ( Collider other  ){
		// Player here, to wait
		if (other.name == triggerFor.name) {
			Invoke("wait",4f);
		}
	}
	
	void  OnTriggerExit ( Collider other  ){
		if (other.name == triggerFor.name) {
		CancelInvoke("wait");
		}
	}

	/// <summary>
	/// With no nextObject this is the last trigger and reports a win.
	/// </summary>
	void wait(){
		if (nextObject != null) {
			// Set Arrow to initial destinations
			if (transform.parent.parent.name == "Initial Destinations"){
				for (int i=0; i<carCams.childCount; i++) {
					if (carCams.GetChild(i).gameObject.activeInHierarchy){
						// Active car camera names must parse as integers; the number picks the
						// matching child of destinations.
						triggerFor.GetChild(2).gameObject.GetComponent<arrow>().goal = destinations.GetChild(int.Parse(carCams.GetChild(i).name));
					}
				}}
			// All car cameras are turned off before nextObject is turned on, so only the next
			// camera stays active.
			for (int i=0; i<carCams.childCount; i++) {
				carCams.GetChild(i).gameObject.SetActive(false);
			}
			// What is the next object for camera?
			nextObject.gameObject.SetActive(true);
			if (nextTrigger!= null)
				nextTrigger.gameObject.SetActive(true);

			// Next object is the Main Camera, means Ship here;
			if (nextObject.name == "Main Camera") {



				// In Level1 the parent and cnCam child 19 are removed 5 seconds later by Destroy;
				// in other levels the parent is removed right away.
				if (Application.loadedLevelName=="Level1"){
					cnCam.GetChild(19).gameObject.SetActive(true);
					StartCoroutine(Destroy());
					}
				// Reset Codes
				PlayerPrefs.SetFloat("xaxis",0);
				PlayerPrefs.SetFloat("yaxis",0);
				// Deactivate Car Controller
				for (int i=0;i<cars.childCount;i++){
					// Kinematic and without gravity, the cars stop being simulated and can be
					// carried by the ship.
					cars.GetChild(i).rigidbody.isKinematic = true;
					cars.GetChild(i).rigidbody.useGravity = false;
					cars.GetChild(i).GetComponent<JControlledCar>().enabled = false;
					cars.GetChild(i).GetComponent<JCar>().enabled = false;
					cars.GetChild(i).audio.Stop();
				}
				// Lifts the cars 0.3 units.
				cars.position = new Vector3(cars.position.x,cars.position.y+0.3f,cars.position.z);
				// Activate Ship Controller
				for (int i=0;i< shipControls.Length;i++){
					shipControls[i].gameObject.SetActive(true);
				}
				// Activate Ship Arrow for next destination
				PlayerPrefs.SetString("controls","ship");
				for (int i=0;i<carControls.Length;i++){
					carControls[i].gameObject.SetActive(false);
				}

				// The ship arrow now points at the next trigger.
				player.GetChild(1).GetComponent<arrow>().goal = nextTrigger;
				player.rigidbody.isKinematic = false;

				steering.gameObject.GetComponent<Rotation>().touchRectTexture = sterrShip;

				// Deactivate the bridges
				for (int i=0;i<bridges.childCount;i++){
					bridges.GetChild(i).gameObject.SetActive(false);}

				GameObject.Find("CNControlCamera").GetComponent<touchrace>().play = true;

			}
			// Next object isnt ship, the controller too
			else {
				changeController.gameObject.GetComponent<UIController>().ChangeControll();
				
			}
			// Close things used!
			if (Application.loadedLevelName!="Level1")
			Destroy(transform.parent.gameObject);

		} else {
			PlayerPrefs.SetString("GameOver","Win");
			}
	}

	IEnumerator Destroy(){
		yield return new WaitForSeconds(5);
		Destroy(cnCam.GetChild(19).gameObject);
		Destroy(transform.parent.gameObject);
		}

}
