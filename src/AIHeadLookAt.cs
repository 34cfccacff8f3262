/*
 * Points the animated character's head at TargetPos in each IK pass, blended by Weight, default
 * 0.3, once Start has cached the Animator.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AIHeadLookAt : MonoBehaviour {

	public Vector3 TargetPos {
		get; set;
	}

	Animator animator;

	void Start() {
		animator = GetComponent<Animator>();
	}

	float Weight = 0.3f;

	public void SetWeight(float fWeight) {
		Weight = fWeight;
	}

	// Callback for setting up animation IK (inverse kinematics).
	public void OnAnimatorIK(int layerIndex) {
		if (animator != null) {
			animator.SetLookAtPosition(TargetPos);

			animator.SetLookAtWeight(Weight);
		}
	}
}
