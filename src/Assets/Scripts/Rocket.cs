/*
 * Flies a rocket toward a random object tagged LandPoint at moveSpeed units per second. On arrival
 * it hides its sprite, mutes its audio, spawns a blast effect once, and destroys itself shortly
 * after.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{

    public float moveSpeed = 50.0f;


    public GameObject[] landingPoints;
    public int randomLandingPoint;
    public GameObject blastEffect;

    public bool calledOnce;

    // Start is called before the first frame update
    void Start()
    {
        landingPoints = GameObject.FindGameObjectsWithTag("LandPoint");
        randomLandingPoint = UnityEngine.Random.Range(0, landingPoints.Length);


    }

    // Update is called once per frame
    void Update()
    {

        if (landingPoints != null)
        {


            transform.position = Vector3.MoveTowards(transform.position, landingPoints[randomLandingPoint].transform.position, moveSpeed * Time.deltaTime);

            // Exact equality is reached because MoveTowards returns the target itself once it is
            // within one step.
            if (transform.position == landingPoints[randomLandingPoint].transform.position)
            {
                moveSpeed = 0;

                GetComponentInChildren<SpriteRenderer>().enabled = false;
                GetComponent<AudioSource>().mute = true;

                // Update keeps running until the delayed destroy, so this flag limits the blast to
                // one spawn.
                if (!calledOnce)
                {
                    Blast();
                }
            }

        }
    }


    void Blast()
    {

        calledOnce = true;
        // The effect is removed after 3.5 seconds, just before the rocket itself at 3.6 seconds.
        Destroy(Instantiate(blastEffect, this.transform.position, Quaternion.identity), 3.5f);

        Destroy(gameObject, 3.6f);

    }







}
