/*
 * Handles touch input for a fire button and for camera look. While the player is active, a touch
 * on this GUITexture sets the static isFired flag and swaps in the glow texture. Other touches
 * that drag rotate cameraRotation within its angle limits. Firing is cleared whenever no touch
 * falls inside rect.
 */
using UnityEngine;

[System.Serializable]
public class FireBullets : MonoBehaviour 
{
	public Texture2D texture_rightNormal;
	public Texture2D texture_rightGlow;
	public ShooterGameCamera cameraRotation;
	private float horizontalVar = 0;
	private float verticalVar = 0;
	private float rotateSpeed = 0; 
	private float horizontalAngle = 0;
	private float verticalAngle = 0;
	public float touchValue;
	[System.NonSerialized]
	static public int isTouchedCancled = 0; 
	[System.NonSerialized]
	static public int isFired = 0;
	private int countTouches = 0;
	private int previousTotalTouches = 0;
	private Rect rect;
	private int isTouched = 0;
	private int isTouchedEnabled = 1;
	[System.NonSerialized]
	static public FireBullets @delegate;
	
	public virtual void  Awake ()
	{
		isTouchedCancled = 0;
		isFired = 0;
		isTouched = 0;
		@delegate = this;
		
	}
	
	public virtual void  Start ()
	{
		isTouchedCancled = 1;
		// The button area is scaled from a 480 by 320 layout; on 960 by 640 it becomes x 600, y
		// -30, 400 wide and 400 high.
		rect = new Rect(300 * Screen.width /480, -15 * Screen.height / 320, 200 * Screen.width /480, 200 * Screen.height / 320);
		((GUITexture)GetComponent("GUITexture")).enabled = true;
		
		// Level 5 hides the button and blocks firing until EnableButton is called.
		if(EnemyManager.@delegate.level == 5)
		{
		((GUITexture)transform.GetComponent(typeof(GUITexture))).enabled = false;
		isTouchedCancled = 0;
		}
		
		// Divisor for drag speed; larger values turn the camera more slowly.
		touchValue = 3f;
	}
	
	
	public virtual void  Update ()
	{	
		int countTouch = Input.touchCount;
			
		if((GamePlay.playerStatus == PlayerStatus.actived)&&(countTouch > 0))
		{
			
			// Reset on every frame; if no touch falls inside rect, or there is no touch at all,
			// firing is cancelled after the loop.
			isTouched  = 0;
			for(int i =0;i<countTouch;i++)
			{
				Touch touch = Input.GetTouch(i);
				// Button touches count only while isTouchedCancled is nonzero.
				if((((GUITexture)GetComponent("GUITexture"))).HitTest(touch.position) && isTouchedCancled != 0)
				{
						if(touch.phase == TouchPhase.Began)
						{
							countTouches = 0;
							isFired = 1;
							GetComponent<GUITexture>().texture = texture_rightGlow;
							
						}
						if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
						 	isFired = 0;
							GetComponent<GUITexture>().texture = texture_rightNormal;
							
							
						}
						if(touch.phase == TouchPhase.Stationary)
						{
						 	isFired = 1;
							GetComponent<GUITexture>().texture = texture_rightGlow;
						}   
    				
					  }
					  else
					  {
        				if(touch.phase == TouchPhase.Moved && GamePlay.playerStatus == PlayerStatus.actived)  
        				{
        					float dx = touch.deltaPosition.x;
        					float dy = touch.deltaPosition.y;
        					
        					
        					if(dx > 0)
        					{
        						 // With touchValue 3 at 60 frames per second, a 6-pixel drag adds
        						 // 6/3 × (1/60) × 60 = 2 degrees, clamped to the maximum.
        						 horizontalVar = horizontalVar + (dx/touchValue * Time.deltaTime * 60);
        						 if(horizontalVar > cameraRotation.maxHorizotalAngle)
        						 	horizontalVar = cameraRotation.maxHorizotalAngle;
        						 cameraRotation.angleH = horizontalVar;
        					}
        					if(dx < 0)
        					{
        						 horizontalVar = horizontalVar + (dx/touchValue * Time.deltaTime * 60);
        						 if(horizontalVar < cameraRotation.minHorizotalAngle)
        						 	horizontalVar = cameraRotation.minHorizotalAngle;
        						 cameraRotation.angleH = horizontalVar;
        					}
        					if(dy > 0)
        					{
        						 verticalVar = verticalVar + (dy/touchValue * Time.deltaTime * 60);
        						 if(verticalVar > cameraRotation.maxVerticalAngle)
        						 	verticalVar =cameraRotation.maxVerticalAngle;
        						 cameraRotation.angleV = verticalVar;
        					}
        					if(dy < 0)
        					{
        						  verticalVar = verticalVar + (dy/touchValue * Time.deltaTime * 60);
        						 if(verticalVar < cameraRotation.minVerticalAngle)
        						 	verticalVar = cameraRotation.minVerticalAngle;
        						 cameraRotation.angleV = verticalVar;
        					}
        					
        					
        				}	
						
							// A drag that ends off the button re-enables firing.
							if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
								isTouchedCancled =1;
						}
					
					// rect is checked separately from the texture hit test and only decides
					// whether firing survives this frame.
					if(rect.Contains(touch.position))
						isTouched = 1;
			}
		}
		// With no fingers down, isTouched can still hold a value from an earlier frame, so
		// countTouch is checked as well.
		if(isTouched == 0 || countTouch == 0)
		{
	     	isFired = 0;
			GetComponent<GUITexture>().texture = texture_rightNormal;
		}				
	}
	
	/// <summary>
	/// Shows the button and allows firing again, undoing the level 5 hiding done in Start.
	/// </summary>
	public virtual void  EnableButton ()
	{
		((GUITexture)transform.GetComponent(typeof(GUITexture))).enabled = true;
		isTouchedCancled = 1;
	}
	
	public virtual void  Main ()
	{
	}

}
