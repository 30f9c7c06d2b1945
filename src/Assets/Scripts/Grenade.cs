/*
 * Blast spawns a blast effect at blastPosition, removes it after 3.5 seconds, and removes the
 * grenade itself a tenth of a second later.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    public GameObject blastEffect;
    public Transform blastPosition;
    public CameraShaker cameraShake;

    void Start()
    {
        cameraShake = FindObjectOfType<CameraShaker>();
    }

    public void Blast()
    {
        GameObject blast = Instantiate(blastEffect, blastPosition.position, Quaternion.identity);
        Destroy(blast, 3.5f);
        Destroy(gameObject, 3.6f);
    }
}
