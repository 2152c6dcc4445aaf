/*
 * Tracks the player in a timed cycle. First it follows the player for preFireTime. It then plays
 * GunSetSE and holds still for fireTime, then spawns a bullet trace with GunShotSE and restarts
 * the cycle. Once a player has been seen, if the Player object goes missing before stage clear
 * while lives remain, it waits 0.4 seconds and moves to the life icon. From there it takes a life
 * after 0.6 seconds, then every 0.15 seconds. The sprite is half transparent while only following.
 */
using UnityEngine;

/// <summary>
/// 狙撃オブジェクト
/// </summary>
public class Sniping : MonoBehaviour {
	const float HALFINV = 0.5f;
	const float VISIBLE = 1.0f;
	const float BULLET_SCALE = 1.5f;
	const float CHANGE_DIRECT = 0.4f;
	const float DIRECT_SHOT = 0.15f;
	const float DIRECT_FIRSTSHOT = 0.6f;

	public float preFireTime;
	public float fireTime;
	float changeDirectTime;
	float directShotTime;
	/// <summary>
	/// These hold the configured durations, because the countdowns use up preFireTime and fireTime
	/// and StateInitialize restores them.
	/// </summary>
	float savePFT;
	float saveFT;
	bool preFire;
	bool checkSound;
	bool directSwitch;
	bool changeDirect;
	GameObject player;
	GameObject bullet;
	GameObject playerIcon;
	GameObject damage;
	GameManager gmScript;
	SoundManager smScript;
	Color halfInv;
	Color visible;

	void Start () {
		preFire = false;
		directSwitch = false;
		//状態遷移を半透明からスタート
		changeDirect = true;
		changeDirectTime = CHANGE_DIRECT;
		savePFT = preFireTime;
		saveFT = fireTime;
		playerIcon = GameObject.Find ("Indispensables/UI/PlayerLifeIcon");
		bullet = Resources.Load ("Prefabs/Deaths/BulletTrace") as GameObject;
		damage = Resources.Load ("Prefabs/Damage-1") as GameObject;
		gmScript = (GameObject.Find ("Indispensables/Managers/GameManager")).GetComponent ("GameManager") as GameManager;	
		// Both colours come from the sprite's colour at Start and differ only in alpha.
		halfInv = new Color (GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, HALFINV);
		visible = new Color (GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, VISIBLE);
	}
	
	void FixedUpdate () {
		GetPlayer ();
		FireSeriesOfFlow();
		StateAlpha();
		DirectAttack();
	}

	void LateUpdate () {
		GetSoundManagerScript();
	}
	
	void GetPlayer () {
		if (player == null) {
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
	
	void FireSeriesOfFlow () {
		// Once preFire is set, the shot still completes even if the player object disappears. The
		// else branch runs only when no player exists and no aim is in progress.
		if (player != null && !preFire) {
			PrePreFire();
		} else if (preFire) {
			PreFiring();
		} else {
			StateInitialize();
		}
	}
	
	void PrePreFire () {
		// The object follows the player every step until the countdown ends, then stays at that
		// spot while aiming.
		transform.position = player.transform.position;
		// If preFireTime is set to zero or less, preFire is never set, so the object follows
		// without firing.
		if (preFireTime > 0.0f) {
			preFireTime -= Time.fixedDeltaTime;
			if (preFireTime <= 0.0f) {
				preFire = true;
				smScript.GunSetSE();
			}
		}
	}
	
	void PreFiring () {
		if (fireTime > 0.0f) {
			fireTime -= Time.fixedDeltaTime;
			// Fire resets both timers, so each countdown gives exactly one shot.
			if (fireTime <= 0.0f) {
				Fire();
				smScript.GunShotSE();
			}
		}
	}
	
	void Fire () {
		GameObject insBullet =Instantiate (bullet, transform.position, Quaternion.identity) as GameObject;
		insBullet.transform.localScale = new Vector2 (BULLET_SCALE, BULLET_SCALE);
		StateInitialize ();
	}

	void StateAlpha () {
		// Full alpha shows while aiming and during the direct attack, which begins once
		// changeDirect turns false.
		if (preFire || !changeDirect) {
			GetComponent<SpriteRenderer>().color = visible;
		} else {
			GetComponent<SpriteRenderer>().color = halfInv;
		}
	}

	void StateInitialize () {
		preFire = false;
		preFireTime = savePFT;
		fireTime = saveFT;
	}

	void DirectAttack () {
		//ダイレクトアタックフラグがtrueになってからライフが無くなるまで
		if (directSwitch && gmScript.GetLife() > 0) {
			//プレイヤーを追跡後消失したら
			if (player == null && !gmScript.stageClear) {
				// For example, with a 0.02-second fixed step, the 0.4-second wait takes 20 steps
				// of absence.
				if (changeDirect) {
					//半透明から実体に遷移するまで
					changeDirectTime -= Time.fixedDeltaTime;
					if (changeDirectTime <= 0.0f) {
						changeDirect = false;
						transform.position = playerIcon.transform.position;
						smScript.GunSetSE();
						//最初の発射を発射間隔より長くするため
						directShotTime = DIRECT_FIRSTSHOT;
					}
				} else {
					//実体から1ライフ削る発射間隔
					directShotTime -= Time.fixedDeltaTime;
					// The first life is lost 0.6 seconds after moving to the icon, then again at
					// 0.75, 0.9 and so on, until GetLife reaches zero.
					if (directShotTime <= 0.0f) {
						smScript.GunShotSE();
						smScript.DeadPlayerSE();
						gmScript.DecrimentLife();
						// The damage object spawns at the world origin, not at this object's
						// position.
						Instantiate (damage, Vector2.zero, Quaternion.identity);
						directShotTime = DIRECT_SHOT;
						Instantiate (bullet, transform.position, Quaternion.identity);
					}
				}
			//プレイヤーが現れたら
			} else {
				//初めから遷移をやり直す
				changeDirect = true;
				// A returning player restarts the 0.4-second wait and turns the sprite half
				// transparent again.
				changeDirectTime = CHANGE_DIRECT;
			}
		//プレイヤーが居たら専用のフラグをtrueにする。
		//実体の際に特殊な動きをしてはいけないため
		} else if (player != null) {
			// directSwitch is never cleared, so the direct attack stays armed for the rest of this
			// object's life.
			directSwitch = true;
		}
	}
	
	void GetSoundManagerScript () {
		if (!checkSound) {
			GameObject soundManagerObject = GameObject.Find( "SoundManager" );
			// Once a SoundManager is found, checkSound latches and the Find call stops running.
			smScript = soundManagerObject == null ? null : soundManagerObject.GetComponent( "SoundManager" ) as SoundManager;
			if (smScript != null) {
				checkSound = true;
			}
		}
	}
}
