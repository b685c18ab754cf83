/*
 * Holds the current movement axes and turns touch gestures into camera modes. A touch start
 * switches the camera to orbit, a held touch records the horizontal drag that turns it, and
 * release returns to following the player. SetValue feeds the axes from outside, and clearing
 * inputEnable zeroes them each frame.
 */
using UnityEngine;

public class InputManager : MangerBase
{
    //方向点
    public float verticalValue;
    public float horizontalValue;
    public float targetMagnitude;
    public Vector3 targetDirection;

    public bool isForward;
    public bool isBack;

    public bool inputEnable= true;
    public float deltaXPosition;
    private void Update()
    {  
        if (!inputEnable)
        {
            verticalValue= 0;
            horizontalValue = 0;
        }
        // Example: vertical 0.6 and horizontal 0.8 give a magnitude of 1.
        targetMagnitude = Mathf.Sqrt(verticalValue * verticalValue + horizontalValue * horizontalValue);
        // Only the horizontal axis contributes, along this object's right.
        targetDirection= horizontalValue * transform.right;

        // A dead zone of 0.1 in each direction.
        isForward = verticalValue > 0.1f;
        isBack = verticalValue < -0.1f;

        HedgehogTeam.EasyTouch.Gesture gesture = HedgehogTeam.EasyTouch.EasyTouch.current;
        if (cameraManager == null || gesture == null)
        {
            return;
        }
        if (gesture.type == HedgehogTeam.EasyTouch.EasyTouch.EvtType.On_TouchStart)
        {
            On_TouchStart(gesture);
        }
        else if (gesture.type == HedgehogTeam.EasyTouch.EasyTouch.EvtType.On_TouchDown)
        {
            On_TouchDown(gesture);
        }
        else if (gesture.type == HedgehogTeam.EasyTouch.EasyTouch.EvtType.On_TouchUp)
        {
            On_TouchUp(gesture);
        }
    }

    public void SetValue(Vector2 TouchedAxis)
    {
        horizontalValue= TouchedAxis.x;
        verticalValue= TouchedAxis.y;
    }

    public void On_TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        cameraManager.SetCameraState(CameraState.LookEnv);
    }

    public void On_TouchDown(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        // Scaled by frame time and halved, then multiplied by rotSpeed in CameraManager. Example:
        // a 100-unit drag in a 60 fps frame gives about 0.83, and rot changes by about 0.17
        // radians.
        deltaXPosition = gesture.deltaPosition.x*Time.deltaTime*0.5f;
    }

    public void On_TouchUp(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        cameraManager.SetCameraState(CameraState.LookTarget);
    }
}
