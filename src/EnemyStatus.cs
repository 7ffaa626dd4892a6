/*
 * Serializable int-backed enum of enemy states, deActived (0) through hited (7).
 */
using UnityEngine;
[System.Serializable]
public enum EnemyStatus : int
{
	deActived = 0,
	actived = 1,
	paused = 2,
	run = 3,
	killer = 4,
	collideWithDoor = 5,
	noStatus = 6,
	hited = 7,
}
