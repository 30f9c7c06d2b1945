/*
 * Positions the camera each LateUpdate, after objects have moved, following either the player or
 * the car depending on the target's tag. The player is followed only once the round start
 * countdown has reached zero. The camera then clamps vertically and stops following left of x
 * -3.5. The car is followed at a fixed height with the car's xOffset ahead. OpenLimit raises
 * limitX and briefly shows an arrow.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour
{

    public GameObject target;
    public GameObject arrow;
    public float moveSpeed;
    public float carXOffset;
    public float offsetX;
    public float maxLimitX;
    public float limitX;
    public bool limitOpened;

    private Vector3 targetPos;

    void Start()
    {
        transform.position = new Vector3(target.transform.position.x, target.transform.position.y, -10f);
        // targetPos keeps z at -10 so the final assignment keeps the camera in front of the scene.
        targetPos.z = transform.position.z;
    }


    void LateUpdate()
    {
        if ((target.tag == "Player" && GameManager._instance.roundStartTime <= 0))
        {
            moveSpeed = 1;

            if (target.transform.position.y <= -14f)
            {
                transform.position = new Vector3(target.transform.position.x * moveSpeed + offsetX, -14f, transform.position.z);
            }

            if (target.transform.position.y >= -12.45)
            {
                transform.position = new Vector3(target.transform.position.x * moveSpeed + offsetX, -12.45f, transform.position.z);
            }
            if (target.transform.position.y <= -11.80f && target.transform.position.y > -14.14f)
            {
                targetPos.y = target.transform.position.y;

            }

            if (target.transform.position.x > -3.5f)
            {
                targetPos.x = target.transform.position.x * moveSpeed;

            }

            // This last write decides the position. Its y tracks the player only within -14.14 to
            // -11.80 and its x only right of -3.5; outside those ranges the previous value is
            // kept.
            transform.position = targetPos;

        }



        if (target.tag == "Car")
        {
            carXOffset = target.GetComponent<Car>().xOffset;
            //calculate target position and put camera there
            moveSpeed = 10;
            transform.position = new Vector3(target.transform.position.x + carXOffset, -12f, -10f);
        }

    }

    /// <summary>
    /// After 7 seconds it sets limitX to maxLimitX and shows the arrow, then hides the arrow 3
    /// seconds later.
    /// </summary>
    IEnumerator OpenLimit()
    {
        yield return new WaitForSeconds(7f);
        limitX = maxLimitX;
        arrow.SetActive(true);
        yield return new WaitForSeconds(3f);
        arrow.gameObject.SetActive(false);
    }
}
