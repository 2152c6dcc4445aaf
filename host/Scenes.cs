// The host's part of a Unity player: the scenes and prefabs that the scripts look up, built in code
// (no engine scene files), with blank placeholder art named as the code names it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	static readonly string[] soundEffects = {
		"Force", "Death", "Goal", "StageStart", "Coin", "GameOver", "Switch", "Button1", "Button2", "Installation", "Applause",
		"ArrowBubble", "Vanish", "Appear", "Bang", "GunSet", "GunShot", "GlassBreak", "ClappingHand1", "ClappingHand2", "Trailing", "Flag1",
	};
	static readonly string[] arrows = { "UpArrow", "RightArrow", "DownArrow", "LeftArrow" };
	static readonly string[] placeholders = { "InsEffectLine", "Damage-1", "SpreadCircle", "GameOver", "Title" };

	/// <summary>Registers every scene and asset with the engine.</summary>
	public static void Register() {
		// Each clip is a placeholder that carries only its name, so the audio lines in the
		// engine's log show these names. The maker runs at the first load of its path, and the
		// engine keeps the result for later loads.
		foreach (string se in soundEffects) Engine.RegisterAsset("Sounds/SE/" + se, () => new AudioClip(se));
		foreach (string bgm in new[] { "Title", "Gaming" }) Engine.RegisterAsset("Sounds/BGM/" + bgm, () => new AudioClip(bgm));
		foreach (string art in new[] { "JumpRight", "JumpLeft", "FallRight", "FallLeft" })
			Engine.RegisterAsset("Sprites/Player/" + art, () => new Sprite(art));
		// A sheet is one path holding six sprites: WALKRIGHT_SPRITE gives WALKRIGHT_SPRITE_0
		// through WALKRIGHT_SPRITE_5, loaded together through Resources.LoadAll.
		foreach (string sheet in new[] { "WALKRIGHT_SPRITE", "WALKLEFT_SPRITE" })
			Engine.RegisterAssets("Sprites/Player/" + sheet, () => Enumerable.Range(0, 6).Select(i => new Sprite(sheet + "_" + i)).ToArray());
		// These sizes match the resolutions the title's resolution display can show, starting from
		// the engine's default of 800x450.
		foreach (string size in new[] { "800x450", "960x540", "1280x720", "1440x810" })
			Engine.RegisterAsset("Sprites/Strings/" + size, () => new Sprite(size));

		Engine.RegisterAsset("Prefabs/SoundManager", () => Make("SoundManager").AddComponent<SoundManager>().gameObject);
		Engine.RegisterAsset("Prefabs/PlayBGM", () => Player<BGMManager>("PlayBGM"));
		Engine.RegisterAsset("Prefabs/PlaySE", () => Player<SEManager>("PlaySE"));
		// The 18 by 10 sprite covers the whole view: the camera's half height of 5 gives a height
		// of 10, and at 800x450 the width is 5 × 800 / 450 × 2 ≈ 17.8.
		Engine.RegisterAsset("Prefabs/FadeOut", () => Make("FadeOut", null, 0, 0, 18, 10, null, "FadeOut").AddComponent<FadeOut>().gameObject);
		Engine.RegisterAsset("Prefabs/Player", MakePlayer);
		// Each arrow gets three prefabs: the plain one, a Strong variant, and a falling one under
		// Moves/. The falling one is kinematic, so AddForce leaves its velocity alone, and it is
		// tagged Item.
		foreach (string arrow in arrows) {
			Engine.RegisterAsset("Prefabs/" + arrow, () => Arrow(arrow, arrow));
			Engine.RegisterAsset("Prefabs/Strong" + arrow, () => Arrow("Strong" + arrow, "Strong" + arrow));
			Engine.RegisterAsset("Prefabs/Moves/" + arrow, () => {
				// The object keeps the plain arrow's name; only its sprite is named "Moves" +
				// arrow.
				GameObject falling = Arrow(arrow, "Moves" + arrow);
				falling.AddComponent<Rigidbody2D>().isKinematic = true;
				falling.tag = "Item";
				return falling;
			});
		}
		foreach (string placeholder in placeholders) Engine.RegisterAsset("Prefabs/" + placeholder, () => Make(placeholder, null, 0, 0, 1, 1, null, placeholder));
		Engine.RegisterAsset("Prefabs/Deaths/BulletTrace", () => Solid(Make("BulletTrace", null, 0, 0, 1, 1, "Death", "BulletTrace")));
		Engine.RegisterAsset("TitlePrefabs/CoinComplete", () => Make("CoinComplete", null, 0, 0, 1, 1, null, "CoinComplete"));

		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("Shop", Shop);
		// Stage1 through Stage99 all build the same layout. The stage number appears only in the
		// scene's name.
		for (int stage = 1; stage < 100; stage++) Engine.RegisterScene("Stage" + stage, Stage);
	}

	/// <summary>An object at (x, y) under parent, w by h, with a blank sprite when one is named.</summary>
	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float w = 1, float h = 1, string tag = null, string sprite = null) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, 0);
		// Width and height are the local scale, and both the sprite's bounds and the collider box
		// grow with it, so a 4 by 1 object is 4 by 1 in the world.
		o.transform.localScale = new Vector3(w, h, 1);
		if (tag != null) o.tag = tag;
		// Each object gets a new Sprite that carries only a name, so the look command reports this
		// name.
		if (sprite != null) o.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		return o;
	}

	/// <summary>Adds a solid box collider.</summary>
	public static GameObject Solid(GameObject o) {
		// The box's default size of one unit makes it match the object's scale. Buttons need this
		// box because mouse messages go only to an object whose collider lies under the pointer.
		o.AddComponent<BoxCollider2D>();
		return o;
	}

	static GameObject Player<T>(string name) where T : MonoBehaviour {
		GameObject o = Make(name);
		// The AudioSource is added first; the managers look it up with GetComponent in Awake,
		// which runs only once a copy is in the scene.
		o.AddComponent<AudioSource>();
		o.AddComponent<T>();
		return o;
	}

	static GameObject Arrow(string name, string sprite) => Solid(Make(name, null, 0, 0, 0.5f, 0.5f, "Arrow", sprite));

	/// <summary>The thief: 1 x 1, a dynamic body, and the probes just outside his collider.</summary>
	static GameObject MakePlayer() {
		// The thief is tagged Player, the tag that GetCoin's trigger and InstancePlayer's search
		// look for.
		GameObject player = Solid(Make("Player", null, 0, 0, 1, 1, "Player", "WALKRIGHT_SPRITE_0"));
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<PlayerMove>();
		player.AddComponent<PlayerCollision>();
		player.AddComponent<PlayerState>();
		player.AddComponent<PlayerAnim>();
		// The ground probes sit 0.05 below the bottom edge at -0.5 and 0.1 in from each side. They
		// have no collider.
		Make("GroundL", player.transform, -0.4f, -0.55f);
		Make("GroundR", player.transform, 0.4f, -0.55f);
		// The wall probes sit 0.05 outside each side edge at ±0.55, at heights 0.4, 0 and -0.4.
		foreach ((string side, float x) in new[] { ("Right", 0.55f), ("Left", -0.55f) }) {
			Make("Wall" + side + "Up", player.transform, x, 0.4f);
			Make("Wall" + side, player.transform, x, 0);
			Make("Wall" + side + "Down", player.transform, x, -0.4f);
		}
		return player;
	}

	static GameObject Camera() {
		// Camera.main finds only an object tagged MainCamera. Without this tag, no mouse messages
		// are sent.
		GameObject camera = Make("Main Camera", null, 0, 0, 1, 1, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>
	/// The manager objects end up at paths like Indispensables/Managers/GameManager, the paths that
	/// the scripts pass to GameObject.Find.
	/// </summary>
	static Transform Managers(params Type[] managers) {
		Transform indispensables = Make("Indispensables").transform;
		Transform parent = Make("Managers", indispensables).transform;
		// Each object is named after its type, and the component is added by that same name.
		foreach (Type manager in managers) Make(manager.Name, parent).AddComponent(manager.Name);
		return indispensables;
	}

	static T Text<T>(string name, Transform parent) where T : MonoBehaviour {
		GameObject o = Make(name, parent);
		// The Text is added before the script, so the script can find it on its own object.
		o.AddComponent<Text>();
		return o.AddComponent<T>();
	}

	static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();

	static void Title() {
		Camera();
		Transform indispensables = Managers(typeof(GameManager), typeof(TitleManager), typeof(SaveDataManager), typeof(StageManager));
		Transform strings = Make("Strings", indispensables).transform;

		Transform state1 = Make("State1", strings).transform;
		Solid(Make("StartButton", state1, 0, -2, 4, 1, null, "Start")).AddComponent<StartButton>().start_p = Sprites("Start", "StartHover");

		Transform state2 = Make("State2", strings).transform;
		GameObject mode = Solid(Make("ModeButton", state2, 0, 1, 1, 1, null, "Mode"));
		// The scale stays 1 by 1 while the box is widened to 4 by 1, so the clickable area is
		// wider than the sprite.
		mode.GetComponent<BoxCollider2D>().size = new Vector2(4, 1);
		ModeButton modeButton = mode.AddComponent<ModeButton>();
		modeButton.passLife = 5;
		modeButton.passStageNum = 1;
		CheckModeCoinComplete complete = mode.AddComponent<CheckModeCoinComplete>();
		complete.maxCoin = 1;
		complete.checkStartStage = 1;
		GameObject shop = Make("GoToShop", state2, 0, -2.5f, 0.8f, 0.8f, null, "Shop");
		// With the 0.8 scale, the 3 by 1 box becomes 2.4 by 0.8 in the world.
		Solid(shop).GetComponent<BoxCollider2D>().size = new Vector2(3, 1);
		shop.AddComponent<GoToShop>();
		Text<CoinCounter>("CoinCounter", state2);
		CoinCheck check = Text<CoinCheck>("CoinCheck", state2);
		check.maxCoin = 1;
		check.checkStartStage = 1;

		Transform state3 = Make("State3", strings).transform;
		Solid(Make("VolumeDown", state3, -3, 1, 0.5f, 0.5f, null, "Minus")).AddComponent<VolumeControl>().changeVolume = -10;
		Solid(Make("VolumeUp", state3, 3, 1, 0.5f, 0.5f, null, "Plus")).AddComponent<VolumeControl>().changeVolume = 10;
		Make("VolumeScale", state3, 0, 1, 1, 1, null, "VolumeBar").AddComponent<VolumeScale>();
		// The starting sprite is named for the default 800x450 resolution.
		GameObject resolution = Make("ResolutionManager", state3, 0, -1.5f, 1, 1, null, "800x450");
		resolution.AddComponent<ResolutionManager>();
		Solid(Make("ResolutionDown", resolution.transform, -3, -1.5f, 1, 1, null, "Minus")).AddComponent<ResolutionControl>();
		Solid(Make("ResolutionUp", resolution.transform, 3, -1.5f, 1, 1, null, "Plus")).AddComponent<ResolutionControl>().sizeIncrement = true;

		GameObject page = Make("CurrentPage", null, 0, 4, 1, 1, null, "Page1");
		page.AddComponent<PageSystem>().currentTitleState = Sprites("Page1", "Page2");
		Solid(Make("PageBack", page.transform, -7, 0, 0.5f, 0.5f, null, "Back")).AddComponent<PageChange>().pageDown = true;
		Solid(Make("PageNext", page.transform, 7, 0, 0.5f, 0.5f, null, "Next")).AddComponent<PageChange>();

		// This coin is only shown: it has no collider and no script.
		Make("Coin", Make("Interiors").transform, -6, 3, 0.5f, 0.5f, null, "Coin");
	}

	static void Shop() {
		Camera();
		Managers(typeof(GameManager), typeof(SaveDataManager));
		Make("CoinSample", Make("Interiors").transform, -6, 4, 0.5f, 0.5f, null, "Coin");
		Text<UseAndCurrentCoin>("UseAndCurrentCoin", null);
		Transform effects = Make("Effects").transform;
		for (int i = 0; i < 5; i++) {
			// The five effects sit at x = -6, -3, 0, 3 and 6. Each has its tens digit at x - 0.3
			// and its units digit at x + 0.3.
			float x = -6 + 3 * i;
			GameObject buy = Solid(Make("Effect" + i, effects, x, 1, 1, 1, null, "BuyArrow"));
			EffectBuy effectBuy = buy.AddComponent<EffectBuy>();
			effectBuy.effectNum = i;
			effectBuy.needCoins = 1;
			// The digit sprites are in order, so index n holds Number + n, for example
			// numberSprite[7] is Number7.
			effectBuy.numberSprite = Sprites(Enumerable.Range(0, 10).Select(n => "Number" + n).ToArray());
			effectBuy.arrowColor = Sprites("BuyArrow", "BuyArrowOn");
			Make("Tens", buy.transform, x - 0.3f, 0, 0.5f, 0.5f, null, "Number0");
			Make("UnitsDigit", buy.transform, x + 0.3f, 0, 0.5f, 0.5f, null, "Number0");
			GameObject sell = Solid(Make("EffectSell", buy.transform, x, -1, 1, 1, null, "SellArrow"));
			sell.AddComponent<EffectSell>().arrowColor = Sprites("SellArrow", "SellArrowOn");
		}
	}

	/// <summary>Stage N: start and goal on a walled floor, a spike between them and a coin above it.</summary>
	public static void Stage() {
		Camera();
		Transform indispensables = Managers(typeof(GameManager), typeof(MouseManager), typeof(SaveDataManager),
			typeof(GameOverManager), typeof(ObjectManager), typeof(StageManager));
		Transform startGoal = Make("StartGoal", indispensables).transform;
		Make("Start", startGoal, -6, -2).AddComponent<InstancePlayer>();
		// The goal's box reaches from -4 to -3, so it rests on the floor's top edge at -4.
		Solid(Make("Goal", startGoal, 6, -3.5f, 1, 1, "Goal", "Goal"));
		Transform ui = Make("UI", indispensables).transform;
		Make("PlayerLifeIcon", ui, -8, 4.5f, 0.5f, 0.5f, null, "PlayerLifeIcon");
		Text<RemainingPlayerLife>("RemainingPlayerLife", ui);

		// The floor spans x from -9 to 9. The walls' inner faces are at ±8, which leaves a 16-unit
		// room.
		Solid(Make("Floor", null, 0, -4.5f, 18, 1, "Block", "Floor"));
		Solid(Make("WallLeft", null, -8.5f, 0, 1, 10, "Block", "Wall"));
		Solid(Make("WallRight", null, 8.5f, 0, 1, 10, "Block", "Wall"));
		// The spike sits on the floor halfway between the start at x -6 and the goal at x 6.
		Solid(Make("Spike", null, 0, -3.5f, 1, 1, "Death", "Spike"));
		GameObject coin = Make("Coin", null, 0, 0, 0.5f, 0.5f, null, "Coin");
		// The coin's box is 0.5 units square and marked as a trigger, the case GetCoin's
		// OnTriggerEnter2D handles.
		Solid(coin).GetComponent<BoxCollider2D>().isTrigger = true;
		coin.AddComponent<GetCoin>();
	}
}
