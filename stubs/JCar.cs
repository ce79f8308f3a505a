// Stand-ins for the third-party car-physics scripts, which carTrigger only switches off.
using UnityEngine;

public class JCar : MonoBehaviour {}

public class JControlledCar : MonoBehaviour {}
