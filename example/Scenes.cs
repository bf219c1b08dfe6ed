// The engine's part for the start: scene files are not written, so each scene is built here from the
// game's own classes, with the values that its inspector would hold. Prefabs are kept inactive.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Matches the signature of SceneManager.sceneLoaded, which fires after Engine.clear has
	/// destroyed every object, so each case builds its scene from nothing; a name with no case
	/// builds nothing.
	/// </summary>
	public static void Build(Scene scene, LoadSceneMode mode)
	{
		switch (scene.name)
		{
			case "Title":
				sound();
				var box = add<ConfirmBoxUI>("QuitBox");
				box.bType = ConfirmBoxUI.BoxType.YESNO;
				box.yesButton = obj("YesButton", box.gameObject, typeof(Button));
				box.noButton = obj("NoButton", box.gameObject, typeof(Button));
				box.okButton = obj("OKButton", box.gameObject, typeof(Button));
				box.infoTxt = text("InfoText", box.gameObject, "Quit the game?");
				break;
			case "Stage":
				sound();
				var canvas = add<StageCanvasHandler>("StageCanvas");
				canvas.stageScrollRect = add<ScrollRect>("StageScroll", canvas.gameObject);
				// Each stage sits at x = i * 2 under StageScroll: 0, 2, 4, 6, 8, 10, and 116 for
				// index 58; only index 5 is a boss.
				foreach (int i in new[] { 0, 1, 2, 3, 4, 5, 58 })
				{
					var stage = add<StageButton>("Stage" + i, canvas.stageScrollRect.gameObject);
					stage.transform.localPosition = new Vector3(i * 2, 0, 0);
					stage.stageIndex = i;
					stage.isBoss = i == 5;
					stage.displayTxt = text("Number", stage.gameObject);
					stage.activeIcon = hidden("ActiveIcon", stage.gameObject);
					stage.focusImg = hidden("Focus", stage.gameObject);
					stage.bossImg = hidden("BossImage", stage.gameObject, typeof(Image));
				}
				break;
			case "Upgrade":
				sound();
				weapons();
				hero(false);
				var upgrade = add<UpgradeCanvasHandler>("UpgradeCanvas");
				upgrade.levelText = text("LevelText", upgrade.gameObject);
				upgrade.powerText = text("PowerText", upgrade.gameObject);
				upgrade.hpText = text("HPText", upgrade.gameObject);
				upgrade.coinUpgradeText = text("PriceText", upgrade.gameObject);
				upgrade.totalCoinText = text("CoinText", upgrade.gameObject);
				upgrade.shopPanel = hidden("ShopPanel", upgrade.gameObject);
				upgrade.tutorialPanel = hidden("TutorialPanel", upgrade.gameObject);
				break;
			case "Game":
				play();
				var rain = add<RainingBackground>("Rain");
				rain.rainPrefab = hidden("RainDrop", null, typeof(SpriteRenderer));
				rain.rainPrefab.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "raindrop" };
				// Added after the object was hidden, so RainElement's Awake does not run here;
				// Engine.clone runs it on each active copy, which also carries this speed range.
				var drop = rain.rainPrefab.AddComponent<RainElement>();
				drop.speedMin = 0.05f;
				drop.speedMax = 0.15f;
				// Two live enemies at x 6 and 12, separate from the inactive WalkingEnemy template
				// that play() hands to EnemyManager.
				enemy<EnemyWalking>("Enemy", 6, true);
				enemy<EnemyWalking1>("Enemy1", 12, true);
				var bullet = obj("Bullet", null, typeof(Collider2D));
				bullet.tag = "ninja_weapon_hand";
				bullet.transform.position = new Vector3(1, 0, 0);
				var ninjaBullet = bullet.AddComponent<NinjaBullet>();
				ninjaBullet.speed = 4;
				ninjaBullet.initialize(Vector2.right, Vector2.zero);
				var end = obj("EndOfWeapon", null, typeof(Collider2D));
				end.tag = "end_of_weapon";
				end.transform.position = new Vector3(16, 0, 0);
				break;
			case "Tutorial":
				play();
				var tutorial = add<TutorialManager>("Tutorial");
				var t = tutorial.gameObject;
				tutorial.infoText = text("InfoText", t);
				tutorial.coolText = text("CoolText", t);
				tutorial.instructionStrings = new[] { "Tap Jump to jump", "Jump again in the air for a double jump",
					"An enemy! Walk up and strike it with the sword", "Throw shuriken at the next one",
					"Power is full: drop a bomb", "Last one: spin the blade", "Well done! Tap Next to play" };
				tutorial.coolTextStrings = new[] { "Great!", "Cool!", "Awesome!", "Perfect!" };
				tutorial.jumpButton = obj("JumpButton", t, typeof(Button));
				tutorial.nextButton = obj("NextButton", t, typeof(Button));
				// Listing RectTransform makes the GameObject constructor attach it in place of
				// Transform and keep it out of AddComponent.
				tutorial.buttonSword = obj("Sword", t, typeof(RectTransform), typeof(Button), typeof(TutorialTextEffect));
				tutorial.buttonShuriken = obj("Shuriken", t, typeof(RectTransform), typeof(Button), typeof(TutorialTextEffect));
				tutorial.buttonBomb = obj("Bomb", t, typeof(RectTransform), typeof(Button), typeof(TutorialTextEffect));
				tutorial.buttonBlade = obj("Blade", t, typeof(RectTransform), typeof(Button), typeof(TutorialTextEffect));
				tutorial.tutTrap = obj("TutTrap", null, typeof(Collider2D), typeof(TutorialTrap));
				tutorial.tutTrap.transform.position = new Vector3(0, 20, 0);
				break;
		}
	}

	/// <summary>
	/// What Game and Tutorial share: the managers, the hero, the power and score panels and the
	/// enemy spawner.
	/// </summary>
	private static void play()
	{
		// GameManager.Start asks SoundManager.instance for background music; Start runs only in
		// the first RunFrame, after this whole scene exists.
		sound();
		weapons();
		add<GameManager>("GameManager");
		hero(true);

		var power = add<PowerManager>("PowerManager");
		var p = power.gameObject;
		power.lifeLine = add<Image>("LifeLine", p);
		power.powerLine = add<Image>("PowerLine", p);
		power.lifeTxt = text("LifeText", p);
		power.powerTxt = text("PowerText", p);
		power.heroLevelTxt = text("HeroLevelText", p);
		// Has no components; it only groups the boss bar and boss text, whose activeInHierarchy
		// follows it.
		power.bossHealthUI = obj("BossHealthUI", p);
		power.bossHealthLine = add<Image>("BossHealthLine", power.bossHealthUI);
		power.bossLifeTxt = text("BossLifeText", power.bossHealthUI);
		// Range(1, 4) counts 1 to 4: Skill1 through Skill4, as many buttons as powerSkills has
		// entries.
		power.skillButtons = Enumerable.Range(1, 4).Select(i => add<Button>("Skill" + i, p)).ToArray();
		power.powerSkills = new[] { 20, 40, 60, 80 };

		var score = add<ScoreManager>("ScoreManager");
		var s = score.gameObject;
		score.txtCoin = text("CoinText", s);
		score.hitSignal = obj("HitSignal", s, typeof(Animator));
		score.txtHit = text("HitText", score.hitSignal);
		score.comboSignal = obj("ComboSignal", s, typeof(Animator));
		score.txtCombo = text("ComboText", score.comboSignal);
		score.txtMeter = text("MeterText", s);
		score.txtVIP = text("VIPText", s);

		// The template is inactive and at x 0; initEnemy clones it, and each clone is made active
		// and awoken at its own position.
		add<EnemyManager>("EnemyManager").enemyPrefab = enemy<EnemyWalking>("WalkingEnemy", 0, false);
	}

	/// <summary>
	/// Every clip is named after its field; a list gets three. Each source of its own is a child
	/// object of that name, holding a clip of that name.
	/// </summary>
	private static void sound()
	{
		var sound = add<SoundManager>("SoundManager");
		// Type.GetFields() returns public fields only; a field whose type matches none of the
		// three below keeps its value.
		foreach (var f in typeof(SoundManager).GetFields())
		{
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(sound, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(AudioClip[]))
				f.SetValue(sound, Enumerable.Range(0, 3).Select(i => new AudioClip { name = f.Name + i }).ToArray());
			else if (f.FieldType == typeof(AudioSource))
			{
				var source = add<AudioSource>(f.Name, sound.gameObject);
				source.clip = new AudioClip { name = f.Name };
				f.SetValue(sound, source);
			}
		}
	}

	/// <summary>
	/// Stats and prices for each hero level from 0 to Config.maxTransformSupported, and for each
	/// weapon level.
	/// </summary>
	private static void weapons()
	{
		var weapons = add<WeaponManager>("WeaponManager");
		// Config.maxTransformSupported is 3, so each array needs four entries, indexes 0 to 3.
		weapons.heroPowers = new[] { 100, 150, 220, 300 };
		weapons.heroHealths = new[] { 100, 140, 200, 280 };
		weapons.priceHeros = new[] { 20, 100, 500, 2000 };
		weapons.swordPowers = new[] { 10, 15, 20, 30 };
		weapons.skill1Powers = new[] { 20, 30, 40, 50 };
		weapons.skill2Powers = new[] { 30, 40, 50, 60 };
		weapons.skill3Powers = new[] { 40, 50, 60, 70 };
		weapons.skill3Limits = new[] { 3, 4, 5, 6 };
		weapons.skill4Powers = new[] { 60, 80, 100, 120 };
	}

	private static void hero(bool inGame)
	{
		// Player and TransformHelper are awoken inside the constructor, before the children below
		// exist or are assigned.
		var hero = obj("Hero", null, typeof(Player), typeof(TransformHelper));
		var helper = hero.GetComponent<TransformHelper>();
		helper.pretransfromEffect = obj("PreTransformEffect", hero, typeof(Renderer), typeof(Animation));
		helper.transformEffect = hidden("TransformEffect", hero, typeof(Renderer), typeof(ParticleSystem));
		helper.powerUpEffect = hidden("PowerUpEffect", hero, typeof(Renderer), typeof(ParticleSystem));
		helper.heroHead = obj("Head", hero, typeof(SpriteRenderer));
		helper.heroHead.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "hero_head" };
		if (inGame)
		{
			// Only play scenes tag the hero and give it a collider, added after the object was
			// awoken.
			hero.tag = "Player";
			hero.AddComponent<Collider2D>();
		}
	}

	private static GameObject enemy<T>(string name, float x, bool active) where T : EnemyWalking
	{
		// These come first, so when T is added Enemy.Awake finds the Animator through
		// GetComponent.
		var e = obj(name, null, typeof(Rigidbody2D), typeof(Animator));
		// Set before T is added: for a live enemy Awake runs inside AddComponent, for a template
		// it waits until Engine.clone activates a copy.
		e.SetActive(active);
		e.transform.position = new Vector3(x, 0, 0);
		// The engine scales velocity by 1 / (1 + drag * deltaTime) each frame; at deltaTime 0.02
		// that is 1 / 1.1, about 0.91.
		e.GetComponent<Rigidbody2D>().drag = 5;
		var walker = e.AddComponent<T>();
		walker.decisionDuration = 0.5f;
		walker.aheadAttackDistance = 2;
		walker.skillSounds = new[] { new AudioClip { name = name + "Attack" } };
		walker.hpBar = obj("HPBar", e);
		// Hidden until Enemy.showEffectHit activates it; the HP bar stays active.
		walker.effectHit = hidden("HitEffect", e);
		return e;
	}

	private static GameObject obj(string name, GameObject parent, params Type[] componentTypes)
	{
		// The constructor registers the object with Engine and adds each component while it is
		// active and has no parent, so each behaviour's Awake runs here.
		var g = new GameObject(name, componentTypes);
		if (parent != null)
		{
			// The parent setter keeps the world position, which leaves a negative offset (parent
			// at x 2 gives local x -2); the reset places the child on its parent.
			g.transform.parent = parent.transform;
			g.transform.localPosition = new Vector3(0, 0, 0);
		}
		return g;
	}

	private static GameObject hidden(string name, GameObject parent, params Type[] componentTypes)
	{
		// Components passed in were already awoken by obj; only components added later wait for
		// activation.
		var g = obj(name, parent, componentTypes);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The new object holds only its Transform besides T, so this returns the component just added;
	/// its Awake has already run, so fields the caller sets are first seen from Start.
	/// </summary>
	private static T add<T>(string name, GameObject parent = null) where T : Component
	{
		return obj(name, parent, typeof(T)).GetComponent<T>();
	}

	private static Text text(string name, GameObject parent, string value = "")
	{
		var t = add<Text>(name, parent);
		t.text = value;
		return t;
	}
}
