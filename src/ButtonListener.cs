using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the menu buttons: held down it calls OnButtonHold each frame, released on the button
/// OnButtonClicked, released OnButtonExit, all while isEnabled.
/// </summary>
[System.Serializable]
public abstract class ButtonListener : MonoBehaviour
{
	[HideInInspector]
	public bool isEnabled;
	[HideInInspector]
	public RawImage rawImageComponent;

	public virtual void Start()
	{
		rawImageComponent = (RawImage)GetComponent(typeof(RawImage));
		isEnabled = true;
		OnStart();
	}

	public virtual void Update()
	{
		OnUpdate();
	}

	public virtual void OnMouseDown()
	{
		if (isEnabled) OnButtonHold();
	}

	public virtual void OnMouseDrag()
	{
		if (isEnabled) OnButtonHold();
	}

	public virtual void OnMouseUp()
	{
		if (isEnabled) OnButtonExit();
	}

	public virtual void OnMouseUpAsButton()
	{
		if (isEnabled) OnButtonClicked();
	}

	public abstract void OnStart();
	public abstract void OnButtonHold();
	public abstract void OnButtonExit();
	public abstract void OnButtonClicked();
	public abstract void ClickButtonNum(int num);
	public abstract void respondToButtonClick();
	public abstract void OnUpdate();
	public abstract void giveThisGemPack(int pack);
	public abstract void buyThisGemPack(int pack);
}
