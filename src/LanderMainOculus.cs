using UnityEngine;

public partial class LanderMain
{
	/// <summary>
	/// VR view: the follow camera sits lower and closer than on the desktop. The mode is saved, and
	/// the cursor is locked.
	/// </summary>
	public virtual void OculusOn()
	{
		vrController.active = true;
		((Camera)camMainObject.GetComponent(typeof(Camera))).enabled = false;
		CameraFollower.cameraTargetOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraDistance = 3.6f;
		PlayerPrefs.SetInt("oculusMode", 1);
		Screen.lockCursor = true;
		Screen.showCursor = false;
	}

	public virtual void OculusOff()
	{
		vrController.active = false;
		((Camera)camMainObject.GetComponent(typeof(Camera))).enabled = true;
		CameraFollower.cameraTargetOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraOffset = new Vector3(0, 3.5f, 0);
		CameraFollower.cameraDistance = 5.05f;
		PlayerPrefs.SetInt("oculusMode", 0);
		Screen.lockCursor = false;
		Screen.showCursor = false;
	}
}
