/*
 * Holds only the play flag, which CarToShip expects to be set.
 */
using UnityEngine;

public class touchrace : MonoBehaviour {
	public bool play;
}
