/*
 * Serializable int-backed enum with two sides: right is 0, left is 1.
 */
using UnityEngine;
[System.Serializable]
public enum MuzzleFlash : int
{
	right = 0,
	left = 1,
}
