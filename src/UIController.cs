using UnityEngine;

public class UIController : MonoBehaviour {

	// Hands the controls back to the car
	public void ChangeControll (){
		PlayerPrefs.SetString("controls","car");
	}
}
