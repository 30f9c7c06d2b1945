/*
 * Runs the car as a state machine in Update. Start drives it right with engine sound until a stop
 * point that depends on the level's main mission type, then switches to Stop. End drives it right
 * until it has gone past the travel distance, or x 80, and then stops. Lift shows the mission
 * panel and portal. Go drives it with joystick steering. After the switch, MoveCarUpDown applies
 * vertical steering, but only in Go.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Car : MonoBehaviour
{

    public enum CarState
    {
        Start,
        Stop,
        End,
        Lift,
        Go
    }

    public CarState currentCarState;
    public float carMoveSpeed;
    public float carSpeed;
    public Animator carAnimator;
    public AudioSource carAudio;

    public GameObject player;
    public GameObject portal;
    public GameObject mainMissionPanel;
    public float xOffset;
    public Rigidbody2D rb;
    public VirtualJoystick joystick;
    public bool carAnimCoroutineCalledOnce;

    void Update()
    {
        switch (currentCarState)
        {
            case CarState.Start:
                if (!carAudio.isPlaying)
                {
                    carAudio.Play();
                }
                // For ProtectChopper missions the stop point is x -6; for every other mission type
                // it is x 1.27.
                carMoveSpeed = carSpeed;
                transform.Translate(Vector3.right * carMoveSpeed * Time.deltaTime);

                if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission != MissionType.ProtectChopper)
                {
                    if (transform.position.x >= 1.27)
                    {
                        currentCarState = CarState.Stop;
                    }

                }
                else if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper)
                {
                    if (transform.position.x >= -6f)
                    {
                        currentCarState = CarState.Stop;
                    }
                }
                break;
            case CarState.Stop:
                carAudio.Stop();

                carAnimator.SetTrigger("CarIdleRunning");
                carAnimator.SetTrigger("SmokeIdle");
                carMoveSpeed = 0;
                break;
            case CarState.End:
                carMoveSpeed = carSpeed;
                carAnimator.SetTrigger("CarMoving");
                carAnimator.SetTrigger("SmokeRunning");
                transform.Translate(Vector3.right * carMoveSpeed * Time.deltaTime);

                if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.TravelDistance)
                {
                    // For example, distanceToCover 50 stops the car once x reaches 60.
                    if (transform.position.x >= GameManager._instance.distanceToCover + 10)
                    {
                        currentCarState = CarState.Stop;
                    }

                }
                else 
                {
                    if (transform.position.x >= 80)
                    {
                        currentCarState = CarState.Stop;
                    }
                }
                break;
            case CarState.Lift:
                // Runs every frame while in Lift, so the panel text and active flags are reapplied
                // each frame.
                mainMissionPanel.GetComponentInChildren<Text>().text = "主要任务完成!!请进车逃跑!!";
                mainMissionPanel.SetActive(true);
                portal.SetActive(true);
                break;
            case CarState.Go:
                if (!carAudio.isPlaying)
                {
                    carAudio.Play();
                }
                // The camera reads xOffset to place itself 5 units ahead of the car.
                xOffset = 5;
                StartCoroutine(CarRunningAnimStart());
                // Go does not set carMoveSpeed, so the car moves at whatever speed the previous
                // state left: carSpeed after Start or End, or 0 after Stop.
                transform.Translate(Vector3.right * carMoveSpeed * Time.deltaTime);
                break;
        }

        MoveCarUpDown();
    }


    /// <summary>
    /// Vertical speed is a third of carMoveSpeed, and y is clamped to the range -17 to -12. For
    /// example, carMoveSpeed 6 with the joystick fully up moves the car 2 units per second.
    /// </summary>
    public void MoveCarUpDown()
    {
        if (currentCarState == CarState.Go)
        {
            Vector3 move = new Vector3(0, joystick.Vertical(), 0);
            transform.position += move * carMoveSpeed / 3 * Time.deltaTime;
            
            if (transform.position.y < -17f)
            {
                transform.position = new Vector2(transform.position.x, -17f);

            }
            else if(transform.position.y > -12f)
            {
                transform.position = new Vector2(transform.position.x, -12f);
            }
        }
    }
    /// <summary>
    /// Sets the flag at once, then fires the moving and smoke triggers after 2 seconds.
    /// </summary>
    IEnumerator CarRunningAnimStart()
    {
        carAnimCoroutineCalledOnce = true;
        yield return new WaitForSeconds(2f);
        carAnimator.SetTrigger("CarMoving");
        carAnimator.SetTrigger("SmokeRunning");
    }
}
