// Stand-in for the EasyTouch Controls joystick (ETCJoystick): its two events, which the host
// raises from its stick commands.
using UnityEngine;
using UnityEngine.Events;

public class ETCJoystick : MonoBehaviour
{
    public UnityEvent<Vector2> onMove = new UnityEvent<Vector2>();
    public UnityEvent onMoveEnd = new UnityEvent();
}
