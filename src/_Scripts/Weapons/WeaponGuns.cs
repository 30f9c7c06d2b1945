/*
 * Keeps the player's equipped guns and the gun in hand. Start fills the four slots from
 * PlayerPrefs, equips the first slot that holds a gun and counts how many slots do. SwitchGun
 * cycles through the slots or returns from melee to the current gun, and ChangeGuns shows the
 * matching model, reads the gun's settings from Configurations and sets the Animator bools for
 * holding it. The active gun's name, id, damage and hand flag are static, so other scripts such as
 * the HUD read them without a reference; the underscored instance fields mirror them.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponGuns : MonoBehaviour
{
    public string[] gunNames;
    /// <summary>
    /// Static, so slot contents are shared by every instance and persist across scene loads; -1
    /// marks an empty slot.
    /// </summary>
    public static int[] gunIds = new int[4];
    public GameObject[] gunsObjects;
    public int selectedGun;
    public static string activeGun;
    public string _activeGun;

    public static bool sameHands;
    public bool _sameHands;

    public bool firstTimeMsgDisplayed;
    public static float damage;
    public PlayerController playerControl;
    public GameObject player;
    public Image gunImage;
    public GameObject melee;
    public GameObject gunSlot;
    public GameObject gunSlot2;

    public float damageHolder;
    public int firstGunChanged;
    public static int totalEquipableGuns = 0;

    public static int activeGunID;
    public int _activeGunID;

    public GameObject mainMissonPanel;
    public Text mainMissionPanelText;
    public int[] _gunIds;

    private void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        // Assigning an array copies the reference, so _gunIds shows the same static array,
        // including later changes.
        _gunIds = gunIds;
        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        player = GameObject.FindGameObjectWithTag("Player");
        // 0 means slot 1 holds the default pistol (id 0), and 1 means all three slots come from
        // saved choices. PlayerPrefs returns 0 for a missing key, so an unsaved slot yields gun id
        // 0.
        firstGunChanged = PlayerPrefs.GetInt("FIRST_GUN_CHANGED");
        if (firstGunChanged == 0)
        {
            gunNames[0] = "Pistol";
            gunNames[1] = PlayerPrefs.GetString("GunSlotName2");
            gunNames[2] = PlayerPrefs.GetString("GunSlotName3");
            gunNames[3] = "None";
            gunIds[0] = 0;
            gunIds[1] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 2));
            gunIds[2] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 3));
            gunIds[3] = -1;
        }
        else if (firstGunChanged == 1)
        {
            gunNames[0] = PlayerPrefs.GetString("GunSlotName1");
            gunNames[1] = PlayerPrefs.GetString("GunSlotName2");
            gunNames[2] = PlayerPrefs.GetString("GunSlotName3");
            gunNames[3] = "None";
            gunIds[0] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 1));
            gunIds[1] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 2));
            gunIds[2] = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 3));
            gunIds[3] = -1;
        }

        // Equips the first slot whose id is not -1.
        for (int i = 0; i < gunIds.Length; i++)
        {
            if (gunIds[i] != -1)
            {
                ChangeGuns(gunIds[i]);
                break;
            }
        }

        totalEquipableGuns = 0;
        for (int i = 0; i < gunIds.Length; i++)
        {
            if (gunIds[i] >= 0)
            {
                totalEquipableGuns++;
            }
        }
        _sameHands = sameHands;
    }

    public void SwitchGun()
    {

        melee.SetActive(false);
        gunSlot.SetActive(true);
        gunSlot2.SetActive(true);
        // Coming back from melee re-equips the current gun without advancing; only the Animator
        // bools are set, using the hand flag of the gun already active.
        if (playerControl.MeleSelected)
        {
            playerControl.MeleSelected = false;
            if (!sameHands)
            {
                if (activeGun == "Chainsaw")
                {
                    player.GetComponent<Animator>().SetBool("ChainsawRunning", true);
                }
                else
                {
                    player.GetComponent<Animator>().SetBool("GunHold", true);
                }
            }
            else if (sameHands)
            {
                player.GetComponent<Animator>().SetBool("GunHold", false);
                player.GetComponent<Animator>().SetBool("ChainsawRunning", false);
            }

        }
        else
        {
            // With one gun or fewer there is nothing to cycle to.
            if (totalEquipableGuns > 1)
            {
                AudioManager._instance.PlaySound("WeaponSwitch");
                // Advances to the next slot, and an empty slot makes the method call itself to
                // skip it. With ids {0,3,5,-1} and gun 5 in slot 2, selectedGun becomes 3. Slot 3
                // is empty and last, so the index resets to -1, and the recursive call advances to
                // 0 and equips gun 0.
                selectedGun += 1;
                if (selectedGun < gunIds.Length)
                {
                    if (gunIds[selectedGun] >= 0)
                    {
                        ChangeGuns(gunIds[selectedGun]);
                    }
                    else if (gunIds[selectedGun] < 0)
                    {
                        if (selectedGun == gunIds.Length - 1)
                        {
                            selectedGun = -1;
                        }
                        SwitchGun();
                    }
                }
                // After the last slot the index wraps to -1, so the next switch lands on slot 0.
                if (selectedGun == gunIds.Length - 1)
                {
                    selectedGun = -1;
                }
            }
            else
            {
                Debug.Log("No more guns to switch");
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The AWP hint is shown once per instance of this component; the flag is not saved.
        if (activeGun == "AWP")
        {
            if (firstTimeMsgDisplayed == false)
            {
                firstTimeMsgDisplayed = true;
                mainMissionPanelText.text = "Hold shoot button for a while to shoot";
                mainMissonPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// id indexes both Configurations.gunData and gunsObjects, so both must list guns in the same
    /// order.
    /// </summary>
    public void ChangeGuns(int id)
    {
        gunImage.sprite = Configurations.Instance.gunData[id].gunImage;
        for (int i = 0; i < gunsObjects.Length; i++)
        {
           if (i == id)
           {
                gunsObjects[i].SetActive(true);
           }
           else
           {
                gunsObjects[i].SetActive(false);
           }
        }
        activeGun = Configurations.Instance.gunData[id].name;
        _activeGun = activeGun;

        activeGunID = id;
        _activeGunID = activeGunID;

        sameHands = Configurations.Instance.gunData[id].sameHands;
        // Upgraded damage is saved per gun name; when no value is saved, the configured damage is
        // used.
        damage = PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE", Configurations.Instance.gunData[id].name), Configurations.Instance.gunData[id].damage);
        damageHolder = damage;

        // Animator bools change only when melee is not selected. Same-hand guns clear both holding
        // bools, the Chainsaw sets ChainsawRunning, and other guns set GunHold.
        if(sameHands && !playerControl.MeleSelected)
        {
            player.GetComponent<Animator>().SetBool("GunHold", false);
            player.GetComponent<Animator>().SetBool("ChainsawRunning", false);
        }
        else if (!sameHands && !playerControl.MeleSelected)
        {
            if (activeGun == "Chainsaw")
            {
                player.GetComponent<Animator>().SetBool("ChainsawRunning", true);
            }
            else
            {
                player.GetComponent<Animator>().SetBool("GunHold", true);
            }
        }
    }
}
