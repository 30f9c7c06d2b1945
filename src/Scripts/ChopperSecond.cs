/*
 * Raises a chopper every frame at chopperSpeed and fires the sparks trigger each frame. The
 * graphics become visible while y is at or below -4.5 and are not hidden again here. On reaching
 * chopperStopPosition it stops and detaches, shows the portal and success panel with its message,
 * and disables this script.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChopperSecond : MonoBehaviour
{

    public int chopperSpeed;
    public GameObject chopperGfx;
    public GameObject chopperPortal;
    public bool chopperDown;
    public float chopperStopPosition;

    public GameObject mainMissionSuccessPanel;

    public Animator animator;
    public Animator chopperAnim;

    void Start()
    {
        animator.enabled = true;
    }

    void Update()
    {
        ChopperStart();
    }

    void ChopperStart()
    {
        transform.Translate(Vector3.up * chopperSpeed * Time.deltaTime);
        chopperAnim.SetTrigger("SparksOn");
        

        if (transform.position.y <= -4.5f)
        {
            chopperGfx.SetActive(true);
        }

        // A chopperSpeed of zero or less never reaches the stop height, so this branch would not
        // run.
        if (transform.position.y >= chopperStopPosition)
        {
            chopperDown = true;
            chopperSpeed = 0;

            transform.parent = null;
            chopperPortal.SetActive(true);
            mainMissionSuccessPanel.GetComponentInChildren<Text>().text = "任务已经完成。请返回UFO逃跑！";
            mainMissionSuccessPanel.SetActive(true);

            this.GetComponent<ChopperSecond>().enabled = false;
        }
    }
}
