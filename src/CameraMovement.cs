/*
 * Defines an empty component whose constructor holds no behavior.
 */
using UnityEngine;

[System.Serializable]
public class CameraMovement : MonoBehaviour
{
	public CameraMovement ()
	{
	}
}
