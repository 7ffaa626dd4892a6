/*
 * Turns the object each frame by rotationAmount per axis, scaled by deltaTime times 60 so the rate
 * holds at any frame rate.
 */
using UnityEngine;
[System.Serializable]
public class RotateContinuosBy : MonoBehaviour
{
    public Vector3 rotationAmount;
    public virtual void Update()
    {
	transform.Rotate(rotationAmount.x * Time.deltaTime * 60, rotationAmount.y * Time.deltaTime * 60, rotationAmount.z * Time.deltaTime * 60);
    }
}
