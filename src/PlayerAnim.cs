/*
 * Picks the player's sprite on each physics step from the movement flags that PlayerMove exposes.
 * Jumping outranks falling, and falling outranks walking; the facing direction picks the left or
 * right sprite. While walking, a shared counter steps through six frames and wraps around. When no
 * flag is set, both the sprite and the counter stay as they were, so a walk picks up from the
 * frame where it stopped. Sprites are loaded in Awake so they exist before the first step.
 */
using UnityEngine;

public class PlayerAnim : MonoBehaviour
{
	/// <summary>
	/// Runs from 0 to walkAnimMax * walkAnimDelay - 1, and dividing it by walkAnimDelay gives the
	/// index of the walk frame.
	/// </summary>
	private int walkAnimCount;          //プレイヤーの歩く動き用 変数の宣言
	private int walkAnimMax;
	private int walkAnimDelay;
	private Sprite jumpRight;       //プレイヤーのジャンプ用 変数の宣言
	private Sprite jumpLeft;
	private Sprite fallRight;      //プレイヤーの落下用       変数の宣言
	private Sprite fallLeft;
	private PlayerMove pmScript;        //プレイヤーの移動スクリプトの呼び出し 変数の宣言
	/// <summary>
	/// The length of 6 must be at least walkAnimMax, or the frame index would run past the end of
	/// the array.
	/// </summary>
	private Sprite[] walkRight = new Sprite[6];    //プレイヤーの右向き歩き用 変数の宣言と初期化
	private Sprite[] walkLeft = new Sprite[6];     //プレイヤーの左向き歩き用 変数の宣言と初期化

	/*プレイヤーのアニメーションを制御するスクリプト*/
	private void Awake()
	{
		LoadSprites();  //スプライトの読み込み
	}

	private void Start()
	{
		walkAnimCount = 0;
		walkAnimMax = 6;
		walkAnimDelay = 5;
		pmScript = GetComponent<PlayerMove>();
	}

	private void FixedUpdate()
	{
		Auto_Select_Anim(pmScript.moveGround, pmScript.turnRight, pmScript.jumping, pmScript.falling);
	}

	/*歩くアニメーションについて*/
	private void Auto_Select_Anim(bool moveGround, bool turnRight, bool jumping, bool falling)
	{
		if (jumping)
		{//ジャンプ中かどうか
			if (turnRight)
			{//右を向いている時
				GetComponent<SpriteRenderer>().sprite = jumpRight;
			}
			else
			{//左を向いている時
				GetComponent<SpriteRenderer>().sprite = jumpLeft;
			}
		}
		else if(falling)
		{//落下中かどうか
			if (turnRight)
			{//右を向いている時
				GetComponent<SpriteRenderer>().sprite = fallRight;
			}
			else
			{//左を向いている時
				GetComponent<SpriteRenderer>().sprite = fallLeft;
			}
		}
		else if(moveGround)
		{//移動しているか
			if (turnRight)
			{//右を向いている時
				// The frame is drawn from the current count before Walk_Anim_Manager advances it,
				// so the first walking step shows frame 0.
				WalkRightAnim(walkAnimCount, walkAnimDelay);
			}
			else
			{//左を向いている時
				WalkLeftAnim(walkAnimCount, walkAnimDelay);
			}

			Walk_Anim_Manager();
		}
	}

	private void Walk_Anim_Manager()
	{
		walkAnimCount++;                //アニメーション回数を＋
		// With a max of 6 and a delay of 5, the count wraps at 30. For example, count 17 gives
		// index 17 / 5 = 3, so each frame lasts five fixed steps.
		if (walkAnimCount >= walkAnimMax * walkAnimDelay)
		{                     //３０回アニメーションしたら
			walkAnimCount = 0;            //カウントを零に戻す
		}
	}

	/*プレイヤーの移動する動きを調整する*/
	private void WalkRightAnim(int wac, int wad)
	{
		GetComponent<SpriteRenderer>().sprite = walkRight[wac / wad];
	}

	private void WalkLeftAnim(int wac, int wad)
	{
		GetComponent<SpriteRenderer>().sprite = walkLeft[wac / wad];
	}

	/*スプライトの読み込み*/
	private void LoadSprites()
	{
		jumpRight = Resources.Load<Sprite>("Sprites/Player/JumpRight");
		jumpLeft = Resources.Load<Sprite>("Sprites/Player/JumpLeft");
		fallRight = Resources.Load<Sprite>("Sprites/Player/FallRight");
		fallLeft = Resources.Load<Sprite>("Sprites/Player/FallLeft");

		// Load SpriteRight

		Sprite[] _spriteArrayRight = Resources.LoadAll<Sprite>("Sprites/Player/WALKRIGHT_SPRITE");
		// Array.Find returns null when no sprite has that name, and that frame would then show
		// nothing.
		walkRight[0] = System.Array.Find<Sprite>(_spriteArrayRight, sprite => sprite.name.Equals("WALKRIGHT_SPRITE_0"));
		walkRight[1] = System.Array.Find<Sprite>(_spriteArrayRight, sprite => sprite.name.Equals("WALKRIGHT_SPRITE_1"));
		walkRight[2] = System.Array.Find<Sprite>(_spriteArrayRight, sprite => sprite.name.Equals("WALKRIGHT_SPRITE_2"));
		walkRight[3] = System.Array.Find<Sprite>(_spriteArrayRight, sprite => sprite.name.Equals("WALKRIGHT_SPRITE_3"));
		walkRight[4] = System.Array.Find<Sprite>(_spriteArrayRight, sprite => sprite.name.Equals("WALKRIGHT_SPRITE_4"));
		walkRight[5] = System.Array.Find<Sprite>(_spriteArrayRight, sprite => sprite.name.Equals("WALKRIGHT_SPRITE_5"));

		// Load SpriteLeft

		Sprite[] _spriteArrayLeft = Resources.LoadAll<Sprite>("Sprites/Player/WALKLEFT_SPRITE");
		walkLeft[0] = System.Array.Find<Sprite>(_spriteArrayLeft, sprite => sprite.name.Equals("WALKLEFT_SPRITE_0"));
		walkLeft[1] = System.Array.Find<Sprite>(_spriteArrayLeft, sprite => sprite.name.Equals("WALKLEFT_SPRITE_1"));
		walkLeft[2] = System.Array.Find<Sprite>(_spriteArrayLeft, sprite => sprite.name.Equals("WALKLEFT_SPRITE_2"));
		walkLeft[3] = System.Array.Find<Sprite>(_spriteArrayLeft, sprite => sprite.name.Equals("WALKLEFT_SPRITE_3"));
		walkLeft[4] = System.Array.Find<Sprite>(_spriteArrayLeft, sprite => sprite.name.Equals("WALKLEFT_SPRITE_4"));
		walkLeft[5] = System.Array.Find<Sprite>(_spriteArrayLeft, sprite => sprite.name.Equals("WALKLEFT_SPRITE_5"));
	}
}//PlayerAnimクラスの終わり
