/*
 * Serializable int-backed enum with two player states: alive is 0, dead is 1.
 */
using UnityEngine;
[System.Serializable]
public enum PlayerStatus1 : int
{
	alive = 0,
	dead = 1,
}
