/*
 * Mirrors this object's enabled state onto dual2 each time it is enabled or disabled.
 */
using UnityEngine;

public class Dual1 : MonoBehaviour
{
    public GameObject dual2;

    void Start()
    {
        
    }

    private void OnEnable()
    {
        dual2.SetActive(true);
    }

    private void OnDisable()
    {
        dual2.SetActive(false);
    }

    void Update()
    {
        
    }
}
