using UnityEngine;

/// <summary>
/// Countdown that keeps running below zero. Restart it with StartTimer.
/// </summary>
public class Timer : MonoBehaviour
{
    //Declaring the variable timer with type float
    public float timer;
    public int timerInInt;

    // Start is called before the first frame update
    void Start()
    {
        timer = GameManager._instance.timerInSeconds;
    }

    // This function runs every frame
    public void Update()
    {
        //For every frame, the timer variable value is decreased by the time frame of delta time
        timer = timer - Time.deltaTime;

        // The cast truncates toward zero: 2.7 gives 2, and anything between -1 and 1 gives 0.
        timerInInt = (int)timer;
    }

    public void StartTimer(float seconds)
    {
        //Assigning value to the declared timer variable
        timer = seconds;
        timerInInt = (int)timer;
    }
}
