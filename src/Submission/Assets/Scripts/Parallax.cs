/*
 * Shifts each background layer horizontally, opposite to the camera's horizontal motion, by an
 * amount scaled from the layer's z. The movement is eased by the layer's smoothing value.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    public Transform[] backgrounds;
    private float[] parallaxScales;
    public float[] smoothing;

    private Transform cam;
    private Vector3 previousCamPos;

    private void Awake()
    {
        cam = Camera.main.transform;
    }

    // Start is called before the first frame update
    void Start()
    {
        previousCamPos = cam.position;

        parallaxScales = new float[backgrounds.Length];

        for (int i = 0; i < backgrounds.Length; i++)
        {
            // The scale is the negated z. For example, a layer at z = 10 gets scale -10.
            parallaxScales[i] = backgrounds[i].position.z * -1;
         }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // For a layer with scale -10, a camera step of +0.1 in x gives (-0.1) × (-10) = +1 as
            // the target shift.
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];
            float backgroundTargetPosX = backgrounds[i].position.x + parallax;

            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);
            // The layer moves only a smoothing × deltaTime fraction of the way per frame, and
            // smoothing needs an entry for every background.
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing[i] * Time.deltaTime);
        }
        previousCamPos = cam.position;
    }
}
