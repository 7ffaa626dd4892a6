/*
 * Serializable int-backed enum of three scaling modes: MatchWidth, MatchHeight and Stretch.
 */
using UnityEngine;
[System.Serializable]
public enum UiScaleMode : int
{
	MatchWidth = 0,
	MatchHeight = 1,
	Stretch = 2,
}
