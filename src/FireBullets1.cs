/*
 * Declares an empty component whose only method, Main, does nothing.
 */
using UnityEngine;

[System.Serializable]
public class FireBullets1 : MonoBehaviour 
{

	public virtual void Main()
	{
	}
}
