/*
 * Each frame, moves this object in the XY plane by the attached joystick's axes at ten units per
 * second, logging the vector.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
    public VirtualJoystick joystick;
    // Update is called once per frame
    void Update()
    {
        Vector3 moveVector = new Vector3(joystick.Horizontal(), joystick.Vertical(), 0);
        Debug.LogWarning(moveVector);
        transform.position += moveVector * 10 *  Time.deltaTime;
    }
}
