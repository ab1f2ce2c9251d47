/*
 * Replaces the Animator's root motion: each move step pushes the object along world Z by the
 * "Running" parameter times frame time.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RootMotionScript : MonoBehaviour {

	void OnAnimatorMove() {
		Animator animator = GetComponent<Animator>();
		if (animator) {
			Vector3 newPosition = transform.position;
			 newPosition.z += animator.GetFloat("Running") * Time.deltaTime;
			transform.position = newPosition; 
		}
	}
}
