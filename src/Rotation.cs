/*
 * Points the object along its rigidbody velocity each frame, but only after it leaves a collision
 * and before it touches another.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	private bool _rotate;
	private void Update(){
		Vector3 rbVel = GetComponent<Rigidbody> ().velocity;
		if(_rotate){
			transform.rotation = Quaternion.LookRotation(rbVel);
		}
	}

	private void OnCollisionEnter(Collision other){
		_rotate = false;
	}

	private void OnCollisionExit(Collision other){
		_rotate = true;
	}
}
