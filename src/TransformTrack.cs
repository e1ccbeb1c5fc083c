/*
 * Every frame, copies one transform's position and another's rotation onto follower transforms, in
 * world or local space. Each axis is multiplied by a flag vector, so it can be kept, dropped or
 * scaled. Position and rotation tracking run independently, and each one skips the frame when
 * either of its transforms is unset.
 */
using UnityEngine;

public class TransformTrack : MonoBehaviour {
	public Vector3 tempValue;

	public Transform targetTrackPositionTransform;
	public Transform currentPositionTransform;


	public Vector3 targetPositionValue;
	public bool trackPositionUseLocalSpace;

	public Transform targetTrackRotationTransform;
	public Transform currentRotationTransform;


	public Vector3 targetRotaitionValue;
	public bool trackRotationUseLocalSpace;

	[SerializeField]
	public Vector3 trackPositionFlag = Vector3.one;
	[SerializeField]
	public Vector3 trackRotationFlag = Vector3.one;

	// Use this for initialization
	public void Reset () {
		currentPositionTransform = transform;
		currentRotationTransform = transform;
	}
	
	// Update is called once per frame
	public void Update () {
		if (currentPositionTransform != null && targetTrackPositionTransform != null) {
			if (trackPositionUseLocalSpace) {
				tempValue = targetTrackPositionTransform.localPosition;

				// A flag of 0 zeroes that axis instead of keeping the follower's own value; e.g.
				// source (3,4,5) with flags (1,0,1) gives (3,0,5).
				targetPositionValue.x = tempValue.x * trackPositionFlag.x;
				targetPositionValue.y = tempValue.y * trackPositionFlag.y;
				targetPositionValue.z = tempValue.z * trackPositionFlag.z;

				currentPositionTransform.localPosition = targetPositionValue;
			} else {
				tempValue = targetTrackPositionTransform.position;

				targetPositionValue.x = tempValue.x * trackPositionFlag.x;
				targetPositionValue.y = tempValue.y * trackPositionFlag.y;
				targetPositionValue.z = tempValue.z * trackPositionFlag.z;

				currentPositionTransform.position = targetPositionValue;
			}
		}

		if (currentRotationTransform != null && targetTrackRotationTransform != null) {
			if (trackRotationUseLocalSpace) {
				tempValue = targetTrackRotationTransform.localRotation.eulerAngles;

				// Euler angles arrive in the 0 to 360 range, so a fractional flag scales from that
				// range; e.g. 350 times 0.5 gives 175.
				targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
				targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
				targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;

				currentRotationTransform.localRotation = Quaternion.Euler (targetRotaitionValue);
			} else {
				tempValue = targetTrackRotationTransform.rotation.eulerAngles;

				targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
				targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
				targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;

				currentRotationTransform.rotation = Quaternion.Euler (targetRotaitionValue);
			}
		}
	}
}
