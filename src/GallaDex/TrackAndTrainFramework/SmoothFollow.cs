using UnityEngine;
namespace GallaDex.TrackAndTrainFramework{
public class SmoothFollow : MonoBehaviour {

	// The target we are following
	[SerializeField]
	public Transform target;
	// The distance in the x-z plane to the target
	[SerializeField]
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	[SerializeField]
	public float height = 5.0f;
	/// <summary>
	/// Damping times deltaTime is the lerp fraction per frame. For example, 3 at 60 fps closes 5%
	/// of the gap each frame, and 0 freezes the value.
	/// </summary>
	[SerializeField]
	public float rotationDamping;
	[SerializeField]
	public float heightDamping;
    void Start() {

    }
	void LateUpdate() {
		// Early out if we don't have a target
		if (!target)
			return;

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
	
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Only the target's yaw is used. The camera sits distance units behind the target on the
		// x-z plane, and only height and yaw are damped.
		transform.position -= currentRotation * Vector3.forward * distance;
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		// Always look at the target
		transform.LookAt (target);
	}
}
}
