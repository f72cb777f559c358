/*
 * Forces world rotation to identity every frame, cancelling any parent rotation.
 */
using UnityEngine;

public class RotateFixed : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
        transform.rotation = Quaternion.Euler(Vector3.zero);
	}
}
