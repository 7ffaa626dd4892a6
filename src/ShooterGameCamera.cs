using UnityEngine;

/// <summary>
/// The third-person camera: turned by angleH (about the up axis) and angleV (up and down) within
/// their limits, placed at the player plus pivotOffset turned the same way, and zoomed by fovCube's z.
/// </summary>
[System.Serializable]
public class ShooterGameCamera : MonoBehaviour
{
	public float angleH;
	public float angleV;
	[HideInInspector]
	public float maxHorizotalAngle;
	[HideInInspector]
	public float minHorizotalAngle;
	public float maxVerticalAngle = 20;
	public float minVerticalAngle = -20;
	public float actualMinHorizotalAngle = -30;
	public float actualMaxHorizotalAngle = 30;
	public Vector3 pivotOffset;
	public Vector3 pivotOffsetSitLeftSide;
	public Vector3 pivotOffsetSitRightSide;
	public Vector3 pivotOffsetShootRightHand;
	public Vector3 pivotOffsetShootLeftHand;
	// GamePlay tweens this cube's z position to zoom; it becomes the camera's field of view.
	public Transform fovCube;
	private Camera cam;

	public virtual void Awake()
	{
		cam = (Camera)GetComponent(typeof(Camera));
		minHorizotalAngle = actualMinHorizotalAngle;
		maxHorizotalAngle = actualMaxHorizotalAngle;
	}

	public virtual void LateUpdate()
	{
		angleH = Mathf.Clamp(angleH, minHorizotalAngle, maxHorizotalAngle);
		angleV = Mathf.Clamp(angleV, minVerticalAngle, maxVerticalAngle);
		Quaternion aim = Quaternion.Euler(-angleV, angleH, 0);
		transform.rotation = aim;
		transform.position = GamePlay.player.position + aim * pivotOffset;
		cam.fieldOfView = fovCube.position.z;
	}
}
