using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
    public float timeToDestroy;

    // Start is called before the first frame update
    void Start()
    {
        // Removed timeToDestroy seconds after Start; 0 destroys it at the end of the frame.
        Destroy(this.gameObject, timeToDestroy);
    }
}
