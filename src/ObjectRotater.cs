/*
 * Spins the object about its y axis and lets the mouse turn it by hand, with the flag field as a
 * state machine. At 1 it spins at its set speed. A press sets 2, and each drag sets speed
 * directly. Release sets 3, and speed then decays by 0.01 per frame. Near zero it sets 4 and calls
 * Restart, which resumes the spin signed by the drag direction. Awake stores the instance in the
 * static @delegate.
 */
using UnityEngine;

[System.Serializable]
public class ObjectRotater : MonoBehaviour
{
    float speed = 10;
    Vector3 prevPoint;
    int flag = 1;
    float backupSpeed;
    float directionPoint = 1;
    int direction = 1;
	[HideInInspector]
	public int isButtonPressed;

	[System.NonSerialized]
	public static ObjectRotater @delegate;

	public virtual void Awake()
    {
		@delegate = this;
        backupSpeed = speed;
    }

	public virtual void Start()
    {

    }

	public virtual void Update()
    {
        if (flag == 1)
        {
            transform.Rotate(0, speed * Time.deltaTime, 0);
        }
        else if (flag == 2 || flag == 3)
        {
            if (speed > 0)
            {
                speed -= 0.01f;
            }
            if (speed < 0)
            {
                speed += 0.01f;
            }
            transform.Rotate(0, speed * (Time.deltaTime * 60), 0);

            if (flag == 3)
            {
                // Steps of 0.01 can pass zero without landing on it, so any speed within 0.01 of
                // zero counts as stopped.
                if (speed == 0 || (speed >= -0.01f && speed < 0) || (speed <= 0.01f && speed > 0) || speed == 0f)
                {
                    flag = 4;
                    Restart();
                }
            }
        }
    }

	public virtual void OnMouseDown()
    {
			Vector2 curPoint = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			speed = 0;

			prevPoint = curPoint;
			flag = 2;
            directionPoint = curPoint.x;
    }

	public virtual void OnMouseDrag()
    {
			Vector2 curPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			// A 40-pixel move to the left gives 8 degrees for this frame, which the clamp then
			// cuts to 5.
			speed = (prevPoint.x - curPoint.x) / 5;

			if (speed > 5) {
				speed = 5;
			}

			if (speed < -5) {
				speed = -5;
			}
			transform.Rotate (0, speed, 0);
			// Compared with the press point, not the last frame: ending at or left of it gives 1.
			if (directionPoint > curPoint.x || directionPoint == curPoint.x) {
				direction = 1;
			} else {
				direction = -1;
			}
			prevPoint = curPoint;
    }

	public virtual void OnMouseUp()
    {
        if (flag == 2)
        {
            flag = 3;
        }
    }

	public virtual void Restart()
    {
        if (flag == 4)
        {
            flag = 1;
            // Resumes the idle speed, signed by the last drag's direction.
            speed = direction * backupSpeed;
        }
        else
        {
            if (flag == 3)
            {
                return;
            }
            if (isButtonPressed != 0)
            {
                speed =0;
                flag = 1;
                speed = backupSpeed * direction;
            }
            else
                isButtonPressed = 1;
        }
    }
}
