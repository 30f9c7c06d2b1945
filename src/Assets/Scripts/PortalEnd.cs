/*
 * Runs the end-of-level sequence once the player's foot enters the portal trigger. It checks the
 * mission, hides the player, parents the player to the car, starts the car, and swaps the wave
 * spawner for the end-enemy and coin spawners. After a random wait it plays the mission-complete
 * UI and records success and coins through GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalEnd : MonoBehaviour
{

    public GameObject player;
    public Animator uiAnimator;
    public bool portalEntered;
    public Car car;
    public GameObject carObject;

    public GameObject coinSpawner;
    public GameObject waveSpawner;
    public GameObject endEnemySpawner;
    public GameObject carBackdoorIndicator;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        portalEntered = false;
        carBackdoorIndicator.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

        // Pins the player's speed to zero every frame after entry, so input cannot move the player
        // while the sequence runs.
        if (portalEntered)
        {

            player.GetComponent<PlayerController>().moveSpeed = 0;

        }


    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "PlayerFoot")
        {
            portalEntered = true;
            carBackdoorIndicator.SetActive(false);
            GameManager._instance.CheckMissionStatus();
            // Deactivating the foot object stops it from firing this trigger again and starting a
            // second coroutine.
            col.gameObject.SetActive(false);
            StartCoroutine(LoadNextScene());
        }



    }


    IEnumerator LoadNextScene()
    {

        yield return new WaitForSeconds(0.5f);

        foreach (GameObject par in GameManager.Instance.playerParts)
        {
            par.SetActive(false);
        }

        // Parenting lets the hidden player ride along with the car once it starts.
        player.transform.parent = carObject.transform;

        yield return new WaitForSeconds(1.0f);

        car.currentCarState = Car.CarState.Go;

        waveSpawner.SetActive(false);
        endEnemySpawner.SetActive(true);
        coinSpawner.SetActive(true);

        // The int overload excludes the upper bound, so the wait is a whole number from 10 to 19
        // seconds.
        yield return new WaitForSeconds(Random.Range(10, 20));

        uiAnimator.SetTrigger("MissionComplete");

        GameManager._instance.MissionSuccess();
        GameManager._instance.SaveCoins();


    }



}
