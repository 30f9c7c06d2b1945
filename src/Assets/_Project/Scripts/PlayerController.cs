/*
 * Drives a 2D player character in Unity. Start loads per-weapon ammo from PlayerPrefs and the
 * player's health and coins from GameManager. Each frame, unless the game is paused or a round
 * countdown is running, Update picks the bullet and shell spawn points, reads the "Fire2" button
 * and calls the attack method for the gun named in WeaponGuns.activeGun. It then moves and flips
 * the player from the virtual joystick and runs death handling once health reaches zero. Most gun
 * methods check their own ammo counter, spawn a projectile pushed left or right by facingRight,
 * set a lifetime and decrement ammo; rate-limited ones store a next-allowed fire time that Update
 * compares with Time.time. When robotActive is set, shots go through IronsuitAttack and animations
 * through ironsuitAnim, and trigger collisions damage either the player or the ironsuit.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Random = UnityEngine.Random;

public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Hides the inherited Component.transform. Reads return the GameObject's transform, so code
	/// such as transform.position = ... still moves the player, because it goes through the getter.
	/// </summary>
	public new Transform transform
	{
		get
		{
			return gameObject.transform;
		}
		set 
		{
			// Assigning the property itself is discarded; only this warning is logged and the
			// transform is not replaced.
			Debug.LogWarning("Transform is setting");
		}
	}
	/// <summary>
	/// Boost player speed if player collect 'Boost' ammo
	/// </summary>
	public float boostSpeed;

	/// <summary>
	/// For Boost/Extra Attack magnet bonus activation
	/// </summary>
	public bool magnetBooster;

	/// <summary>
	/// Player Speed
	/// </summary>
	public float moveSpeed = 2f;
	
	/// <summary>
	/// Camera Follow
	/// </summary>
	public CameraFollow cameraFollow;
	
	/// <summary>
	/// Joystick for movement
	/// </summary>
	public VirtualJoystick joystick;

	/// <summary>
	/// Starts true, so the Attack() call in Start takes the melee path. The initializer does not
	/// run the setter, so meleSelect and gunSelect keep their scene state until MeleSelected is
	/// first assigned.
	/// </summary>
	private bool _meleSelected = true;
	
	/// <summary>
	/// For dynamic joystick buttons
	/// </summary>
	public bool MeleSelected
	{
		get
		{
			return _meleSelected;
		}
		set
		{
			// The two UI objects are kept opposite, so exactly one of meleSelect and gunSelect is
			// active after each assignment.
			_meleSelected = value;
			meleSelect.SetActive(_meleSelected);
			gunSelect.SetActive(!_meleSelected);
		}
	}
	
	/// <summary>
	/// Called by buttons
	/// </summary>
	public void SetAttack(bool meleSelected)
	{
		// GunHold is cleared before switching. Choosing melee also swings at once through Attack1,
		// while choosing guns does not fire; Update handles gun firing.
		playerAnimator.SetBool("GunHold", false);
		MeleSelected = meleSelected;
		if (MeleSelected) Attack1();
	}

	/// <summary>
	/// Player Attack
	/// </summary>
	public void Attack()
	{
		// A single entry point that routes to melee or gun depending on the current selection.
		if (MeleSelected) Attack1();
		else Attack2();
	}
	
	/// <summary>
	/// Blood Splat
	/// </summary>
	public Transform bloodSplatSpawnPoint;
	
	/// <summary>
	/// Bullet amounts of various weapons
	/// </summary>
	public int bulletAmount, smgBulletAmount, awpBulletAmount, grenadeAmount, flashbombAmount,
		m3BulletAmount, galilBulletAmount, dualGunBulletAmount, chainsawBulletAmount,
		m3goldBulletAmount, minigunBulletAmount, lasergunBulletAmount, m3superBulletAmount,
		bazookaBulletAmount, ak47BulletAmount, m16BulletAmount, littleFriendBulletAmount, m41aBulletAmount, 
		flamethrowerBulletAmount;
	
	/// <summary>
	/// Time check when weapons are fired
	/// </summary>
	public float smgFireTime, galilFireTime, minigunFireTime, chainsawFireTime, lasergunFireTime;
	
	/// <summary>
	/// Firing rate of the weapons
	/// </summary>
	public float smgFireRate = 0.2f, galilFireRate = 0.3f, minigunFireRate = 0.3f, chainsawFireRate = 0.01f,
		lasergunFireRate = 0.3f;
	
	/// <summary>
	/// Minigun Bullet Spawn Position
	/// </summary>
	public Transform minigunBulletSpawn;

	/// <summary>
	/// To check Chainsaw Enemy Collider
	/// </summary>
	public Collider2D chainsawCollider;

	/// <summary>
	/// Lasergun Bullet Prefab to instantiate
	/// </summary>
	public GameObject lasergunBullet;

	/// <summary>
	/// Lasergun bullet spawn position
	/// </summary>
	public Transform lasergunBulletSpawn;
	/// <summary>
	/// Health of the Player
	/// </summary>
	public float playerHealth, playerDamageTake;
	
	/// <summary>
	/// Coins earned by player
	/// </summary>
	public int playerCoins;
	
	/// <summary>
	/// Extra attack damage
	/// </summary>
	public float extraAttackDamage;
	
	/// <summary>
	/// GameObject prefabs of Player
	/// </summary>
	public GameObject playerBloodSplat, bulletShellPrefab, sword, gun, gun2, bulletPrefab, chopper, chopperPortal, chopperGfx;
	
	/// <summary>
	/// Bullet Shell Spawn Position
	/// </summary>
	public Transform bulletShellSpawnPoint, bulletShellSpawnPoint2;

	/// <summary>
	/// Left Bullet Shell fires left side of the player
	/// </summary>
	public GameObject bulletShellLeftPrefab;

	/// <summary>
	/// Weapons Bullet Spawn position
	/// </summary>
	public Transform bulletSpawn;
	
	/// <summary>
	/// Animator for Player
	/// </summary>
	public Animator playerAnimator, bgAnimator;
	
	/// <summary>
	/// Flip player left and right sides
	/// </summary>
	public bool facingRight = true;
	
	/// <summary>
	/// To check Walking
	/// </summary>
	public bool isWalking;
	
	/// <summary>
	/// Chopper going down on landing Runway
	/// </summary>
	public bool chopperDown;

	/// <summary>
	/// Chopper moving speed
	/// </summary>
	public float chopperSpeed = 5f;

	/// <summary>
	/// Shake Camera class
	/// </summary>
	public CameraShaker cameraShake;
	
	/// <summary>
	/// Ironsuit activation
	/// </summary>
	public bool robotActive;
	
	/// <summary>
	/// Ironsuit animator
	/// </summary>
	public Animator ironsuitAnim;
	
	/// <summary>
	/// Ironsuit bullet spawn position
	/// </summary>
	public Transform ironsuitBulletSpawn, ironsuitBulletShellSpawn;
	
	/// <summary>
	/// Temporary ironsuit and player bullet spawn position
	/// </summary>
	public Transform trans, transShell;
	
	/// <summary>
	/// Ironsuit class
	/// </summary>
	public IronSuit ironsuit;
	
	/// <summary>
	/// Time check for ironsuit firing
	/// </summary>
	public float ironsuitFireTime;
	
	/// <summary>
	/// Ironsuit fire rate
	/// </summary>
	public float ironSuitFireRate;
	
	/// <summary>
	/// Ironsuit health and damage
	/// </summary>
	public float ironsuitHealth, ironsuitDamage;
	
	/// <summary>
	/// AWP weapons spawn position
	/// </summary>
	public Transform awpBulletSpawn;
	
	/// <summary>
	/// Aim Time for AWP weapons
	/// </summary>
	public float aimTime;
	
	/// <summary>
	/// Grenade left and right bullet prefab
	/// </summary>
	public GameObject leftGrenadePrefab, rightGrenadePrefab;
	
	/// <summary>
	/// Grenade thrown position
	/// </summary>
	public Transform grenadeThrownPosition;

	/// <summary>
	/// Time check for thrown grenade
	/// </summary>
	public float grenadeThrowTime;
	
	/// <summary>
	/// Grenade throw rate
	/// </summary>
	public float grenadeThrowRate = 1f;
	
	/// <summary>
	/// Throw left and right flashbomb decider
	/// </summary>
	public GameObject leftFlashbombPrefab, rightFlashbombPrefab;

	/// <summary>
	/// Flashbomb is active
	/// </summary>
	public bool flashbombActive;

	/// <summary>
	/// Time check for throw flashbomb
	/// </summary>
	public float flashbombThrowTime;
	
	/// <summary>
	/// Flashbomb throw rate
	/// </summary>
	public float flashbombThroRate = 2f;
	
	/// <summary>
	/// Dual gun spawn point
	/// </summary>
	public Transform dualGun1, dualGun2;
	
	/// <summary>
	/// To check dual gun shoot first
	/// </summary>
	public bool dualGunShootFirst = true;
	
	/// <summary>
	/// Time check for dual gun fire
	/// </summary>
	public float dualFireTime;
	
	/// <summary>
	/// Dual gun fire rate
	/// </summary>
	public float dualFireRate = 0.5f;
	
	/// <summary>
	/// Time check for bazooka fire
	/// </summary>
	public float bazookaFireTime;
	
	/// <summary>
	/// Bazooka fire rate 
	/// </summary>
	public float bazookaFireRate = 1.5f;
	
	/// <summary>
	/// Bazooka prefabs to decide left and right fired position
	/// </summary>
	public GameObject bazookaPrefabLeft, bazookaPrefabRight;
	
	/// <summary>
	/// Bazooka spawn point
	/// </summary>
	public Transform bazookaSpawnPoint;
	
	/// <summary>
	/// Time check for littlefriend
	/// </summary>
	public float littleFriendFireTime;
	
	/// <summary>
	/// Little friend fire rate
	/// </summary>
	public float littleFriendFireRate;
	
	/// <summary>
	/// Littlefriend ammo prefab
	/// </summary>
	public GameObject littlefriendAmmoPrefab;
	
	/// <summary>
	/// Time check form ak47
	/// </summary>
	public float ak47FireTime;
	
	/// <summary>
	/// Ak47 fire rate
	/// </summary>
	public float ak47FireRate = 0.1f;
	
	/// <summary>
	/// TIme check for m16
	/// </summary>
	public float m16FireTime;
	
	/// <summary>
	/// M16 fire rate
	/// </summary>
	public float m16FireRate;
	
	/// <summary>
	/// Time check for m41A
	/// </summary>
	public float m41aFireTime;
	
	/// <summary>
	/// Minimum seconds between M41A shots. M41AAtack sets m41aFireTime to Time.time plus this
	/// value, and Update fires again only once Time.time passes it.
	/// </summary>
	public float m41aFireRate;
	
	/// <summary>
	/// Flamethrower time check
	/// </summary>
	public float flamethrowerFireTime;
	
	/// <summary>
	/// Flamethrower fire rate
	/// </summary>
	public float flamethrowerFireRate = 0.3f;

	/// <summary>
	/// UI objects toggled by the MeleSelected setter, which shows meleSelect for melee and
	/// gunSelect for guns.
	/// </summary>
	public GameObject meleSelect, gunSelect;

	/// <summary>
	/// Casino Chips
	/// </summary>
	public int casinoChips;

	/// <summary>
	/// Initialises state from saved preferences and GameManager, and then performs an initial
	/// Attack() call.
	/// </summary>
	void Start()
	{
		// Chip count shares the "FreeSpins" key with OnTriggerEnter2D, which writes it back when a
		// chip is collected. A missing key yields 0.
		casinoChips = PlayerPrefs.GetInt("FreeSpins");
		// Each ammo field is read by a fixed index into Configurations.Instance.gunData, indexes 0
		// through 18, using the key "GUN_<name>_CLIP". When nothing is saved, the entry's clip
		// value is the default. Reordering gunData would load the wrong clip into these fields,
		// and fewer than 19 entries would fail here.
		bulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[0].name), Configurations.Instance.gunData[0].clip);
		smgBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[1].name), Configurations.Instance.gunData[1].clip);
		awpBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[2].name), Configurations.Instance.gunData[2].clip);
		grenadeAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[3].name), Configurations.Instance.gunData[3].clip);
		flashbombAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[4].name), Configurations.Instance.gunData[4].clip);
		m3BulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[5].name), Configurations.Instance.gunData[5].clip);
		galilBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[6].name), Configurations.Instance.gunData[6].clip);
		dualGunBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[7].name), Configurations.Instance.gunData[7].clip);
		chainsawBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[8].name), Configurations.Instance.gunData[8].clip);
		m3goldBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[9].name), Configurations.Instance.gunData[9].clip);
		minigunBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[10].name), Configurations.Instance.gunData[10].clip);
		lasergunBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[11].name), Configurations.Instance.gunData[11].clip);
		m3superBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[12].name), Configurations.Instance.gunData[12].clip);
		bazookaBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[13].name), Configurations.Instance.gunData[13].clip);
		ak47BulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[14].name), Configurations.Instance.gunData[14].clip);
		m16BulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[15].name), Configurations.Instance.gunData[15].clip);
		littleFriendBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[16].name), Configurations.Instance.gunData[16].clip);
		m41aBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[17].name), Configurations.Instance.gunData[17].clip);
		flamethrowerBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[18].name), Configurations.Instance.gunData[18].clip);

		// OnTriggerEnter2D applies hits only while this value is exactly 1, so setting it to
		// anything else makes the player ignore enemy attacks.
		playerDamageTake = 1;
		cameraShake = FindObjectOfType<CameraShaker>();
		// Health and coins are copied once from GameManager; later changes happen on these local
		// fields.
		playerHealth = GameManager._instance.playerHP;
		playerCoins = GameManager._instance.playerCoins;
		// Overwrites any Inspector value with the Animator on this object. This must come before
		// Attack(), because Attack1 sets triggers on playerAnimator.
		playerAnimator = GetComponent<Animator>();
		// Because MeleSelected starts true, this goes to Attack1, which shows the sword, hides
		// both guns and plays the melee animation for the current melee weapon.
		Attack();
	}
	
	/// <summary>
	/// Per-frame input and state handling. Each weapon block checks activeGun and MeleSelected on
	/// its own, so at most the block for the current gun acts on a given frame, apart from the
	/// generic Attack2 call on button press.
	/// </summary>
	void Update () {

		// Returning early freezes input, movement and death handling while paused or while the
		// round countdown is still positive.
		if (GameManager._instance.paused || GameManager._instance.roundStartTime > 0) return;
		
		// Chooses the transforms read later by IronsuitAttack, Fire and BulletShellSPawn: trans is
		// the bullet origin and transShell is the shell origin.
		if (robotActive)
		{
			trans = ironsuitBulletSpawn;
			transShell = ironsuitBulletShellSpawn;
		}
		else if (robotActive == false && WeaponGuns.activeGun == "Glock18")
		{
			trans = bulletSpawn;
			transShell = bulletShellSpawnPoint;
		}
		else
		{
			// For guns other than Glock18, without the ironsuit, only the shell point changes and
			// trans keeps whatever value it last had.
			transShell = bulletShellSpawnPoint2;
		}

		//AWP has different trans value
		if (WeaponGuns.activeGun == "AWP")
			trans = awpBulletSpawn;

		// Runs on every press regardless of the selected gun or MeleSelected. Attack2 shows the
		// gun models and sets hold animations, but it fires by itself only for Glock18.
		if (CrossPlatformInputManager.GetButtonDown("Fire2") && playerHealth > 0)
		{
			Attack2();
		}
		// Automatic fire: GetButton is true every frame while held, and smgFireTime limits the
		// rate. With the ironsuit on, ironsuitFireTime must also have passed; otherwise nothing
		// fires that frame.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "SMG" &&
		    Time.time > smgFireTime && MeleSelected == false && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && smgBulletAmount > 0)
			{
				// The trigger is set before SMGFire, which plays the out-of-ammo sound if the last
				// round was used.
				playerAnimator.SetTrigger("M4GunAttack");
				SMGFire();
			}
		}
		
		// Holding the button charges an aim. aimTime accumulates frame time, movement slows to 1
		// and the animator speed drops to 0.5 while held.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "AWP" && 
		    MeleSelected == false && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			playerAnimator.SetBool("Aim", true);
			aimTime += Time.deltaTime;
			moveSpeed = 1;
			playerAnimator.SetFloat("Speed", 0.5f);
		}
		else if (CrossPlatformInputManager.GetButtonUp("Fire2") && WeaponGuns.activeGun == "AWP")
		{
			// On release, a shot needs at least 0.5 seconds of aim and remaining ammo. For
			// example, holding for 40 frames at 60 fps gives aimTime of about 0.67, so AWPAttack
			// fires. Both branches reset aimTime and restore moveSpeed to 2 and the animator speed
			// to 1.
			if (CrossPlatformInputManager.GetButtonUp("Fire2") && WeaponGuns.activeGun == "AWP" && 
			    aimTime >= 0.5 && awpBulletAmount > 0)
			{
				AWPAttack();
				aimTime = 0;
				playerAnimator.SetBool("Aim", false);
				moveSpeed = 2;
				playerAnimator.SetFloat("Speed", 1f);
			}
			else
			{
				playerAnimator.SetBool("Aim", false);
				aimTime = 0;
				moveSpeed = 2;
				playerAnimator.SetFloat("Speed", 1f);
			}
		}
		
		// Only the animator trigger is set here. Grenade ammo and grenadeThrowTime change only in
		// GrenadeAttack, which Update does not call.
		if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "Grenade" && 
		    MeleSelected == false && Time.time > grenadeThrowTime && playerHealth > 0)
		{
			if (robotActive)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && grenadeAmount > 0)
			{
				playerAnimator.SetTrigger("GrenadeThrow");
			}
		}
		// As with the grenade, only the animation starts here. FlashBombAttack, not called from
		// Update, spends the flashbomb and sets flashbombThrowTime.
		if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "Flashbomb" && 
		    MeleSelected == false && Time.time > flashbombThrowTime && playerHealth > 0)
		{
			if (robotActive)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && flashbombAmount > 0)
			{
				playerAnimator.SetTrigger("FlashbombThrow");
				
			}
		}
		// Semi-automatic: one shot per press, with no cooldown field. The rate is bounded only by
		// how fast the button is pressed.
		if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "M3" && MeleSelected == false && playerHealth > 0)
		{
			if (robotActive)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && m3BulletAmount > 0)
			{
				playerAnimator.SetTrigger("M3GunShoot");
				M3Attack();
			}
		}

		// Same press-to-fire pattern as M3, using a separate ammo counter.
		if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "M3 Super 90" && 
		    MeleSelected == false && playerHealth > 0)
		{
			if (robotActive)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && m3superBulletAmount > 0)
			{
				playerAnimator.SetTrigger("M3Super90GunShoot");
				M3SuperAttack();
			}
		}
		
		// Same press-to-fire pattern as M3, using the gold variant's counter and animation
		// trigger.
		if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "M3 Gold" && 
		    MeleSelected == false && playerHealth > 0)
		{
			if (robotActive)
			{
				IronsuitAttack();
			}
			else if (robotActive==false && m3goldBulletAmount>0)
			{
				playerAnimator.SetTrigger("M3GoldAttack");
				M3GoldAttack();
			}
		}

		// Held-button automatic fire gated by galilFireTime, which GalilAttack advances by
		// galilFireRate.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Galil" && 
		    MeleSelected == false && Time.time > galilFireTime && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && galilBulletAmount > 0)
			{
				playerAnimator.SetTrigger("GalilGunShoot");
				GalilAttack();
			}
		}

		// Held-button laser gated by lasergunFireTime. Each shot spends 5 ammo inside
		// LasergunAttack.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Lasergun" && 
		    MeleSelected == false && Time.time > lasergunFireTime && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && lasergunBulletAmount > 0)
			{
				playerAnimator.SetTrigger("LaserAttack");
				LasergunAttack();
			}
		}
		else if(CrossPlatformInputManager.GetButtonUp("Fire2") || MeleSelected)
		{
			// When the button is released or melee is chosen, the laser animation flag is cleared
			// so the firing pose stops.
			if (WeaponGuns.activeGun == "Lasergun")
			{
				playerAnimator.SetBool("LaserAttack", false);
			}
		}
		
		// Held-button fire that alternates between the two dual-gun muzzles on successive shots,
		// gated by dualFireTime.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Dual 96G" && 
		    MeleSelected == false && Time.time > dualFireTime && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive==false && dualGunBulletAmount > 0)
			{
				DualGunAttack();
			}
		}

		// While held, the chainsaw collider stays enabled every frame, so contact handling is
		// continuous. Ammo drains separately, once per chainsawFireRate; at the default 0.01 s and
		// 60 fps, that is roughly one unit per frame.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Chainsaw" && 
		    MeleSelected == false && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive==false && chainsawBulletAmount > 0)
			{
				playerAnimator.SetTrigger("ChainsawAttack");
				chainsawCollider.enabled = true;
				if(Time.time > chainsawFireTime)
					ChainsawAttack();
				
			}
		}
		else if (CrossPlatformInputManager.GetButtonUp("Fire2") && WeaponGuns.activeGun == "Chainsaw")
		{
			// Releasing the button turns the damaging collider off again.
			chainsawCollider.enabled = false;
		}
		
		// Held-button minigun fire gated by minigunFireTime. The ironsuit branch here has no
		// ironsuitFireTime check.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Minigun" && 
		    MeleSelected == false && Time.time > minigunFireTime && playerHealth > 0)
		{
			if (robotActive)
			{
				IronsuitAttack();
			}
			else if (robotActive==false && minigunBulletAmount > 0)
			{
				playerAnimator.SetTrigger("MinigunAttack");
				MinigunFire();
			}
		}

		// Press-to-fire with a cooldown: bazookaFireTime is pushed bazookaFireRate seconds ahead
		// on each shot.
		if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "Bazooka" &&
		    MeleSelected == false && Time.time > bazookaFireTime && playerHealth > 0)
		{
			if (robotActive)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && bazookaBulletAmount > 0)
			{
				playerAnimator.SetTrigger("BazookaAttack");
				BazookaAttack();
			}
		}

		// Held-button AK47 fire gated by ak47FireTime, which defaults to a 0.1 s interval.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "AK47" && 
		    MeleSelected == false && Time.time > ak47FireTime && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && ak47BulletAmount > 0)
			{
				playerAnimator.SetTrigger("Ak47Shoot");
				AK47Attack();
			}
		}

		// Held-button M16 fire gated by m16FireTime, using m16FireRate from the Inspector.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "M16" && 
		    MeleSelected == false && Time.time > m16FireTime && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive==false && m16BulletAmount > 0)
			{
				playerAnimator.SetTrigger("M16Shoot");
				M16Attack();
			}
		}

		// Press-to-fire with a cooldown held in littleFriendFireTime.
		if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "Little Friend" && 
		    MeleSelected == false && Time.time > littleFriendFireTime && playerHealth > 0)
		{
			if (robotActive)
			{
				IronsuitAttack();
			}
			else if (robotActive==false && littleFriendBulletAmount>0)
			{
				playerAnimator.SetTrigger("LittleFriendShoot");
				LittlefriendAttack();
			}
		}

		// Held-button M41A fire gated by m41aFireTime.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "M41A" && 
		    MeleSelected == false && Time.time > m41aFireTime && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive==false && m41aBulletAmount>0)
			{
				playerAnimator.SetTrigger("M41AShoot");
				M41AAtack();
			}
		}

		// Held-button flamethrower fire gated by flamethrowerFireTime.
		if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Flamethrower" && 
		    MeleSelected == false && Time.time > flamethrowerFireTime && playerHealth > 0)
		{
			if (robotActive && Time.time > ironsuitFireTime)
			{
				IronsuitAttack();
			}
			else if (robotActive == false && flamethrowerBulletAmount > 0)
			{
				playerAnimator.SetTrigger("FlamethrowerShoot");
				FlamethrowerAttack();
			}
		}
		else if(CrossPlatformInputManager.GetButtonUp("Fire2") || MeleSelected)
		{
			// Clears the flamethrower animation flag on release or when melee is chosen, matching
			// the laser handling above.
			if (WeaponGuns.activeGun == "Flamethrower")
			{
				playerAnimator.SetBool("FlamethrowerShoot", false);
			}
		}
		
		// Movement happens only while the player is alive.
		if (playerHealth > 0 && GameManager._instance.roundStartTime <= 0)
		{
			MovePlayer();
		}
		
		// This block runs on every frame while health is at or below zero, so the death trigger,
		// SaveCoins and the background trigger are repeated each frame. Setting moveSpeed to 0
		// also stops any AWP aim logic from restoring motion until it sets moveSpeed back to 2.
		if (playerHealth <= 0)
		{
			playerAnimator.SetTrigger("PlayerDeath");
			GameManager._instance.SaveCoins();
			bgAnimator.SetTrigger("EndDeath");
			moveSpeed = 0;
		}
	}
	
	/// <summary>
	/// Clamps the position first and then applies this frame's joystick step, so the player may sit
	/// slightly past a bound until the next frame's clamp.
	/// </summary>
	private void MovePlayer()
	{
		//PLAYERS Y AXIS BOUNDARY REMLATED
		if (transform.position.y >= -11.8f)
		{
			// The y range is -18.2 to -11.8. For example, y = -11.5 snaps to -11.8. Reaching
			// exactly a bound also snaps, which leaves the value unchanged.
			transform.position = new Vector3(transform.position.x,-11.8f, transform.position.z);
		}
		if (transform.position.y <= -18.2f)
		{
			transform.position = new Vector3(transform.position.x,-18.2f, transform.position.z);
		}
		//PLAYERS X AXIS BOUNDARY REMLATED
		if (transform.position.x <= -11)
		{
			// Only a left x limit of -11 is enforced; there is no right-side clamp.
			transform.position = new Vector3(-11,transform.position.y, transform.position.z);
		}

		//TAKING REFERECE FROM JOYSTICK FOR MOVEMENT
		var move = new Vector3(joystick.Horizontal(), joystick.Vertical(), 0);
		// The step equals the joystick axes times frame time times the sum of base and boost
		// speed. For example, Horizontal 1, moveSpeed 2, boostSpeed 0.5 and a 0.02 s frame move
		// the player 0.05 units right.
		transform.position = transform.position + move * Time.deltaTime * (moveSpeed + boostSpeed);
		
		//To flip player wether if we are moving to the right or left side
		FlipPlayer();

		//Walking Mechanism
		if (joystick.Horizontal() != 0 || (joystick.Vertical() != 0))
		{
			// Any non-zero axis counts as walking, including small diagonal drift.
			isWalking = true;
		}
		else
		{
			isWalking = false;
		}
		//Plays walking animation based on the check
		if (robotActive)
		{
			// The ironsuit and player animators use differently cased parameter names, so each
			// must match its own controller.
			ironsuitAnim.SetBool("Playerwalking", isWalking);
		}
		else
		{
			playerAnimator.SetBool("PlayerWalking", isWalking);
		}
	}
	
	/// <summary>
	/// Chopper going down animation/mechanism
	/// </summary>
	public void ChopperDown()
	{
		// Moves one frame's step per call along the chopper's local up axis, so it must be called
		// every frame until chopperDown becomes true. At speed 5 and a 0.02 s frame, each call
		// moves 0.1 units.
		chopper.transform.Translate(Vector3.up * -chopperSpeed * Time.deltaTime);
		if (chopper.transform.position.y < -9)
		{
			// The chopper graphics appear once it descends below y = -9.
			chopperGfx.SetActive(true);
		}
		if (chopper.transform.position.y <= -13.5f)
		{
			// At y = -13.5 or lower the descent stops. Speed is zeroed, the chopper is detached
			// from its parent, keeping its world position, and the portal is shown.
			chopperDown = true;
			chopperSpeed = 0;
			chopper.transform.parent = null;
			chopperPortal.SetActive(true);
		} 
	}

	/// <summary>
	/// Chopper going Up animation/Mechanism
	/// </summary>
	public void ChopperUp()
	{
		// Speed is set back to 5 because ChopperDown leaves it at 0. The chopper then climbs one
		// frame's step per call.
		chopperSpeed = 5;
		chopper.transform.Translate(Vector3.up * chopperSpeed * Time.deltaTime);
		if (chopper.transform.position.y > 11)
		{
			chopperSpeed = 0;
			return;
		}
	}
	
	/// <summary>
	/// Flip Player according to moving forward/Backward
	/// </summary>
	private void FlipPlayer()
	{
		// Flips only when the stick points against the current facing. A zero horizontal input
		// keeps the last facing.
		if ((joystick.Horizontal() > 0 && !facingRight) || joystick.Horizontal() < 0 && facingRight)
		{
			facingRight = !facingRight;
			// Negating the x scale mirrors the whole hierarchy, so child spawn points switch sides
			// with the player and bullets leave from the facing side.
			Vector2 theScale = transform.localScale;
			theScale.x *= -1;
			transform.localScale = theScale;
		}
	}

	/// <summary>
	/// Player Melee Attack
	/// </summary>
	public void Attack1()
	{
		// Shows only the melee model before animating, so visuals are correct even if the attack
		// below is skipped.
		sword.SetActive(true);
		gun.SetActive(false);
		gun2.SetActive(false);
		// Zero health still passes this check; only negative health suppresses the swing.
		if (playerHealth >= 0)
		{
			AudioManager._instance.PlaySound("MeleeAttack");
			if (robotActive)
			{
				ironsuitAnim.SetTrigger("RoboMeleeAttack");
			}
			else
			{
				// The melee weapon name picks the animation trigger. Unknown names play the sound
				// but no animation.
				switch (WeaponMelee.meleeweaponName)
				{
					case "Bat":
						playerAnimator.SetTrigger("BatAttack");
						break;
					case "Hammer":
						playerAnimator.SetTrigger("HammerAttack");
						break;
					case "Knife":
						playerAnimator.SetTrigger("KnifeAttack");
						break;
					default:
						break;
				}
			}
		}
	}
	/// <summary>
	/// Player Gun Attack
	/// </summary>
	public void Attack2()
	{
		// Shows both gun models and hides the sword on every call, whatever the active gun.
		gun.SetActive(true);
		gun2.SetActive(true);
		sword.SetActive(false);
		// When sameHands is false, the chainsaw uses its own running pose and other guns use
		// GunHold. When it is true, both poses are cleared.
		if (WeaponGuns.sameHands == false)
		{
			if (WeaponGuns.activeGun == "Chainsaw")
			{
				playerAnimator.SetBool("ChainsawRunning", true);
			}
			else
			{
				playerAnimator.SetBool("GunHold", true);
			}
		}
		else if(WeaponGuns.sameHands)
		{
			playerAnimator.SetBool("GunHold", false);
			playerAnimator.SetBool("ChainsawRunning", false);
		}

		// Only Glock18 fires from here. Other guns fire from their own blocks in Update.
		switch (WeaponGuns.activeGun)
		{
			case "Glock18":
				if (bulletAmount > 0)
				{
					Fire();
				}
				else
				{
					AudioManager._instance.PlaySound("OutAmmo");
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Attack with AWP
	/// </summary>
	public void AWPAttack()
	{
		// Sniper shot: one projectile with a 50-unit impulse and a 5.1 s lifetime, much longer
		// than the other guns. It also spawns a shell and sets GameManager.useAWP.
		if (awpBulletAmount > 0)
		{
			playerAnimator.SetTrigger("AWPShoot");
			AudioManager._instance.PlaySound("Sniper");
			var bullet = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
			StartCoroutine(BulletShellSPawn());
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 5.1f);
			awpBulletAmount--;
			GameManager._instance.useAWP = true;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Attack with M3
	/// </summary>
	public void M3Attack()
	{
		if (m3BulletAmount > 0)
		{
			AudioManager._instance.PlaySound("M3");
			// Three pellets spread vertically by 1.5 units: below, at and above the AWP muzzle.
			// Their 0.1 s lifetime gives the spread a short reach.
			Vector3 position = new Vector3(0, 1.5f);
			var bullet = Instantiate(bulletPrefab, awpBulletSpawn.position - position, Quaternion.identity);
			var bullet2 = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
			var bullet3 = Instantiate(bulletPrefab, awpBulletSpawn.position + position, Quaternion.identity);

			if (facingRight)
			{
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
				bullet2.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
				bullet3.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			}
			else if (facingRight == false)
			{
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
				bullet2.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
				bullet3.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			}
			Destroy(bullet, 0.1f);
			Destroy(bullet2, 0.1f);
			Destroy(bullet3, 0.1f);
			m3BulletAmount--;
			// Marks the M3 as used in GameManager. The Super and Gold variants do not set this
			// flag.
			GameManager._instance.useM3 = true;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// M3 Super 90 Attack
	/// </summary>
	public void M3SuperAttack()
	{
		// Same three-pellet pattern and sound as M3, drawing on m3superBulletAmount.
		if (m3superBulletAmount > 0)
		{
			AudioManager._instance.PlaySound("M3");
			Vector3 position = new Vector3(0, 1.5f);
			var bullet = Instantiate(bulletPrefab, awpBulletSpawn.position - position, Quaternion.identity);
			var bullet2 = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
			var bullet3 = Instantiate(bulletPrefab, awpBulletSpawn.position + position, Quaternion.identity);

			if (facingRight)
			{
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
				bullet2.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
				bullet3.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			}
			else if (facingRight == false)
			{
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
				bullet2.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
				bullet3.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			}
			Destroy(bullet, 0.1f);
			Destroy(bullet2, 0.1f);
			Destroy(bullet3, 0.1f);
			m3superBulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// M3 Gold Attack
	/// </summary>
	public void M3GoldAttack()
	{
		// Same three-pellet pattern as M3. It also plays the out-of-ammo sound right after the
		// last pellet is fired, not only on an empty attempt.
		if (m3goldBulletAmount > 0)
		{
			AudioManager._instance.PlaySound("M3");
			Vector3 position = new Vector3(0, 1.5f);
			var bullet = Instantiate(bulletPrefab, awpBulletSpawn.position - position, Quaternion.identity);
			var bullet2 = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
			var bullet3 = Instantiate(bulletPrefab, awpBulletSpawn.position + position, Quaternion.identity);

			if (facingRight)
			{
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
				bullet2.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
				bullet3.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			}
			else if (facingRight == false)
			{
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
				bullet2.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
				bullet3.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			}
			Destroy(bullet, 0.1f);
			Destroy(bullet2, 0.1f);
			Destroy(bullet3, 0.1f);
			m3goldBulletAmount--;
			if(m3goldBulletAmount <= 0)
				AudioManager._instance.PlaySound("OutAmmo");
		}	
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Player Grenade Attack
	/// </summary>
	public void GrenadeAttack()
	{
		// Sets the throw cooldown checked by Update, then spawns a direction-specific grenade
		// prefab. No force is applied here.
		if (grenadeAmount > 0)
		{
			grenadeThrowTime = Time.time + grenadeThrowRate;
			if (facingRight)
			{
				Instantiate(rightGrenadePrefab, grenadeThrownPosition.position, Quaternion.identity);
			}
			else if (facingRight == false)
			{
				Instantiate(leftGrenadePrefab, grenadeThrownPosition.position, Quaternion.identity);
			}
			grenadeAmount--;
			// Warns on the throw that empties the stock, for example when going from 1 to 0.
			if(grenadeAmount <= 0)
				AudioManager._instance.PlaySound("OutAmmo");
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}
	
	/// <summary>
	/// Player Flashbomb Attack
	/// </summary>
	public void FlashBombAttack()
	{
		// Uses the grenade throw position. Unlike the other attacks, an empty stock plays no
		// sound.
		if (flashbombAmount > 0)
		{
			flashbombThrowTime = Time.time + flashbombThroRate;
			if (facingRight)
			{
				Instantiate(rightFlashbombPrefab, grenadeThrownPosition.position, Quaternion.identity);
			}
			else if (facingRight == false)
			{
				Instantiate(leftFlashbombPrefab, grenadeThrownPosition.position, Quaternion.identity);
			}
			flashbombAmount--;
			if(flashbombAmount <= 0)
				AudioManager._instance.PlaySound("OutAmmo");
			// Starts the delayed flash effect for this throw. Overlapping throws run independent
			// coroutines that each set and clear flashbombActive.
			StartCoroutine(ActiveFlash());
		}
	}

	IEnumerator ActiveFlash()
	{
		// flashbombActive turns on 1.6 s after the throw and stays on for a number of seconds
		// equal to the stored damage value of gunData[4]. That value is read from
		// "GUN_<name>_DAMAGE" and defaults to the entry's damage.
		yield return new WaitForSeconds(1.6f);
		AudioManager._instance.PlaySound("Flashbomb");
		flashbombActive = true;
		yield return new WaitForSeconds(PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE", Configurations.Instance.gunData[4].name), Configurations.Instance.gunData[4].damage));
		flashbombActive = false;
	}
	
	/// <summary>
	/// Player SMG Attack
	/// </summary>
	public void SMGFire()
	{
		// The cooldown is set before spawning. The bullet starts at bulletSpawn and lives 0.1 s,
		// so the SMG has short range.
		if (smgBulletAmount > 0)
		{
			smgFireTime = Time.time + smgFireRate;
			AudioManager._instance.PlaySound("SMG");
			var bullet = Instantiate(bulletPrefab, bulletSpawn.transform.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.1f);

			smgBulletAmount--;
			// Warns immediately when the shot that used the last round leaves the magazine empty.
			if (smgBulletAmount <= 0)
				AudioManager._instance.PlaySound("OutAmmo");
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Lasergun Attack
	/// </summary>
	public void LasergunAttack()
	{
		// Any positive count allows a shot that costs 5. For example, 3 remaining becomes -2,
		// after which the greater-than-zero check blocks further shots.
		if (lasergunBulletAmount > 0)
		{
			AudioManager._instance.PlaySound("Laser");
			lasergunFireTime = Time.time + lasergunFireRate;
			var bullet = Instantiate(lasergunBullet, lasergunBulletSpawn.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.5f);
			lasergunBulletAmount -= 5;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Flamethrower Attack
	/// </summary>
	public void FlamethrowerAttack()
	{
		if (flamethrowerBulletAmount > 0)
		{
			AudioManager._instance.PlaySound("Flamethrower");
			flamethrowerFireTime = Time.time + flamethrowerFireRate;
			// Uses the laser projectile prefab and muzzle, but its 0.07 s lifetime limits reach.
			// Each shot costs 1 ammo.
			var bullet = Instantiate(lasergunBullet, lasergunBulletSpawn.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.07f);
			flamethrowerBulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Ironsuit attack
	/// </summary>
	public void IronsuitAttack()
	{
		// The ironsuit shoots without ammo. Only ironsuitFireTime limits it, and only in the
		// Update blocks that check it.
		ironsuitFireTime = Time.time + ironSuitFireRate;
		ironsuitAnim.SetTrigger("RoboGunAttack");
		AudioManager._instance.PlaySound("Glock18");
		StartCoroutine(BulletShellSPawn());
		// Spawns at trans, which Update points to the ironsuit muzzle while robotActive is set.
		var bullet = Instantiate(bulletPrefab, trans.position, Quaternion.identity);
		if (facingRight)
			bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
		else if (facingRight == false)
			bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
		Destroy(bullet, 0.3f);
	}
	/// <summary>
	/// Player Glock18 Pistol Attack
	/// </summary>
	private void Fire()
	{
		// Glock18 shot from trans, which Update sets to bulletSpawn when not in the ironsuit. The
		// animation goes to whichever animator is active.
		if (bulletAmount > 0)
		{
			Debug.Log("Bullet Fired");
			if (robotActive)
			{
				ironsuitAnim.SetTrigger("RoboGunAttack");
			}
			else
			{
				playerAnimator.SetTrigger("GunAttack");
			}

			AudioManager._instance.PlaySound("Glock18");
			var bullet = Instantiate(bulletPrefab, trans.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if(facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.2f);
			bulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}
	
	/// <summary>
	/// Dual Gun Attack
	/// </summary>
	public void DualGunAttack()
	{
		if(dualGunBulletAmount>0)
		{
			dualFireTime = Time.time + dualFireRate;
			// Alternates muzzles: the first shot uses dualGun1, the next dualGun2, then dualGun1
			// again. The flag flips after each successful shot.
			if (dualGunShootFirst)
			{
				playerAnimator.SetTrigger("DualGunAttack1");
				AudioManager._instance.PlaySound("Dual");
				var bullet = Instantiate(bulletPrefab, dualGun1.position, Quaternion.identity);
				if (facingRight)
					bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
				else if (facingRight == false)
					bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
				Destroy(bullet, 0.2f);
			}
			else if (dualGunShootFirst == false)
			{
				playerAnimator.SetTrigger("DualGunAttack2");
				AudioManager._instance.PlaySound("Dual");
				var bullet = Instantiate(bulletPrefab, dualGun2.position, Quaternion.identity);
				if (facingRight)
					bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
				else if (facingRight == false)
					bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
				Destroy(bullet, 0.2f);
			}
			dualGunBulletAmount--;
			dualGunShootFirst = !dualGunShootFirst;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	public void ChainsawAttack()
	{
		// No projectile is spawned. Damage comes from chainsawCollider, which Update enables while
		// the button is held; this method only drains ammo at chainsawFireRate and plays the
		// sound.
		if (chainsawBulletAmount > 0)
		{
			AudioManager._instance.PlaySound("Chainsaw");
			chainsawFireTime = Time.time + chainsawFireRate;
			chainsawBulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Bazooka Attack
	/// </summary>
	public void BazookaAttack()
	{
		if(bazookaBulletAmount > 0)
		{
			// Spawns a direction-specific rocket prefab with a 10-unit impulse. No destroy timer
			// is set here.
			bazookaFireTime = Time.time + bazookaFireRate;
			if (facingRight)
			{
				var bullet = Instantiate(bazookaPrefabRight, bazookaSpawnPoint.position, Quaternion.identity);
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 10, ForceMode2D.Impulse);
				
			}	
			else if (facingRight == false)
			{
				var bullet2 = Instantiate(bazookaPrefabLeft, bazookaSpawnPoint.position, Quaternion.identity);
				bullet2.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 10, ForceMode2D.Impulse);
			}	
			bazookaBulletAmount--;
		}
		else
		{
			Debug.Log("Out Ammo");
			AudioManager._instance.PlaySound("OutAmmo");
		}
		
	}
	
	/// <summary>
	/// Minigun Attack
	/// </summary>
	public void MinigunFire()
	{
		// Minigun bullets come from their own muzzle and live 0.15 s. The rate comes from
		// minigunFireTime.
		if (minigunBulletAmount > 0)
		{
			AudioManager._instance.PlaySound("Minigun");
			minigunFireTime = Time.time + minigunFireRate;
			var bullet = Instantiate(bulletPrefab, minigunBulletSpawn.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.15f);
			minigunBulletAmount--;
			// Warns right after the shot that empties the minigun.
			if(minigunBulletAmount <= 0)
				AudioManager._instance.PlaySound("OutAmmo");
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}
	
	/// <summary>
	/// Galil Attack
	/// </summary>
	public void GalilAttack()
	{
		// Galil rounds share the AWP muzzle and live 0.3 s.
		if (galilBulletAmount > 0)
		{
			AudioManager._instance.PlaySound("Galil");
			galilFireTime = Time.time + galilFireRate;
			var bullet = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.3f);
			galilBulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Fires from the AWP muzzle and ejects a shell 0.1 s later through BulletShellSPawn.
	/// </summary>
	public void AK47Attack()
	{
		if (ak47BulletAmount > 0)
		{
			AudioManager._instance.PlaySound("AK47");
			ak47FireTime = Time.time + ak47FireRate;
			StartCoroutine(BulletShellSPawn());
			var bullet = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.3f);
			ak47BulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Same pattern as AK47, including its sound, but with its own ammo and m16FireRate.
	/// </summary>
	public void M16Attack()
	{
		if (m16BulletAmount > 0)
		{
			AudioManager._instance.PlaySound("AK47");
			m16FireTime = Time.time + m16FireRate;
			StartCoroutine(BulletShellSPawn());
			var bullet = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.3f);
			m16BulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}
	
	/// <summary>
	/// Same pattern as AK47, with its own sound, ammo and m41aFireRate.
	/// </summary>
	public void M41AAtack()
	{
		if (m41aBulletAmount > 0)
		{
			AudioManager._instance.PlaySound("M41A");
			m41aFireTime = Time.time + m41aFireRate;
			StartCoroutine(BulletShellSPawn());
			var bullet = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			Destroy(bullet, 0.3f);
			m41aBulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}

	/// <summary>
	/// Spawns its own ammo prefab with no sound and no destroy timer. The cooldown is
	/// littleFriendFireRate.
	/// </summary>
	public void LittlefriendAttack()
	{
		if (littleFriendBulletAmount > 0)
		{
			littleFriendFireTime = Time.time + littleFriendFireRate;
			var bullet = Instantiate(littlefriendAmmoPrefab, awpBulletSpawn.position, Quaternion.identity);
			if (facingRight)
				bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
			else if (facingRight == false)
				bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
			littleFriendBulletAmount--;
		}
		else AudioManager._instance.PlaySound("OutAmmo");
	}
	/// <summary>
	/// Player health trigger checking with enemy bullet/attack
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		// Regular enemy hits count only while playerDamageTake equals 1. The Enemy component is
		// looked up on the collider's parent chain to play its attack sound.
		if (col.gameObject.tag == "EnemyAttack" && (playerDamageTake == 1))
		{
			var sound = col.gameObject.GetComponentInParent<Enemy>().zombieAttackSound;
			col.gameObject.GetComponentInParent<Enemy>().PlaySound(sound);
			AudioManager._instance.PlaySound("PlayerHurt");	
			if (robotActive)
			{
				// In the ironsuit, a hit costs the suit 0.1 health and the player's own health is
				// untouched.
				ironsuit.health -= 0.1f * playerDamageTake;
			}
			else
			{
				StartCoroutine(BloodSplat());
				// Without the suit, each hit removes 4 health. For example, 64 becomes 60, which
				// is at or below the threshold and switches the background to the extreme blood
				// effect.
				playerHealth -= 4 * playerDamageTake;
				playerAnimator.SetTrigger("PlayerHitNormal");
				if (playerHealth <= 60)
				{
					bgAnimator.SetTrigger("BloodBGExtreme");
				}
				else
				{
					bgAnimator.SetTrigger("BloodBG");
				}
			}
			
			// Checked even after an ironsuit hit, using the player's own health.
			if (playerHealth <= 0)
			{
				// Disabling the box collider stops further trigger events once the player dies.
				GetComponent<BoxCollider2D>().enabled = false;
				AudioManager._instance.PlaySound("PlayerDeath");
			}
		}
		
		// Big-zombie hits use the damage value of the BigEnemy component in the collider's parent
		// chain, for both the suit and the player.
		if (col.gameObject.tag == "BigZombieAttackTrigger" && (playerDamageTake == 1))
		{
			col.gameObject.GetComponentInParent<BigEnemy>().PlaySound("ZombieAttack2");
			AudioManager._instance.PlaySound("PlayerHurt");
			if (robotActive)
			{
				ironsuit.health -= col.gameObject.GetComponentInParent<BigEnemy>().damage * playerDamageTake;
			}
			else
			{
				StartCoroutine(BloodSplat());
				playerHealth -= col.gameObject.GetComponentInParent<BigEnemy>().damage * playerDamageTake;
				playerAnimator.SetTrigger("PlayerHitNormal");
				if (playerHealth <= 60)
				{
					bgAnimator.SetTrigger("BloodBGExtreme");
				}
				else
				{
					bgAnimator.SetTrigger("BloodBG");
				}
			}
			
			if (playerHealth <= 0)
			{
				GetComponent<BoxCollider2D>().enabled = false;
				AudioManager._instance.PlaySound("PlayerDeath");
			}
		}

		// Only increments the GameManager counter; the token object is not removed here.
		if (col.gameObject.tag == "BlueToken")
		{
			AudioManager._instance.PlaySound("Collect");
			GameManager._instance.blueCoinsCollected++;
		}

		if (col.gameObject.tag == "CasinoChips")
		{
			AudioManager._instance.PlaySound("Collect");
			// Collection is capped at 12: stored 11 becomes 12 and is saved, while at 12 a chip
			// plays the sound but adds nothing. The check reads the saved value, while the
			// increment uses the in-memory field loaded in Start.
			if (PlayerPrefs.GetInt("FreeSpins") < 12)
			{
				casinoChips++ ;
				PlayerPrefs.SetInt("FreeSpins", casinoChips);
			}
		}
	}
	/// <summary>
	/// Player blood splat spawn after every hitting.
	/// </summary>
	IEnumerator BloodSplat()
	{
		// The blood splat appears 0.3 s after a hit at the splat point and is removed after 7 s.
		yield return new WaitForSeconds(0.3f);
		var blood = Instantiate(playerBloodSplat, bloodSplatSpawnPoint.position, Quaternion.identity);
		Destroy(blood, 7);
	}

	/// <summary>
	/// After 0.1 s, a shell is spawned at transShell. The position is read when the delay ends, so
	/// a spawn-point change in Update during the delay moves it.
	/// </summary>
	IEnumerator BulletShellSPawn()
	{
		yield return new WaitForSeconds(0.1f);
		// Facing left spawns bulletShellPrefab, and facing right spawns bulletShellLeftPrefab.
		// Each shell is destroyed after 2 s.
		if (facingRight == false)
		{
			GameObject bulletShell = Instantiate(bulletShellPrefab, transShell.position, Quaternion.identity);
			Destroy(bulletShell, 2);
		}
		else if (facingRight == true)
		{
			var bulletShell = Instantiate(bulletShellLeftPrefab, transShell.position, Quaternion.identity);
			Destroy(bulletShell, 2);
		}
	}
}
