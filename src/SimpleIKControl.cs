/*
 * Drives inverse kinematics for the hands and feet of the Animator on this object. Each IK pass,
 * it applies the inspector weights for all four limbs and moves each limb toward its target
 * Transform, when one is assigned. Turning IK_ON off zeroes every weight instead. The public
 * setters swap targets at runtime, and the next IK pass picks them up.
 */
using UnityEngine;

[RequireComponent (typeof(Animator))]

public class SimpleIKControl : MonoBehaviour {
	
	/// <summary>
	/// Cached in Start. OnAnimatorIK does nothing while it is still null.
	/// </summary>
	private Animator animator;
	
	public bool IK_ON = true;
	
	/// <summary>
	/// Rotation weights default to 0, so limbs follow only target positions until these are raised.
	/// </summary>
	[Range(0, 1)]
	public float leftHandRotWeight = 0.0f;
	[Range(0, 1)]
	public float rightHandRotWeight = 0.0f;
	[Range(0, 1)]
	public float leftFootRotWeight =  0.0f;
	[Range(0, 1)]
	public float rightFootRotWeight = 0.0f;
	
	public Transform leftHandIKPos;
	public Transform rightHandIKPos;
	public Transform leftFootIKPos;
	public Transform rightFootIKPos;
	
	/// <summary>
	/// Position weights blend between the animated pose and the target: 0.5 puts the hand halfway
	/// between the two.
	/// </summary>
	[Range(0, 1)]
	public float leftHandPosWeight = 1f;
	[Range(0, 1)]
	public float rightHandPosWeight = 1f;
	[Range(0, 1)]
	public float leftFootPosWeight = 1f;
	[Range(0, 1)]
	public float rightFootPosWeight = 1f;


	void Start () 
	{
		animator = GetComponent<Animator>();
	}
	
	//a callback for calculating IK
	void OnAnimatorIK()
	{
		// Unity calls OnAnimatorIK only for layers with IK Pass enabled, after the animation pose
		// is evaluated each frame.
		if(animator) {
			if (IK_ON)
			{
				// Set the left hand target position and rotation, if one has been assigned
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftHandPosWeight);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftHandRotWeight);
				if(leftHandIKPos != null) 
				{
					animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandIKPos.position);
					animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandIKPos.rotation);
				}
				
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandPosWeight);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, rightHandRotWeight);
				if(rightHandIKPos != null) 
				{
					animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandIKPos.position);
					animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandIKPos.rotation);
				}
				
				animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, leftFootPosWeight);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, leftFootRotWeight);
				if(leftFootIKPos != null) 
				{
					animator.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootIKPos.position);
					animator.SetIKRotation(AvatarIKGoal.LeftFoot, leftFootIKPos.rotation);
				}
				
				animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, rightFootPosWeight);
				animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, rightFootRotWeight);
				if(rightFootIKPos != null)
				{
					animator.SetIKPosition(AvatarIKGoal.RightFoot, rightFootIKPos.position);
					animator.SetIKRotation(AvatarIKGoal.RightFoot, rightFootIKPos.rotation);
				}
			}
			else
			{
				// Zeroing every weight lets the plain animation play without any IK blending, even
				// if targets remain assigned.
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
				animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 0);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 0);
				animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 0);
			}
		}
	}
	
	/// <summary>
	/// The new target takes effect on the next OnAnimatorIK call. Passing null stops updating that
	/// limb's goal, but its weights still apply.
	/// </summary>
	public void SetLeftHandIKTransform(Transform t){
		leftHandIKPos = t;
	}

	public void SetRightHandIKTransform(Transform t){
		rightHandIKPos = t;
	}

	public void SetLeftFootIKTransform(Transform t){
		leftFootIKPos = t;
	}
	
	public void SetRightFootIKTransform(Transform t){
		rightFootIKPos = t;
	}
}
