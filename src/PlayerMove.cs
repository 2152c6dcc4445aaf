/*
 * Drives the player: on the ground it walks at a constant speed in the facing direction. On each
 * physics step it sets the jumping and falling flags from the vertical velocity and nudges a body
 * that has stopped while not grounded. Collisions go to PlayerCollision in a fixed order, which
 * writes back into the public flags here, and PlayerAnim reads those flags to pick sprites. Start
 * sets the base speed and forces, then applies upgrade levels saved in PlayerPrefs.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
	private const float FORCED_DISPLACEMENT = 0.1f;    //強制移動力
	/// <summary>
	/// Vertical speeds between -0.05 and 0.05 count as neither jumping nor falling.
	/// </summary>
	private const float ERROR_SPEED = 0.05f;           //誤差認識速度
	private const float SPEED_UP = 0.1f;               //速さ加減法
	private const float SPEED_DOWN = 0.05f;            //減減法
	private const float POWER_UP = 10f;                //力増加法
	private const float POWER_DOWN = 5f;               //力減少法

	public int avoidDead;           //プレイヤーの回避回数
	public float speed;             //プレイヤーの移動する速さ
	public float lightForce;        //通常の速さで移動する時に使う
	public float strongForce;       //強い速さで移動する時に使う
	public float addSpeed;          //プレイヤーの歩く速さのBoost値
	public bool moveGround;         //地面に接触しているか
	public bool turnRight;          //右を向いているか
	public bool jumping;            //ジャンプ中か
	public bool falling;            //落下中か
	public bool colArrow;           //矢印オブジェクトに当たったか

	private float effectSpeed;      //プレイヤーの歩く速さに影響を及ぼすBoost値
	private float effectPower;      //プレイヤーの力に影響を及ぼすBoost値

	private PlayerCollision pcScript;   //PlayerCollisionスクリプトの呼び出し
	private Rigidbody2D myRigidbody;

	private void Start()
	{
		speed = 4f;
		lightForce = 300;
		strongForce = 500;
		addSpeed = 0f;
		moveGround = false;
		turnRight = true;
		jumping = false;
		falling = false;
		colArrow = false;
		effectSpeed = 0f;
		myRigidbody = this.rigidbody2D;
		// This must come after the base values above, because the loaders add to and subtract from
		// them. For example, SpeedUp level 3 and SpeedDown level 2 give effectSpeed 0.3 - 0.1 =
		// 0.2, so the walking speed becomes 4.2.
		LoadEffect();

		pcScript = GetComponent<PlayerCollision>();
	}

	private void FixedUpdate()
	{
		/*プレイヤーの移動など*/
		MoveGround(moveGround, turnRight);
		CheckJumping(colArrow);
		CheckFalling();
		CheckStop();
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Arrow")
		{
			// ArrowUnion runs first to stop the body and set colArrow, so the directional pushes
			// that follow start from rest.
			pcScript.ArrowUnion(col);
			pcScript.ArrowForce(col, lightForce, ref moveGround);
			pcScript.StrongArrowForce(col, strongForce, lightForce, ref moveGround);
		}
		//bool触ると起動するアイテムを動かすか動かさないか
		pcScript.MoveItemCollision(col, true);
		// Runs last on every collision, so the landing and wall probes see the moveGround and
		// colArrow values left by the arrow and item handling.
		pcScript.ColliderManager(col, ref turnRight, ref moveGround);
	}

	/*基本的なプレイヤーの動き*/
	private void MoveGround(bool mg, bool tr)
	{
		if (mg)  //地面にいるかどうか
		{
			// The speed is only applied while grounded; in the air, horizontal speed is left to
			// physics.
			float speeds = speed + addSpeed + effectSpeed;  //移動速さ

			if (tr)  //右を向いているかどうか
			{
				myRigidbody.velocity = new Vector2(speeds, this.rigidbody2D.velocity.y);
			}
			else
			{
				myRigidbody.velocity = new Vector2(-speeds, this.rigidbody2D.velocity.y);
			}
		}
	}

	/*読み込みメソッドを整理してきれいに見せる*/
	private void LoadEffect()
	{
		LoadSpeedUp("PlayerEffectData0");
		LoadSpeedDown("PlayerEffectData1");
		LoadPowerUp("PlayerEffectData2");
		LoadPowerDown("PlayerEffectData3");
		LoadAvoidDead("PlayerEffectData4");
	}

	/*PlaierEffectData0のロード*/
	private void LoadSpeedUp(string loadKey)
	{
		effectSpeed += PlayerPrefs.GetInt(loadKey, 0) * SPEED_UP;
	}

	/*PlaierEffectData1のロード*/
	private void LoadSpeedDown(string loadKey)
	{
		effectSpeed -= PlayerPrefs.GetInt(loadKey, 0) * SPEED_DOWN;
	}

	/*PlaierEffectData2のロード*/
	private void LoadPowerUp(string loadKey)
	{
		effectPower = PlayerPrefs.GetInt(loadKey, 0) * POWER_UP;
		lightForce += effectPower;
		strongForce += effectPower;
	}

	/*PlaierEffectData4のロード*/
	private void LoadAvoidDead(string loadKey)
	{
		avoidDead = PlayerPrefs.GetInt(loadKey, 0);
	}

	/*PlaierEffectData3のロード*/
	private void LoadPowerDown(string loadKey)
	{
		effectPower = PlayerPrefs.GetInt(loadKey, 0) * POWER_DOWN;
		// For example, PowerUp level 2 and PowerDown level 1 leave lightForce at 300 + 20 - 5 =
		// 315 and strongForce at 515.
		lightForce -= effectPower;
		strongForce -= effectPower;
	}

	/*jumpingのチェック*/
	private void CheckJumping(bool check)
	{
		// Rising only counts as a jump once arrow or item contact has set colArrow; any other
		// upward motion leaves jumping false.
		if (myRigidbody.velocity.y >= ERROR_SPEED && check)
		{
			jumping = true;
		}
		else
		{
			jumping = false;
		}
	}

	/*fallingのチェック*/
	private void CheckFalling()
	{
		if (myRigidbody.velocity.y <= -ERROR_SPEED)
		{
			falling = true;
		}
		else
		{
			falling = false;
		}
	}

	/*止まっている場合*/
	private void CheckStop()
	{// y軸変化無し && !moveGround && !jumping && !falling
		if (!falling && !jumping && !moveGround)    //落下、ジャンプ、地上の動きがなかった場合の処理
		{
			// Only an exactly zero velocity while not grounded triggers the 0.1 nudge in the
			// facing direction.
			if (myRigidbody.velocity.x == 0)        //x軸の変化が0だったら
			{
				if (myRigidbody.velocity.y == 0)    //y軸の変化が0だったら
				{
					if (turnRight)              //右を向いていたら
					{
						myRigidbody.velocity = new Vector2(FORCED_DISPLACEMENT, myRigidbody.velocity.y);
					}
					else
					{
						myRigidbody.velocity = new Vector2(-FORCED_DISPLACEMENT, myRigidbody.velocity.y);
					}
				}
			}
		}
	}
}//PlayerMoveクラスの終わり
