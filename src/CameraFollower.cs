using System;
using UnityEngine;

/// <summary>
/// On the main camera. Each frame it puts the camera cameraDistance behind its target, raised by
/// cameraOffset, looking at the target's position plus cameraTargetOffset. The level scripts set the
/// offsets for the VR or desktop view.
/// </summary>
[Serializable]
public class CameraFollower : MonoBehaviour
{
	[NonSerialized]
	public static Vector3 cameraTargetOffset = new Vector3(0, 2.03f, 0);

	[NonSerialized]
	public static Vector3 cameraOffset = new Vector3(0, 3.5f, 0);

	[NonSerialized]
	public static float cameraDistance = 5.05f;

	public Transform target;

	public virtual void LateUpdate()
	{
		if (!target)
			return;
		transform.position = target.position - target.forward * cameraDistance + cameraOffset;
		transform.LookAt(target.position + cameraTargetOffset);
	}
}
