using UnityEngine;

public class RoundAlien : MonoBehaviour
{

    public bool callOnce;
    public Enemy enemy;

    // Start is called before the first frame update
    void Start()
    {
        callOnce = false;
        enemy = GetComponent<Enemy>();


    }

    // Update is called once per frame
    void Update()
    {

        // callOnce stops the destroy being scheduled again each frame. A laser kill waits 3.6 s,
        // any other kill 1.1 s.
        if (enemy.enemyHealth <= 0 && !callOnce)
        {
            callOnce = true;
            if (enemy.laserHit)
            {
                Destroy(gameObject, 3.6f);
            }
            else
            {

                Destroy(gameObject, 1.1f);

            }
        }




    }
}
