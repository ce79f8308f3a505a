using UnityEngine;

/// <summary>
/// Places the children of levels evenly on a ring around this object and spins the ring by the
/// "xaxis" value each frame.
/// </summary>
public class NewLevelSelection : MonoBehaviour {

	public Transform levels;
	public float radius;
	public Transform  camera;

	static float ang;
	float yRotation ;

	
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetFloat("xaxis",0);


		// Starts at 360 so NextPointOnCircle steps down from there; ang is static, so a second instance
		// would continue from where the first stopped.
		ang = 360;
		levels.parent = transform;

		Vector3 center = transform.position;

		for (int i=0;i<levels.childCount;i++){

			levels.GetChild(i).position = NextPointOnCircle ( center, radius );
			levels.GetChild(i).eulerAngles = new Vector3(0,180,0);
	
		}
	
	}
	
	// Update is called once per frame
	void Update () {

		// "xaxis" is added every frame, so it acts as a rotation speed in degrees per frame, not
		// an absolute angle; Start zeroes it so the ring begins at rest.
		yRotation += PlayerPrefs.GetFloat("xaxis");

		transform.eulerAngles = new Vector3(0,yRotation,0);
		for (int i=0;i<levels.childCount;i++){

			// LookAt points the forward axis at the camera; adding 180 on y turns the face toward
			// it.
			levels.GetChild(i).LookAt(camera);
			levels.GetChild(i).eulerAngles = new Vector3(levels.GetChild(i).eulerAngles.x,
			                                           levels.GetChild(i).eulerAngles.y+180,
			                                           levels.GetChild(i).eulerAngles.z);
		}


	}


	/// <summary>
	/// Each call moves ang down by 360 / childCount degrees, e.g. 4 children put them at 270, 180,
	/// 90 and 0.
	/// </summary>
	Vector3 NextPointOnCircle ( Vector3 center ,  float radius  ){

 
		ang-= 360f / levels.childCount ;

		Vector3 pos;

		pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
		pos.y = center.y ;
		pos.z = center.z + radius * Mathf.Cos(ang * Mathf.Deg2Rad);


		
		return pos;
	}
}
