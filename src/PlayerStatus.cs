/*
 * Serializable int-backed enum of player states, actived (0) through win (8).
 */
using UnityEngine;
[System.Serializable]
public enum PlayerStatus : int
{
	actived = 0,
	deActived = 1,
	paused = 2,
	plrRunning = 3,
	collideWithRight = 4,
	collideWithLeft = 5,
	noStatus = 6,
	finishedEnm = 7,
	win = 8,

}
