/*
 * Serializable int-backed enum of states from noStatus (0) to plrDead (5).
 */
using UnityEngine;
[System.Serializable]
public enum Status : int
{
	noStatus = 0,
	running = 1,
	paused = 2,
	allowRun = 3,
	firstTimePaused = 4,
	plrDead = 5,
}
