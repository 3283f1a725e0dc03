/*
 * Turns the object from the cross-platform Mouse X and Mouse Y axes, as yaw and pitch, yaw only or
 * pitch only depending on axes; MouseLock hides and locks the cursor together.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY = 0, 
		MouseX = 1,
		MouseY = 2,
	}
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15.0f;
	public float sensitivityY = 15.0f;
	public float minimumX = -360.0f;
	public float maximumX = 360.0f;
	public float minimumY = -60.0f;
	public float maximumY = 60.0f;
	/// <summary>
	/// Pitch is kept here instead of being read back from localEulerAngles, which returns 0 to 360,
	/// so a tilt of -10 would read 350 and break the clamp.
	/// </summary>
	float rotationY;
	
	
	void Update()
	{

        if (axes == RotationAxes.MouseXAndY)
		{

            float rotationX = transform.localEulerAngles.y + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse X") * sensitivityX;
            rotationY += UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			// Pitch is negated so a positive Mouse Y tilts up. With sensitivity 15 and input 5,
			// rotationY 75 is clamped to 60, giving x -60.
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
		else if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(0, UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse X") * sensitivityX, 0);
		}
		else
		{
            rotationY += UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}

public static class MouseLock
{
	public static bool MouseLocked
	{
		get
		{
			// Returns only the stored flag, so cursor changes made elsewhere are not reflected.
			return mouseLocked;
		}
		set
		{
			mouseLocked = value;
			UnityEngine.Cursor.visible = !value;
			if (UnityEngine.Cursor.visible)
            {
				UnityEngine.Cursor.lockState = UnityEngine.CursorLockMode.None;
			}
			else
            {
				UnityEngine.Cursor.lockState = UnityEngine.CursorLockMode.Locked;
			}
		
		}
	}
	private static bool mouseLocked;

}
