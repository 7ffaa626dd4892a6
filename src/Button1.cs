/*
 * Serializable int-backed enum listing buttons from btnNo (0) to btnPurchsed (4).
 */
using UnityEngine;
[System.Serializable]
public enum Button1 : int
{
	btnNo = 0,
	btnPaused = 1,
	btnResume = 2,
	btnContinue = 3,
	btnPurchsed = 4,
}
