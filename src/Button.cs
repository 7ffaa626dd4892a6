/*
 * Serializable int-backed enum listing buttons from left (0) to none (6).
 */
using UnityEngine;
[System.Serializable]
public enum Button : int
{
	left = 0,
	right = 1,
	nextLevel = 2,
	btnPaused = 3,
	btnResume = 4,
	btnRestart = 5,
	none = 6,
}
