using UnityEngine;

public class Rotation : MonoBehaviour {
	// The steering wheel's picture
	public Texture2D touchRectTexture;
}
