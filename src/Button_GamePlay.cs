using UnityEngine;

/// <summary>The left, right, pause, resume and restart GUITexture buttons of a level.</summary>
[System.Serializable]
public class Button_GamePlay : MonoBehaviour
{
	public Button button;

	public void OnMouseUpAsButton()
	{
		GamePlay.@delegate.ButtonPressed(button);
		// The level-5 bomb warning (oneTimeFlag 2) waits for the right button: it ends the warning,
		// throws the held bomb and turns the fire button on.
		if (button == Button.right && GamePlay.oneTimeFlag == 2)
		{
			GamePlay.oneTimeFlag = 3;
			GamePlay.@delegate.DeactiveIndicator();
			FireBullets.@delegate.EnableButton();
		}
	}
}
