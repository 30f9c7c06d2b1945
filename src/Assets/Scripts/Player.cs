/*
 * Drives the player's Animator from input. Holding Fire1 sets the flamethrower trigger every
 * frame, and pressing Fire2 sets the flashbomb trigger once. The _sameHands property keeps the
 * "GunHold" animator flag in step with the sameHands field. MovePlayer turns the Horizontal and
 * Vertical axes into movement scaled by moveSpeed and feeds the walk flag, and MeleAttack
 * activates the mele object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    [System.Serializable]
    public struct GunData
    {
        public string gunName;

        public bool sameHands;

        public GameObject gun;
    }

    public GunData[] gunData;

    public bool isWalking;

    public float moveSpeed = 2f;

    public Animator animator;

    public GameObject mele;
    public GameObject gun;

    public bool sameHands;

    

    /// <summary>
    /// Writing this property updates the field and pushes the same value to the animator's
    /// "GunHold" bool. Writing the field directly skips the animator.
    /// </summary>
    public bool _sameHands
    {
        get { return sameHands; }
        set
        {
            sameHands = value;

            if(sameHands == true)
            {
                animator.SetBool("GunHold", sameHands);
            }
            else if(sameHands == false)
            {
                animator.SetBool("GunHold", sameHands);
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // GetButton stays true while the button is held, so the trigger is set again on every
        // frame of the hold.
        if (Input.GetButton("Fire1"))
        {
            animator.SetTrigger("FlamethrowerShoot");
        }

        if(Input.GetButtonDown("Fire2"))
        {
            animator.SetTrigger("FlashbombThrow");
        }
    }

    void MovePlayer()
    {
        Vector3 moveVector = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0.0f);
        // Counts as walking whenever either axis is nonzero, including small analog values during
        // axis smoothing.
        isWalking = Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0;
        transform.position += moveVector * Time.deltaTime * moveSpeed;
        animator.SetBool("Walk", isWalking);
    }

    public void MeleAttack()
    {
        mele.SetActive(true);
    }
}
