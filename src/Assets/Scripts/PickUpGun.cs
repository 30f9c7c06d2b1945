/*
 * Places a gun pickup whose gun differs from all three equipped guns. When the player touches it,
 * its gun goes into equip slot 3 and the pickup removes itself. Start picks the gun from
 * Configurations.Instance.gunData and shows its image; OnTriggerEnter2D writes the id into the
 * shared WeaponGuns arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickUpGun : MonoBehaviour
{
    public int gunId;
    public GameObject player;
    public Sprite gunSprite;

    public int randomGunChance;

    public int gun1, gun2, gun3;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        gun1 = WeaponGuns.gunIds[0];
        gun2 = WeaponGuns.gunIds[1];
        gun3 = WeaponGuns.gunIds[2];
        randomGunChance = Random.Range(0, Configurations.Instance.gunData.Length);

        // Random.Range with ints excludes the upper bound, so rolls cover every gunData index; it
        // re-rolls until the index matches none of the three equipped ids.
        while(randomGunChance == gun1 || randomGunChance == gun2 || randomGunChance == gun3)
        {
            randomGunChance = Random.Range(0, Configurations.Instance.gunData.Length);
        }

        GetComponent<SpriteRenderer>().sprite = Configurations.Instance.gunData[randomGunChance].gunImage;
        gunId = randomGunChance;      
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // Slot 3 is the fourth, bonus slot. Raising totalEquipableGuns to 4 makes that slot
            // count as equippable.
            WeaponGuns.gunIds[3] = gunId;
            WeaponGuns.totalEquipableGuns = 4;
            Destroy(this.gameObject);
        }
    }
}
