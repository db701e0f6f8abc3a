/*
 * Turns drags on an on-screen wheel widget into a steering value. A press records the touch angle
 * around the widget's screen centre. Each drag adds the change in angle to wheelAngle, limits it
 * to plus or minus wheelAngleMax, rotates the widget and updates wheelAngleScaledToOne. When not
 * pressed, Update turns the wheel back toward zero. The touch position is read each frame from
 * HUD_CameraScript on "UI Root".
 */
using UnityEngine;

public class NGUI_Steering:MonoBehaviour
{
    public Camera camera;
    /// <summary>
    /// Equals -wheelAngle / wheelAngleMax, so it lies between -1 and 1: a wheelAngle of 250 with a
    /// max of 500 gives -0.5.
    /// </summary>
    public float wheelAngleScaledToOne;

    private UIWidget uiWidget;
    private Vector3 wheelCenter;
    private float wheelAngle;
    private float wheelOldAngle;
    private bool isReset;
    public float wheelAngleMax = 500;
    public float speedRotateBack = 1000f;

    private Vector3 TouchPosition;
    private GameObject HUD;
    void Start()
    {
        HUD = GameObject.Find("UI Root");
        uiWidget = GetComponent<UIWidget>();
        // The centre is computed only once, in Start.
        wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
        log("Widget Center: " + wheelCenter.ToString());
    }

    void Update()
    {
        TouchPosition = HUD.GetComponent<HUD_CameraScript>().TouchPosition;
        if (!isPressed && !isReset)
        {
            resetWheel();
        }
    }

    public bool Pressing;
    private bool isPressed;
    void OnPress(bool isPressed)
    {
        this.isPressed = isPressed;
        // Vector2.Angle is unsigned (0 to 180), so doSteeringCalculations uses the touch's side of
        // the centre to choose the direction.
        wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(TouchPosition.x - wheelCenter.x, TouchPosition.y - wheelCenter.y, 0f));
        isReset = false;
    }

    void OnDrag(Vector2 delta)
    {
        if (isPressed)
        {
            doSteeringCalculations();
            doSteeringWidgetRotation();
        }
    }

    void doSteeringCalculations()
    {
		// compute rough angle
		
        float curAngle = Vector2.Angle(Vector2.up, new Vector3(TouchPosition.x - wheelCenter.x, TouchPosition.y - wheelCenter.y, 0f));
        // Touches within 10 pixels of the centre add nothing, but wheelOldAngle is still updated
        // below.
        if (Vector2.Distance(new Vector2(TouchPosition.x, TouchPosition.y), new Vector2(wheelCenter.x, wheelCenter.y)) > 10f)
        {
            // On the right side, a growing angle lowers wheelAngle: going from 30 to 50 degrees
            // subtracts 20.
            if (TouchPosition.x > wheelCenter.x)
            {
                wheelAngle -= (curAngle - wheelOldAngle);
            }
            else
            {
                wheelAngle += (curAngle - wheelOldAngle);
            }
        }
		// check angle limit
        if (wheelAngle > wheelAngleMax)
        {
            wheelAngle = wheelAngleMax;
        }
        else if (wheelAngle < -wheelAngleMax)
        {
            wheelAngle = -wheelAngleMax;
        }
		
        wheelOldAngle = curAngle;
        log("Wheel Angle: " + wheelAngle);
    }

    void doSteeringWidgetRotation()
    {
		// update car wheel by force
        transform.rotation = Quaternion.Euler(0f, 0f, wheelAngle);
		if(wheelAngle != 0){
			wheelAngleScaledToOne = -wheelAngle / wheelAngleMax; // scale it down to 1, so that we could simply pass this value to fake a steering
		}else{
			wheelAngleScaledToOne = 0; // scale it down to 1, so that we could simply pass this value to fake a steering
		}
        log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
    }

    void resetWheel()
    {
		// reset steering to initial position
        if (!Mathf.Approximately(0f, wheelAngle))
        {
            log("Resetting wheel angle: " + wheelAngle);
            doSteeringWidgetRotation();
            // With speedRotateBack at 1000 and a 0.02 s frame, each step is 20 degrees, so a
            // wheelAngle of 15 snaps straight to 0. The widget rotation is applied before the
            // step.
            float wheelDeltaAngle = speedRotateBack * Time.deltaTime;
            if (Mathf.Abs(wheelDeltaAngle) > Mathf.Abs(wheelAngle))
            {
                wheelAngle = 0f;
            }
            else
            {
                if (wheelAngle > 0f)
                {
                    wheelAngle -= wheelDeltaAngle;
                }
                else
                {
                    wheelAngle += wheelDeltaAngle;
                }
            }
        }
        else
        {
            wheelAngle = 0f;
			wheelAngleScaledToOne = 0; // scale it down to 1, so that we could simply pass this value to fake a steering
            doSteeringWidgetRotation();
            // Stops Update from calling resetWheel until the next press.
            isReset = true;
        }
    }

    // Reset effect
    public void reset()
    {
        // Clears all angle state and the press flag. Because isReset becomes false, Update runs
        // resetWheel again to rotate the widget back to zero.
        wheelAngleScaledToOne = 0f;
        wheelAngle = 0f;
        wheelOldAngle = 0f;
        isReset = false;
        isPressed = false;
    }

    /// <summary>
    /// The body is empty, so every log call does nothing.
    /// </summary>
    void log(string info)
    {
    }
}
