/*
 * Runs a three-reel slot machine UI. Spin pays for a round, with a free spin if PlayerData reports
 * tokens and otherwise one unit of cash, and starts the StartSpin coroutine. StartSpin rolls each
 * reel's stop position, animates the reels, snaps them to those positions, and then calls a prize
 * method or shows the no-win dialog. Each prize method adds the reward through PlayerPrefs, fills
 * the shared win dialog fields (youwonText, amountText, imageDisplay, imageLogo, freeSpinWinText)
 * and plays a sound. The spinning flag blocks a second spin while one runs. Update uses the same
 * flag to lock the quit, prize-list and top-bar buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckySlots : MonoBehaviour
{
    public List<GoldPrizeData> goldPrizes;
    public List<CashPrizeData> cashPrizes;
    public List<BoosterPrizeData> boosterPrizes;

    public Animator reel1;
    public Animator reel2;
    public Animator reel3;

    public RectTransform reel1Transform;
    public RectTransform reel2Transform;
    public RectTransform reel3Transform;

    public int casinoCoins;
    public int playerCash;

    public bool spinning;

    public GameObject quitButton;
    public GameObject prizelistButton;
    public GameObject topbar;
    public Image[] topbarImages;
    public GameObject winDialog;
    public GameObject noWinDialog;

    public Sprite goldCoinImage;
    public Sprite cashImage;
    public Sprite freeSpinImage;

    public Text amountText;
    public Text youwonText;

    public GameObject freeSpinWinText;
    public Image imageLogo;
    public Image imageDisplay;

    public GameObject freespinGameObject;
    public GameObject cashspinGameObject;

    public Animator cashCoinsUIAnimator;

    /// <summary>
    /// Reel 1's stop offsets. 48 and -133 each appear three times out of nine entries, so those
    /// symbols land three times as often on reel 1 as -48, -220 or -310.
    /// </summary>
    public int[] randomPosition = { 48, -48, -133, 48, -133, -220, -310, 48, -133};
    /// <summary>
    /// Reels 2 and 3 draw uniformly from these five offsets. Three 48s therefore come up with
    /// chance 3/9 × 1/5 × 1/5 = 1/75, and three -48s with chance 1/9 × 1/25 = 1/225.
    /// </summary>
    public int[] randomPosition2 = { 48, -48, -133, -220, -310 };

    private void Start()
    {
        spinning = false;
        // Collected once. Top-bar images added later are not locked during spins.
        topbarImages = topbar.GetComponentsInChildren<Image>();
    }

    private void Update()
    {
        // Turning off raycastTarget stops those images from receiving clicks, so the player can't
        // leave or open the prize list mid-spin. The loop re-applies this every frame from the
        // spinning flag.
        if(spinning)
        {
            quitButton.GetComponent<Image>().raycastTarget = false;
            prizelistButton.GetComponent<Image>().raycastTarget = false;

            foreach (var image in topbarImages)
            {
                image.raycastTarget = false;
            }
        }
        else
        {
            quitButton.GetComponent<Image>().raycastTarget = true;
            prizelistButton.GetComponent<Image>().raycastTarget = true;

            foreach(var image in topbarImages)
            {
                image.raycastTarget = true;
            }
        }

        // Polled each frame, this shows either the free-spin or the cash-spin control, depending
        // on the token count.
        if(PlayerData.Instance.freeSpinsTokens > 0)
        {
            freespinGameObject.SetActive(true);
            cashspinGameObject.SetActive(false);
        }
        else
        {
            freespinGameObject.SetActive(false);
            cashspinGameObject.SetActive(true);
        }
    }

    public void Spin()
    {
        // The guard makes repeated taps during a spin do nothing. The spinning flag is set inside
        // the coroutine, so it takes effect when the coroutine starts.
        if(!spinning)
        {
            // A free-spin token is used before any cash. Cash is charged only when PlayerData
            // reports no tokens.
            if(PlayerData.Instance.freeSpinsTokens > 0)
            {
                StartCoroutine("StartSpin");
                int tickets = PlayerPrefs.GetInt("FreeSpins");
                tickets--;
                PlayerPrefs.SetInt("FreeSpins", tickets);
            }
            else if (PlayerData.Instance.playerCash > 0)
            {
                StartCoroutine("StartSpin");
                PlayerData.Instance.playerCash--;
                PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
            }
            else
                Debug.Log("You do not have any free spins, casino chips or cash left");
        }
    }

    private IEnumerator StartSpin()
    {
        spinning = true;

        // Outcomes are decided before any animation runs, and the animation only displays them.
        int reel_1 = randomPosition[Random.Range(0, randomPosition.Length)];
        int reel_2 = randomPosition2[Random.Range(0, randomPosition2.Length)];
        int reel_3 = randomPosition2[Random.Range(0, randomPosition2.Length)];

        // The staggered delays start the reel animators one after another, and the 4.5 s wait is
        // the shared spin time before they stop.
        yield return new WaitForSeconds(0.1f);
        reel1.enabled = true;
        yield return new WaitForSeconds(0.2f);
        reel2.enabled = true;
        yield return new WaitForSeconds(0.2f);
        reel3.enabled = true;
        yield return new WaitForSeconds(4.5f);

        // Disabling the Animator freezes the reel, and the anchored Y is then set by hand so the
        // chosen symbol shows. Each reel stops 0.5 s after the one before.
        reel1.enabled = false;
        reel1Transform.anchoredPosition = new Vector2(reel1Transform.anchoredPosition.x, reel_1);
        AudioManager._instance.PlaySound("SlotsStop");

        yield return new WaitForSeconds(0.5f);
        reel2.enabled = false;
        reel2Transform.anchoredPosition = new Vector2(reel2Transform.anchoredPosition.x, reel_2);
        AudioManager._instance.PlaySound("SlotsStop");

        yield return new WaitForSeconds(0.5f);
        reel3.enabled = false;
        reel3Transform.anchoredPosition = new Vector2(reel3Transform.anchoredPosition.x, reel_3);
        AudioManager._instance.PlaySound("SlotsStop");

        // A prize needs all three offsets equal. The offset value picks which prize: 48 booster,
        // -48 cash, -133 gold, -220 weapon, -310 free spin.
        if (reel_1 == 48 && reel_2 == 48 && reel_3 == 48)
        {
            BoosterPrize();
            Debug.Log("U won a booster");
        }
        else if(reel_1 == -48 && reel_2 == -48 && reel_3 == -48)
        {
            CashPrize();
            Debug.Log("You won cash");
        }
        else if(reel_1 == -133 && reel_2 == -133 && reel_3 == -133)
        {
            GoldCoinPrize();
            Debug.Log("You won gold coins");
        }
        else if(reel_1 == -220 && reel_2 == -220 && reel_3 == -220)
        {
            WeaponPrize();
            Debug.Log("You won a weapon");
        }
        else if(reel_1 == -310 && reel_2 == -310 && reel_3 == -310)
        {
            FreeSpinPrize();
            Debug.Log("You won a free spin");
        }
        else if(reel_1 != reel_2 || reel_1 != reel_3 || reel_2 != reel_3)
        {
            // Every drawn offset is one of the five matched above, so reaching this branch means
            // the reels differ and the round is a loss.
            noWinDialog.SetActive(true);
            AudioManager._instance.PlaySound("SlotLose");
        }


        // Cleared only after the prize or loss dialog is shown, so the buttons unlock once the
        // result is displayed.
        spinning = false;
    }

    private void BoosterPrize()
    {
        // Rolls a tag from 0 to 9, the upper bound being excluded, and uses the boosterPrizes
        // entry with that tag.
        int boosterTag = UnityEngine.Random.Range(0, 10);

        string name = null;
        string key = null;
        Sprite image = null;

        // The loop scans the whole list, so if several entries share the tag, the last one wins.
        foreach (BoosterPrizeData p in boosterPrizes)
        {
            if (p.tag == boosterTag)
            {
                name = p.name;
                key = p.key;
                image = p.image;
            }
        }


        // Adds one to the booster's stored count under the entry's PlayerPrefs key. An absent key
        // reads as 0, so the first win stores 1.
        int booster = PlayerPrefs.GetInt(key) + 1;
        PlayerPrefs.SetInt(key, booster);

        // The booster win shows the name only, with the logo hidden.
        youwonText.text = "你获得了一个";
        amountText.text = name;
        amountText.gameObject.SetActive(true);
        imageDisplay.sprite = image;
        freeSpinWinText.SetActive(false);
        imageLogo.gameObject.SetActive(false);
        winDialog.SetActive(true);

        AudioManager._instance.PlaySound("SlotWin");
    }

    private void CashPrize()
    {
        // Rolls a tag from 0 to 3 and looks it up in cashPrizes, where the last matching entry
        // wins.
        int cashTag = UnityEngine.Random.Range(0, 4);
        int amount = 0;

        Sprite image = null;

        foreach (CashPrizeData p in cashPrizes)
        {
            if (p.tag == cashTag)
            {
                amount = p.amount;
                image = p.image;
            }
        }

        // Starts from PlayerData's current cash and writes the sum to PlayerPrefs. Here
        // PlayerData.Instance.playerCash itself is not changed.
        int cash = PlayerData.Instance.playerCash + amount;
        PlayerPrefs.SetInt("PlayerCash", cash);

        youwonText.text = "你获得了";
        amountText.text = amount.ToString();
        amountText.gameObject.SetActive(true);
        imageDisplay.sprite = image;
        imageLogo.sprite = cashImage;
        imageLogo.gameObject.SetActive(true);
        freeSpinWinText.SetActive(false);
        winDialog.SetActive(true);

        cashCoinsUIAnimator.SetTrigger("Cash");

        AudioManager._instance.PlaySound("SlotWin");
    }

    private void GoldCoinPrize()
    {
        // Gold tags run from 0 to 2. The lookup and saving follow the same pattern as CashPrize,
        // but under "PlayerCoins".
        int goldTag = UnityEngine.Random.Range(0, 3);
        int amount = 0;

        Sprite image = null;
        
        foreach (GoldPrizeData p in goldPrizes)
        {
            if (p.tag == goldTag)
            {
                amount = p.amount;
                image = p.image;
            }
        }

        int totalCoins = PlayerData.Instance.playerCoins + amount;
        PlayerPrefs.SetInt("PlayerCoins", totalCoins);

        youwonText.text = "你获得了";
        amountText.text = amount.ToString();
        amountText.gameObject.SetActive(true);
        imageDisplay.sprite = image;
        imageLogo.sprite = goldCoinImage;
        imageLogo.gameObject.SetActive(true);
        freeSpinWinText.SetActive(false);
        winDialog.SetActive(true);

        cashCoinsUIAnimator.SetTrigger("Coins");

        AudioManager._instance.PlaySound("SlotWin");
    }

    private void WeaponPrize()
    {
        // Picks any configured gun uniformly, including one that is already unlocked.
        GunData gun = Configurations.Instance.gunData[UnityEngine.Random.Range(0, Configurations.Instance.gunData.Length)];

        // Saves the unlock flag under the GUN_UNLOCKED format key filled with the gun's name.
        PlayerPrefz.SetBool(string.Format(Configurations.GUN_UNLOCKED, gun.name), true);

        youwonText.text = "你获得了一个";
        amountText.text = gun.name;
        amountText.gameObject.SetActive(true);
        imageDisplay.sprite = gun.gunImage;
        freeSpinWinText.SetActive(false);
        imageLogo.gameObject.SetActive(false);
        winDialog.SetActive(true);

        AudioManager._instance.PlaySound("SlotWin");
    }

    private void FreeSpinPrize()
    {
        int amount = 0;

        // Adds one free spin to the stored "FreeSpins" count, the same key that Spin decrements.
        amount = PlayerPrefs.GetInt("FreeSpins") + 1;
        PlayerPrefs.SetInt("FreeSpins", amount);

        youwonText.text = "你获得了";
        amountText.gameObject.SetActive(false);
        imageLogo.gameObject.SetActive(false);
        freeSpinWinText.SetActive(true);
        imageDisplay.sprite = freeSpinImage;
        winDialog.SetActive(true);

        AudioManager._instance.PlaySound("SlotWin");
    }
}
