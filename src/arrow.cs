using UnityEngine;

public class arrow : MonoBehaviour {
	// Where the arrow points
	public Transform goal;
}
