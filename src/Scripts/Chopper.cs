/*
 * Lowers a chopper every frame at chopperSpeed. Its graphics appear once it passes below y -9. At
 * y -13.5 it stops and detaches from its parent, then opens the portal and shows the
 * mission-complete panel with its message. It then disables this script so Update no longer runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chopper : MonoBehaviour
{

    public int chopperSpeed = 5;
    public GameObject chopperGfx;
    public GameObject chopperPortal;
    public bool chopperDown;

    public GameObject mainMissionCompletePanel;

    public Animator chopperAnim;


    void Start()
    {
        AudioManager._instance.PlaySound("Chopper");
        chopperAnim.SetTrigger("SparksOn");
    }

    void Update()
    {
        ChopperDown();
    }

    void ChopperDown()
    {
        transform.Translate(Vector3.up * -chopperSpeed * Time.deltaTime);

        if (transform.position.y < -9)
        {
            chopperGfx.SetActive(true);
        }
        if (transform.position.y <= -13.5f)
        {
            chopperDown = true;
            chopperSpeed = 0;
            // Detaching keeps the landed chopper in place even if the former parent moves.
            transform.parent = null;
            chopperPortal.SetActive(true);
            mainMissionCompletePanel.GetComponentInChildren<Text>().text = "任务已经完成。请返回UFO逃跑";
            mainMissionCompletePanel.SetActive(true);
            this.GetComponent<Chopper>().enabled = false;
        }
    }
}
