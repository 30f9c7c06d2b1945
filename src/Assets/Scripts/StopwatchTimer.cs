using UnityEngine;

public class StopwatchTimer : MonoBehaviour
{
    public float seconds;
    public bool startStopwatch;
    // Update is called once per frame
    void Update()
    {
        // Counts only while startStopwatch is set. Clearing it pauses without resetting seconds.
        if (startStopwatch) 
        {
            seconds += Time.deltaTime;
            Debug.Log(seconds);
        }

 

    }
}
