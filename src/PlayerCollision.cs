/*
 * Turns the player's collisions into movement and state changes on PlayerMove. Arrows and items
 * push the body with a light or strong force. Block hits are checked against child probe points to
 * decide landing and wall turns. Death contacts either spend an avoidance or mark the player dead,
 * and Goal contacts remove the player and report a clear. PlayerMove calls the arrow, item and
 * collider handlers, and PlayerState calls the death and goal checks; the results go back through
 * ref parameters or PlayerMove's public fields. The force helpers use direction codes 0 up, 1
 * right, 2 down and 3 left.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
	private SoundManager smScript;       //SoundManagerスクリプトの呼び出し
	private PlayerMove pmScript;         //PlayerMoveスクリプトの呼び出し
	private MouseManager mmScript;       //MouseManagerスクリプトの呼び出し

	private void Start()
	{
		smScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		pmScript = GetComponent<PlayerMove>();
		mmScript = GameObject.Find("Indispensables/Managers/MouseManager").GetComponent<MouseManager>();
	}

	/*当たり判定の管理*/
	public void ColliderManager(Collision2D col, ref bool turnRight, ref bool moveGround)
	{
		// Passing pmScript.colArrow by ref lets LandingGround clear PlayerMove's flag directly.
		LandingGround(col, ref moveGround, ref pmScript.colArrow);
		// The right check runs before the left one. If the right probes flip turnRight to false
		// and a Block also sits at a left probe, the left check flips it straight back to true.
		HittingRightWall(col, ref turnRight);
		HittingLeftWall(col, ref turnRight);
	}

	/*地面に着いたのかいないのかを判断する*/
	private void LandingGround(Collision2D col, ref bool moveGround, ref bool colArrow)
	{
		if (col.gameObject.tag == "Block")
		{
			// Probing only happens after an arrow push or while not grounded, so a player already
			// walking on blocks skips the overlap queries.
			if (colArrow || !moveGround)
			{
				//現時点では、Playerの外周の幅に合わせて２つある
				GameObject GroundL = this.transform.FindChild("GroundL").gameObject;
				GameObject GroundR = this.transform.FindChild("GroundR").gameObject;

				// Index 0 holds the colliders at the GroundL point and index 1 those at GroundR; a
				// Block at either point counts as landing.
				Collider2D[][] Grounds = new Collider2D[2][]; //Overlapで得た当たり判定を格納する2次元配列

				//配列にそれぞれの位置を基準に取得した二次元元素を格納する
				Grounds[0] = Physics2D.OverlapPointAll(GroundL.transform.position);
				Grounds[1] = Physics2D.OverlapPointAll(GroundR.transform.position);

				foreach (Collider2D[] Obj in Grounds)
				{
					foreach (Collider2D colider in Obj)
					{
						if (colider.gameObject.tag == "Block")
						{
							moveGround = true;  //ブロック上にいる
							colArrow = false;	//Arrow上にはいない
							// break leaves only the inner loop, so the other probe is still
							// scanned, and a second hit just sets the same values again.
							break;
						}
					}
				}
			}
		}
	}

	/*右の壁に当たったかどうか*/
	private void HittingRightWall(Collision2D col, ref bool turnRight)
	{
		// Only the side being faced is probed, so a wall behind the player never turns it.
		if (turnRight)
		{
			GameObject RightWUp = this.transform.FindChild("WallRightUp").gameObject;
			GameObject RightWCenter = this.transform.FindChild("WallRight").gameObject;
			GameObject RightWDown = this.transform.FindChild("WallRightDown").gameObject;

			Collider2D[][] Walls = new Collider2D[3][]; //Overlapで得た当たり判定を格納する2次元配列

			//配列にそれぞれの位置を基準に取得した二次元元素を格納する
			Walls[0] = Physics2D.OverlapPointAll(RightWUp.transform.position);
			Walls[1] = Physics2D.OverlapPointAll(RightWCenter.transform.position);
			Walls[2] = Physics2D.OverlapPointAll(RightWDown.transform.position);

			foreach (Collider2D[] Obj in Walls)
			{
				foreach (Collider2D colider in Obj)
				{
					if (colider.gameObject.tag == "Block")
					{
						turnRight = false;
						break;
					}
				}
			}
		}
	}

	/*左の壁に当たったかどうか*/
	private void HittingLeftWall(Collision2D col, ref bool turnRight)
	{
		if (!turnRight)
		{
			GameObject LeftWUp = this.transform.FindChild("WallLeftUp").gameObject;
			GameObject LeftWCenter = this.transform.FindChild("WallLeft").gameObject;
			GameObject LeftWDown = this.transform.FindChild("WallLeftDown").gameObject;

			Collider2D[][] Walls = new Collider2D[3][]; //Overlapで得た当たり判定を格納する2次元配列

			//配列にそれぞれの位置を基準に取得した二次元元素を格納する
			Walls[0] = Physics2D.OverlapPointAll(LeftWUp.transform.position);
			Walls[1] = Physics2D.OverlapPointAll(LeftWCenter.transform.position);
			Walls[2] = Physics2D.OverlapPointAll(LeftWDown.transform.position);

			foreach (Collider2D[] Obj in Walls)
			{
				foreach (Collider2D colider in Obj)
				{
					if (colider.gameObject.tag == "Block")
					{
						turnRight = true;
						break;
					}
				}
			}
		}
	}

	/*当たった矢印を削除する*/
	public void ArrowUnion(Collision2D col)
	{
		// Destroy takes effect at the end of the frame, so ArrowForce, which PlayerMove calls
		// right after this, can still read the arrow's name.
		Destroy(col.gameObject);
		smScript.ForcePlayerSE();
		// Zeroing the velocity first makes the push that follows start from rest instead of adding
		// to the current motion.
		this.rigidbody2D.velocity = Vector2.zero;
		pmScript.colArrow = true;
	}

	/*通常の矢印に当たったら*/
	public void ArrowForce(Collision2D col, float lForce, ref bool moveGround)
	{
		if (col.gameObject.tag == "Arrow")
		{
			if (col.gameObject.name == "UpArrow")
			{
				AddLForcePlayer(0, lForce, ref moveGround);
			}
			if (col.gameObject.name == "RightArrow")          //右向き矢印に当たったら右方向に移動する
			{
				AddLForcePlayer(1, lForce, ref moveGround);
			}
			if (col.gameObject.name == "DownArrow")
			{
				AddLForcePlayer(2, lForce, ref moveGround);
			}
			if (col.gameObject.name == "LeftArrow")           //左向き矢印に当たったら左方向に移動する
			{
				AddLForcePlayer(3, lForce, ref moveGround);
			}
		}
	}

	/*強力な矢印に当たったら*/
	public void StrongArrowForce(Collision2D col, float sForce, float lForce, ref bool moveGround)
	{
		// Only names are checked here, not the tag; PlayerMove calls this only inside its
		// Arrow-tag branch.
		if (col.gameObject.name == "StrongUpArrow")
		{
			AddSForcePlayer(0, lForce, sForce, ref moveGround);
		}
		if (col.gameObject.name == "StrongRightArrow")
		{
			AddSForcePlayer(1, lForce, sForce, ref moveGround);
		}
		if (col.gameObject.name == "StrongDownArrow")
		{
			AddSForcePlayer(2, lForce, sForce, ref moveGround);
		}
		if (col.gameObject.name == "StrongLeftArrow")
		{
			AddSForcePlayer(3, lForce, sForce, ref moveGround);
		}
	}

	/*MoveItemをを起動するか起動しないか*/
	public void MoveItemCollision(Collision2D col, bool nonActive)
	{
		if (col.gameObject.tag == "Item")
		{
			if (nonActive)
			{
				MoveItemManagement(col);
			}
			// The push uses lightForce and writes straight into PlayerMove's moveGround, whether
			// or not the item was hidden.
			ItemArrowForce(col, pmScript.lightForce, ref pmScript.moveGround);
			pmScript.colArrow = true;
		}
	}

	/*MoveItemManagementの中でそのオブジェクトを非表示にする*/
	private void MoveItemManagement(Collision2D col)
	{
		col.gameObject.SetActive(false);
	}

	/*Itemの上下左右方向へ進む*/
	private void ItemArrowForce(Collision2D col, float lForce, ref bool moveGround)
	{
		// All four names first play the sound and stop the body, so each push starts from rest.
		// Any other item name gets no push, but the caller still sets colArrow.
		if (col.gameObject.name == "UpArrow" || col.gameObject.name == "RightArrow" || col.gameObject.name == "LeftArrow" || col.gameObject.name == "DownArrow")
		{
			smScript.ForcePlayerSE();
			this.rigidbody2D.velocity = Vector2.zero;
		}
		if (col.gameObject.name == "UpArrow")
		{
			this.rigidbody2D.AddForce(Vector2.up * lForce);
			moveGround = true;
		}
		if (col.gameObject.name == "RightArrow")
		{
			this.rigidbody2D.AddForce(Vector2.right * lForce);
			this.rigidbody2D.AddForce(Vector2.up * lForce / 2);
			moveGround = false;
		}
		if (col.gameObject.name == "DownArrow")
		{
			this.rigidbody2D.AddForce(Vector2.up * -lForce);
			moveGround = true;
		}
		if (col.gameObject.name == "LeftArrow")
		{
			this.rigidbody2D.AddForce(Vector2.right * -lForce);
			this.rigidbody2D.AddForce(Vector2.up * lForce / 2);
			moveGround = false;
		}
	}

	/*Deathのタグに当たったら*/
	public void DeathTagObject(Collision2D col, ref bool alive)
	{
		if (col.gameObject.tag == "Death")
		{
			// Each Death contact spends one avoidance: the count drops by one and the player is
			// bounced instead of dying.
			if (pmScript.avoidDead > 0)
			{//回避回数が0回より多い時
				AvoidAction(ref pmScript.avoidDead, pmScript.lightForce, pmScript.strongForce, ref pmScript.moveGround);
			}
			else
			{
				alive = false;
			}
		}
	}

	/*ゴール判定*/
	public bool StageClear(Collision2D col, GameObject deleteEffect)
	{
		if (col.gameObject.tag == "Goal")
		{
			// The effect is spawned at the player's position before the player object is
			// destroyed.
			Instantiate(deleteEffect, transform.position, Quaternion.identity);
			Destroy(this.gameObject);
			smScript.GoalPlayerSE();
			return true;
		}

		return false;
	}

	/*回避アクション*/
	private void AvoidAction(ref int avoid, float lForce, float sForce, ref bool moveGround)
	{
		avoid = avoid - 1;
		this.rigidbody2D.velocity = Vector2.zero;
		smScript.AppearSE();

		// The bounce follows the mouse manager's arrowNum. Values 0, 1 and 3 use the strong push
		// for that direction, and 2 gets a light upward push. Any other value only stops the body
		// but still uses up an avoidance.
		switch (mmScript.arrowNum)
		{
			case 0:
				AddSForcePlayer(0, lForce, sForce, ref moveGround);
				break;
			case 1:
				AddSForcePlayer(1, lForce, sForce, ref moveGround);
				break;
			case 2:
				this.rigidbody2D.AddForce(Vector2.up * lForce);
				moveGround = true;
				break;
			case 3:
				AddSForcePlayer(3, lForce, sForce, ref moveGround);
				break;
			default:
				break;
		}
	}

	//強い矢印の処理を書いてある
	private void AddSForcePlayer(int forceNum, float lForce, float sForce, ref bool moveGround)
	{
		switch (forceNum)           //当たった矢印の種類によって進む方向を変更する
		{
			case 0:
				this.rigidbody2D.AddForce(Vector2.up * sForce);
				moveGround = true;
				break;
			case 1:     //ジャンプ気味に移動する
				this.rigidbody2D.AddForce(Vector2.right * sForce);
				// Sideways pushes also add half the light force upward. With strongForce 500 and
				// lightForce 300, a strong right arrow gives 500 to the right and 150 up.
				this.rigidbody2D.AddForce(Vector2.up * lForce / 2);
				moveGround = false;
				break;
			case 2:
				this.rigidbody2D.AddForce(Vector2.up * -sForce);
				moveGround = true;
				break;
			case 3:     //ジャンプ気味に移動する
				this.rigidbody2D.AddForce(Vector2.right * -sForce);
				this.rigidbody2D.AddForce(Vector2.up * lForce / 2);
				moveGround = false;
				break;
			default:
				break;
		}
	}

	//通常の矢印の処理を書いてある
	private void AddLForcePlayer(int forceNum, float lForce, ref bool moveGround)
	{
		switch (forceNum)           //当たった矢印の種類によって進む方向を変更する
		{
			case 0:
				this.rigidbody2D.AddForce(Vector2.up * lForce);
				moveGround = true;
				break;
			case 1:     //ジャンプ気味に移動する
				this.rigidbody2D.AddForce(Vector2.right * lForce);
				// With lightForce 300, a right arrow gives 300 to the right and 150 up. It also
				// clears moveGround, so MoveGround stops overriding the horizontal speed.
				this.rigidbody2D.AddForce(Vector2.up * lForce / 2);
				moveGround = false;
				break;
			case 2:
				this.rigidbody2D.AddForce(Vector2.up * -lForce);
				moveGround = true;
				break;
			case 3:     //ジャンプ気味に移動する
				this.rigidbody2D.AddForce(Vector2.right * -lForce);
				this.rigidbody2D.AddForce(Vector2.up * lForce / 2);
				moveGround = false;
				break;
			default:
				break;
		}
	}

	/*特殊な矢印(ぶつかったら)に当たったら*/
	public void ArrowSpecialUnion(Collision2D col)
	{
		smScript.ForcePlayerSE();                               //音の再生
		// This stops the arrow's body, not the player's. It marks the player as airborne after an
		// arrow, so LandingGround probes again on the next Block hit.
		col.gameObject.rigidbody2D.velocity = Vector2.zero;     //移動を停止させる
		pmScript.moveGround = false;                            //地面に当たっていない
		pmScript.colArrow = true;                               //Arrowに当たっている
	}
}//PlayerCollisionクラスの終わり
