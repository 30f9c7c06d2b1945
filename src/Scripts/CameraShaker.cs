using UnityEngine;
using System.Collections;

public class CameraShaker : MonoBehaviour
{
    /// <summary>
    /// Run as a coroutine. Each frame the local x is set to a random value in [-magnitude,
    /// magnitude], while y and z keep their start values.
    /// </summary>
    public IEnumerator Shake(float duration, float magnitude) //duration - How long you want your camera to shake, and magnitude - how strong the shake will be
    {
        Vector3 originalPos = transform.localPosition;
        
        float elapsed = 0.0f; //elapsed would be used to measure the time passed (subtract it to the duration of the shaking) 
        
        while (elapsed < duration) //executes if elapsed time is smaller than duration
        {
            float x = Random.Range(-1f, 1f) * magnitude; //x would be used as the x - axis position of the camera
            
            transform.localPosition = new Vector3(x, originalPos.y, originalPos.z); //sets the position of the camera
            
            // Duration is in scaled seconds, so the shake never ends while timeScale is 0.
            elapsed += Time.deltaTime; //increases elapsed time
            
            yield return null; //sends null value
        }

        // Restores the start position so the shake leaves no offset.
        transform.localPosition = originalPos;
    }
}
