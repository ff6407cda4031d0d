/*
 * Builds each scene's objects in code when its name is loaded. The Loading scene holds only
 * LoadManager, the example section lays out tagged Data objects for SectipnSetup, and the Game
 * scene creates the managers, the world and the GUI tree and wires their inspector fields to each
 * other. Every object goes through Obj, which creates, parents and tags a GameObject before it
 * sets the active state, so Add, Label, Img and Btn add their component after that state is fixed.
 * Assets come by path through Res and Sheet. DeleteSave and ForceLanguage are read while BuildGame
 * runs, so they must be set before that scene loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The game's scenes as the engine would load them: the objects the scripts find or reference, their
	/// components from src/, the inspector values and links the jobs use. Components are created in the
	/// order their Awake and Start need; the loader fills what is left unset.
	/// </summary>
	public static class GameScene
	{
		/// <summary>
		/// Copied into both Settings.deleteSave and GameManager.deleteSave during BuildGame, so a
		/// change after the build reaches only the next one.
		/// </summary>
		public static bool DeleteSave;
		/// <summary>
		/// When not null, it becomes the single forced entry of LanguageManager.forceLanguage. When
		/// null, that field is left as the component has it.
		/// </summary>
		public static string ForceLanguage;

		public static void BuildLoading() => Add<LoadManager>("LoadManager");

		// The level designer's example section: the two markers 12 sectors apart, a few tagged objects with their Data
		// (pool type and slot), a walker for the exporter's _script; SectipnSetup writes Levels/sec_example.xml on Start.
		public static void BuildExample()
		{
			// The Start marker sits at the origin and the End marker at z 22. The placed objects
			// lie between them, from z 0 to 18.
			Obj("Start", null, "StartSection");
			Obj("End", null, "EndSection").transform.position = new Vector3(0, 0, 22);
			// Each Placed object has a name equal to its tag. Its Data gets the list number as
			// type and the slot as sprite; for example, Guns is list 2, slot 3.
			Placed("Tile", 0, 0, new Vector3(0, 0, 0));
			// This is the only placed object with a rotation: a quarter turn about y.
			Placed("Decor", 0, 2, new Vector3(-7, 0, 4)).transform.eulerAngles = new Vector3(0, 90, 0);
			Placed("Coin", 2, 0, new Vector3(-2, 0.5f, 8));
			Placed("Guns", 2, 3, new Vector3(0, 0.5f, 12));
			Placed("Enemy", 1, 2, new Vector3(2, 0, 16));
			// The moving enemy. Its Data gets time and speed, and WalkEnemy gets this object's
			// transform and a Rigidbody of its own.
			var walker = Placed("EnemyLive", 1, 1, new Vector3(0, 0, 18));
			walker.time = 0.5f;
			walker.speed = 2;
			var walk = walker.gameObject.AddComponent<WalkEnemy>();
			walk.enemy = walker.transform;
			walk.rgb = walker.gameObject.AddComponent<Rigidbody>();
			// Added last, after every tagged object and the walker exist, and given the walker's
			// WalkEnemy as _script.
			Add<SectipnSetup>("SectipnSetup")._script = walk;
		}

		public static void BuildGame()
		{
			// Kept across scene loads. Settings comes first: its deleteSave wipes the prefs before anyone reads them.
			Add<Settings>("Settings").deleteSave = DeleteSave;
			Add<CheckTimer>("CheckTimer");
			Add<DeviceChange>("DeviceChange");
			SceneTexts(Add<LanguageManager>("LanguageManager"));
			var chars = Add<Characters>("Characters");
			// The format "00" pads the number, so i 3 loads Runner03. The array index is one less
			// than the runner number.
			chars.characters = Enumerable.Range(1, 24).Select(i => Res<CharacterObject>("Characters/Data/Runner" + i.ToString("00"))).ToArray();
			// Rentable characters are picked by array index, so 2 is Runner03 and 22 is Runner23.
			// They are the same references held in characters.
			chars.rent = new[] { 2, 5, 9, 14, 18, 22 }.Select(i => chars.characters[i]).ToArray();
			var bonus = Add<BonusShop>("BonusShop");
			// Later lookups depend on this order: b[3] below is DoubleCoins.
			bonus.bonus = new[] { "Coins200", "Coins1000", "Coins5000", "DoubleCoins", "NoAds" }.Select(n => Res<BonusObject>("Bonus/Data/" + n)).ToArray();
			Add<Storage>("Storage");
			var iap = Add<IAPManager>("IAPManager");
			Add<HeyzapManager>("HeyzapManager");
			Add<DeltaDNAManager>("DeltaDNAManager");
			Add<AppsFlyerManager>("AppsFlyerManager");
			Add<AppsFlyerTrackerCallbacks>("AppsFlyerTrackerCallbacks");
			Add<GameCenter>("GameCenter");
			Add<AchievementManager>("AchievementManager");
			Add<DayInGame>("DayInGame");
			var push = Add<LocalPush>("LocalPush");
			StandIn.LeaveEmpty(push, "mainWin"); // the reminder window, set when it opens

			// GameManager starts after Storage, BonusShop and the store, and before the spawner and the GUI.
			var gm = Add<GameManager>("GameManager");
			// The same flag given to Settings also goes to GameManager.
			gm.deleteSave = DeleteSave;
			var shooting = Add<PlayerShooting>("PlayerShooting"); // wakes before AudioManager sets its volume
			shooting.weapons = new[] { "0Pistol", "1Shotgun", "2Rifle", "3Minigun" }.Select(n => Res<WeaponObject>("Weapons/" + n)).ToArray();
			// The gun's AudioSource sits on the PlayerShooting object itself.
			shooting.gunAudio = shooting.gameObject.AddComponent<AudioSource>();
			// WithAudio adds an AudioSource before the manager, so the manager's object already
			// has one when the manager is added.
			WithAudio<AudioManager>("AudioManager");
			WithAudio<MusicManager>("MusicManager").soundOn = true;
			Pools(Add<ObjectPool>("ObjectPool"));
			// The format "0000" pads to four digits, giving Lv0000 to Lv0005.
			Add<SpawnList>("SpawnList").directoryFilesName = Enumerable.Range(0, 6).Select(i => "Lv" + i.ToString("0000")).ToList();
			Add<SpawnScript>("SpawnScript");
			var player = Obj("Player"); // three lanes 2 apart around x 0; walkers start at its StartTrigger
			Box(player, Vector3.one);
			// StartTrigger is a child of Player, 15 ahead in local z, so it moves with the player.
			// Its trigger box is 12 wide and 2 high.
			Box(Obj("StartTrigger", player, "StartTrigger"), new Vector3(12, 2, 1)).transform.localPosition = new Vector3(0, 0, 15);
			// PlayerController is added only after the player's box and its StartTrigger child
			// exist.
			player.AddComponent<PlayerController>();
			Add<SlowMotion>("SlowMotion");
			var tutorial = Add<Tutorial>("Tutorial");
			var input = Add<InputControl>("InputControl");
			var cameraMain = Add<CameraMain>("CameraMain");
			var destroyer = Add<Destroyer>("Destroyer", null, "Destroyer"); // follows 30 behind the player, recycling sections
			Box(destroyer.gameObject, new Vector3(20, 4, 1));
			// At z -30, it begins at that gap behind the player, who starts at the origin. Its
			// 20-wide box spans the road.
			destroyer.transform.position = new Vector3(0, 0, -30);
			var fake = Add<FakeLadder>("FakeLadder");
			// Eight rivals. The array index picks the texture, so Alex uses avatars/0 and Ben uses
			// avatars/7.
			fake.avatarList = new[] { "Alex", "Sam", "Kim", "Max", "Eva", "Leo", "Mia", "Ben" }
				.Select((n, i) => new AvatarList { label = n, avatar = Res<Texture2D>("avatars/" + i) }).ToArray();
			Add<UserManager>("UserManager").activateLadder = true;
			var rate = Add<StartRate>("StartRate");
			var share = Add<ShareManager>("ShareManager");
			var windows = Add<WindowsManager>("WindowsManager");
			Add<AndroidBackButton>("AndroidBackButton");
			var gui = Add<GuiManager>("GuiManager");
			var shop = Add<Shop>("Shop");
			var item = shop.gameObject.AddComponent<ShopItemGUI>();
			var prize = Add<PrizeMachine>("PrizeMachine");
			var gift = Add<FreeGift>("FreeGift");
			var intro = Add<Intro>("Intro");

			// The world: cameras, lights, the start area, the shop's carousel and the prize machine.
			var cam = Add<Camera>("Main Camera", null, "MainCamera");
			cam.orthographic = true;
			cam.orthographicSize = 11.8f;
			cam.transform.position = new Vector3(4, 20, -15);
			cam.farClipPlane = 60; // it sees some 45 units ahead of the runner
			// RedOverlay is a child of the main camera and starts inactive.
			cameraMain.red = Obj("RedOverlay", cam.gameObject, null, false);
			cameraMain.follower = cam.transform;
			// One chained assignment gives the camera follower, the destroyer and the input the
			// same player transform.
			cameraMain.target = destroyer.target = input.player = player.transform;
			destroyer.follower = destroyer.transform;
			input._cam = share.cam = cam;
			gui.GameCamera = cam.gameObject;
			// The shop and gift cameras start inactive. GuiManager and Shop share the shop
			// camera's object.
			gui.ShopCamera = shop.shopCamera = Add<Camera>("ShopCamera", null, null, false).gameObject;
			gui.GiftCamera = Add<Camera>("GiftCamera", null, null, false).gameObject;
			shop.machineCamera = Add<Camera>("MachineCamera", null, null, false).gameObject;
			gui.mainLight = Add<Light>("MainLight");
			gui.shopLight = Add<Light>("ShopLight");
			gui.startScene = Obj("StartScene");
			var items = Obj("ShopItems");
			// The shop's carousel items sit 50 units below the world origin.
			items.transform.position = new Vector3(0, -50, 0);
			shop.itemsTransform = items.transform;
			shop._Example3DObjects = items.AddComponent<Example3DObjects>();
			prize.anim = prize.gameObject.AddComponent<Animator>(); // the spin's end event reaches PrizeMachine
			// Adds a clip with its name, a length of 2 seconds, and the event it raises.
			prize.anim.AddClip("prizedevise", 2f, "Deactivate");
			prize.prizeMachine = Obj("Machine", prize.gameObject);
			prize.boxEmitter = Obj("BoxEmitter", prize.gameObject, null, false);
			var c = chars.characters;
			var b = bonus.bonus;
			// Eleven prize slots mixing both kinds. The `as` casts fill whichever field matches
			// the object's type and leave the other null. So b[3], DoubleCoins, fills bonus in
			// three slots, and character indexes run 1, 4, 7 up to 22 in steps of 3.
			prize.prizeMachineList = new object[] { c[1], b[3], c[4], c[7], b[3], c[10], c[13], b[3], c[16], c[19], c[22] }
				.Select(o => new PrizeMachineList { characters = o as CharacterObject, bonus = o as BonusObject }).ToList();
			share.nativeShare = share.gameObject.AddComponent<NativeShare>();
			share.img = Res<Texture2D>("ui/share_image");
			gui.myEventSystem = Add<EventSystem>("EventSystem");

			// The GUI. The intro enables the canvas on the first touch; windows open on the common canvas.
			var common = Add<Canvas>("CommonCanvas", null, "MainCanvas").gameObject;
			gui.common_canvas = common;
			// Windows opened by these four components are parented under the common canvas
			// transform.
			rate.content = iap.content = push.content = windows.content = common.transform;
			var canvas = Add<Canvas>("Canvas", null, null, false).gameObject;
			// Intro, GuiManager and GameManager share this one canvas, which starts inactive.
			intro.game = gui.game = gm.mainCanvas = canvas;
			intro._text = Label("Text", intro.gameObject);
			// A 3-second intro clip that raises StartMainMenu.
			intro.gameObject.AddComponent<Animator>().AddClip("intro", 3f, "StartMainMenu", true);
			Add<AdsManager>("Ads", canvas); // enabled after the analytics' engagement answer, so its banner flag counts
			var mainGui = gui.mainGUI = Obj("MainGUI", canvas);
			var all = gui.all_canvas = Obj("AllCanvas", mainGui);
			gui.Logo = Obj("Logo", all);
			gui.LogoLocalized = Img("LogoLocalized", gui.Logo).gameObject;
			gui.gameVersion = Label("Version", all);

			var menu = Obj("MainMenu", all);
			var mm = gui.mainMenu = new MainMenu { main = menu, play = Btn("Play", menu), shop = Btn("Shop", menu), noAds = Btn("NoAds", menu),
				achivements = Btn("Achievements", menu), leaderboard = Btn("Leaderboard", menu), share = Btn("Share", menu), rateus = Btn("RateUs", menu) };
			var settingsButton = Btn("Settings", menu);
			gui.hiScore = Label("BestScore", menu);
			// MMButtons gets the Button components of all eight menu buttons. That includes
			// Settings, which MainMenu itself does not hold.
			menu.AddComponent<MMButtons>()._buttons = new[] { mm.play, mm.shop, mm.noAds, mm.achivements, mm.leaderboard, mm.share, mm.rateus, settingsButton }
				.Select(o => o.GetComponent<Button>()).ToArray();
			// The shop button shows a character head, starting with Runner01's sprite.
			var head = mm.shop.AddComponent<ShopButton>();
			head.img = mm.shop.GetComponent<Image>();
			head.img.sprite = Res<Sprite>("Characters/Heads/Runner01");

			var go = Obj("GameOver", all, null, false);
			gui.goMenu = new GOMenu { main = go, play = Btn("Play", go), share = Btn("Share", go), rate = Btn("Rate", go),
				score = Img("BestLabel", go), best_score_text = Label("BestScore", go), world_score = Img("WorldLabel", go), world_score_text = Label("WorldScore", go) };
			// WorldScoreCounter writes to the same WorldScore label the game-over menu holds.
			go.AddComponent<WorldScoreCounter>().worldText = gui.goMenu.world_score_text;
			var offers = Add<EventManager>("Offers", go);
			offers.content = offers.transform;
			var offer = new[] { "0VideoCoins", "1PrizeMachine", "2FreeGift", "3DailyReward", "4RentPlayer", "5SkipLevel", "6FreeGiftTimer", "7DailyRewardTimer", "8RentOffer" };
			var rank = new[] { (1, 1), (2, 1), (1, 2), (1, 3), (0, 0), (3, 1), (2, 2), (2, 3), (0, 0) }; // priority1, priority2
			// Each template pairs with the rank at the same index. For example, 2FreeGift gets
			// priority1 1 and priority2 2, while 4RentPlayer and 8RentOffer get 0 and 0.
			offers._EvetsStorage = offer.Select((n, i) => new EventsStorage { eventElement = Res<GameObject>("events/" + n), priority1 = rank[i].Item1, priority2 = rank[i].Item2 }).ToArray();
			gui.donateButton = Btn("Donate", all, false);

			var set = Obj("Settings", all, null, false);
			// version reuses the Version label made above instead of a new one.
			gui.additionalWindow = new AdditionalWindow { main = set, logo = Img("Logo", set).gameObject, mail = Btn("Mail", set), like = Btn("Like", set),
				share = Btn("Share", set), play = Btn("Play", set), rate = Btn("Rate", set), rateBig = Btn("RateBig", set), shop = Btn("Shop", set),
				shopBig = Btn("ShopBig", set), shopTv = Btn("ShopTv", set), restore = Btn("Restore", set), restoreBig = Btn("RestoreBig", set),
				music = Switch("Music", set), sound = Switch("Sound", set), credits = Label("Credits", set, "Runner team"), version = gui.gameVersion };

			var cont = gui.continueWin = Obj("Continue", all, null, false);
			// The continue window's count label starts at "10".
			gui.CONTINUE_WIN = new _CONTINUE_WIN { continue_image = Img("Image", cont), continue_count = Label("Count", cont, "10"), continue_pay = Btn("Pay", cont),
				continue_big = Btn("PayBig", cont), continue_no = Btn("No", cont), continue_no_big = Btn("NoBig", cont), continue_rewarded_video = Btn("Video", cont) };
			var save = Obj("SaveProgress", all, null, false);
			var done = Obj("LevelComplete", all, null, false);
			// The LevelComplete objects form a separate window but are held in the same
			// SaveProgress value.
			gui.saveProgress = new SaveProgress { main = save, textImg = Img("Text", save), pay = Btn("Pay", save), pay_big = Btn("PayBig", save), no = Btn("No", save),
				no_big = Btn("NoBig", save), rewarded = Btn("Video", save), ok = Btn("Ok", save), lvCompleteMain = done, lvComplete1Img = Img("Text1", done), lvComplete2Img = Img("Text2", done) };

			var gc = gui.game_canvas = Obj("GameCanvas", mainGui);
			gui.mainScore = Label("Score", gc, "0");
			gui.mainCoins = Label("Coins", gc);
			// GameCanvas and GuiManager share one Level image, and the Number label is its child.
			gc.AddComponent<GameCanvas>().levelImage = gui.levelImage = Img("Level", gc);
			gui.currentLevel = Label("Number", gui.levelImage.gameObject);
			gui.levelProgressBar = Obj("LevelProgressBar", gc, null, false);
			// The bar is a child Transform handed to LevelProgressBar.
			gui.levelProgressBar.AddComponent<LevelProgressBar>().bar = Obj("Bar", gui.levelProgressBar).transform;
			gui.pause = Btn("Pause", gc, false);
			gui.pauseBig = Btn("PauseBig", gc, false);
			gui.pauseText = Label("PauseCount", gc, "", false);
			gui.ammo = Obj("Ammo", gc, null, false);
			gui.ammoText = Label("Count", gui.ammo);
			gui.coinBonus = Obj("CoinBonus", gc, null, false);
			gui.newBestScore = Obj("NewBestScore", gc, null, false);
			gui.newBestScore.AddComponent<DisableHiScore>();
			// A 2-second clip raising DisableHi, on the same object as DisableHiScore.
			gui.newBestScore.AddComponent<Animator>().AddClip("new_best", 2f, "DisableHi", true);
			tutorial.hint = Img("Hint", gc, false);
			var ladder = Add<Ladder>("Ladder", gc, "Ladder");
			ladder.gameObject.AddComponent<Animator>();
			// Three rows, Row0 to Row2, each built by Row.
			ladder.ladder = Enumerable.Range(0, 3).Select(i => Row(Obj("Row" + i, ladder.gameObject))).ToArray();

			var shopGui = gui.shopGUI = Obj("ShopGUI", canvas, null, false);
			item.label = Label("Name", shopGui);
			item.price = Label("Price", shopGui);
			item.avalibleText = Label("Owned", shopGui);
			// The Owned label doubles as the shop's player counter.
			shop.playerCounter = item.avalibleText.gameObject;
			item.additionalText = Label("Description", shopGui, "", false);
			shop.playBig = Btn("Play", shopGui);
			// The shop's Play button is also the item's main button.
			item.mainButt = shop.playBig.GetComponent<Button>();
			item.purchacedSpr = new[] { Res<Sprite>("ui/owned"), Res<Sprite>("ui/owned_pressed") };
			item.emptySpr = new[] { Res<Sprite>("ui/buy"), Res<Sprite>("ui/buy_pressed") };
			item.noConnectSpr = Res<Sprite>("ui/no_connect");
			shop.prizeMachineButton = Btn("PrizeMachine", shopGui, false);
			// Shop and PrizeMachine share one Spin button, and they also share the Back button
			// below.
			shop.prizeDeviceButton = prize.prizeMachineActivateButton = Btn("Spin", shopGui, false);
			shop.share = Btn("Share", shopGui);
			shop.back = prize.back = Btn("Back", shopGui);
			shop.coinsCountText = Label("Coins", shopGui);

			var giftGui = gui.giftGUI = Obj("GiftGUI", canvas, null, false);
			// Each gift box starts inactive. The object holding its Animator also gets the box
			// component that drives that Animator and a 1.5-second clip raising Deactivate.
			gift.box_anim = Add<Animator>("Box", giftGui, null, false);
			gift.box = gift.box_anim.gameObject;
			gift.box.AddComponent<BoxGift>().anim = gift.box_anim;
			gift.box_anim.AddClip("get", 1.5f, "Deactivate");
			gift.box_daily_anim = Add<Animator>("DailyBox", giftGui, null, false);
			gift.box_daily = gift.box_daily_anim.gameObject;
			gift.box_daily.AddComponent<DailyGift>().anim = gift.box_daily_anim;
			gift.box_daily_anim.AddClip("get", 1.5f, "Deactivate");
			gift.dailyGiftRaw = Obj("DailyRewards", giftGui, null, false);
			// Five daily rows, Day0 to Day4, each with its own Label and Coins texts.
			gift.dailyRewardRaw = Enumerable.Range(0, 5).Select(i => Obj("Day" + i, gift.dailyGiftRaw))
				.Select(r => new DailyRewardRaw { label = Label("Label", r), price = Label("Coins", r) }).ToArray();
			gift.activate = Btn("Open", giftGui, false);
			gift.play = Btn("Play", giftGui, false);
			gift.back = Btn("Back", giftGui, false);
			gift.coinCountText = Label("Coins", giftGui);
			gift.prizeCoinCount = Obj("Prize", giftGui, null, false);
			gift.prizeCoinCountText = Label("Count", gift.prizeCoinCount);
			gift.coinPart = Obj("CoinParticles", giftGui, null, false);
		}

		// The values the scene gives LanguageManager, which a Chinese system language keeps (its setter sets nothing).
		static void SceneTexts(LanguageManager l)
		{
			// A single forced entry built from the name as given, with force set to true.
			if (ForceLanguage != null)
				l.forceLanguage = new[] { new SysLanguage { sysLanguage = ForceLanguage, force = true } };
			// Every sprite and sprite sheet here is the _EN one, whatever the system language is.
			l.mainFont = Res<Font>("Fonts/Eng");
			l.noAds = Sheet("remove_ads");
			l.restoreIAPS = Sheet("restore_iaps");
			l.howToPlay = Sheet("how_to_play");
			l.continueImage = Res<Sprite>("label/continue_EN");
			l.levelImage = Res<Sprite>("label/level_EN");
			l.saveProgressImage = Res<Sprite>("label/save_progress_EN");
			l.mainLogo = Res<Sprite>("label/logo_EN");
			l.GOmainWinBestText = Res<Sprite>("label/best_gamover_EN");
			l.GOmainWorldBestText = Res<Sprite>("label/world_gamover_EN");
			l.LevelCompleteText1 = Res<Sprite>("label/level_complete_EN");
			l.LevelCompleteText2 = Res<Sprite>("label/complete_complete_EN");
			l.NewBestScoreText1 = Res<Sprite>("label/new_best_score1_EN");
			l.NewBestScoreText2 = Res<Sprite>("label/new_best_score2_EN");
			// Fixed texts assigned the same way on every build.
			l.dailyReward = "天";
			l.rateMainText = "喜欢这个游戏吗？";
			l.rateNoText = "请告诉我们哪里不好。";
			l.rateYesText = "请给我们评分！";
			l.shareText1 = "我的得分是 ";
			l.shareText2 = "，来挑战我吧！ ";
			l.IntroLoadingText = "加载中...";
			l.IntroSkipText = "点击跳过";
			l.notificationReminderText = "提醒你领取免费礼物吗？";
			l.notificationReminderButtonText = "稍后再问";
			l.notificationFreeGiftText = "免费礼物已准备好！";
			l.notificationFreeGiftTextDay = "今天的免费礼物在等你！";
			l.notificationDailyRewardText = "每日奖励已准备好！";
			l.notificationDailyRewardTextDay = "别忘了领取每日奖励！";
		}

		// ObjectPool's lists: 0 tiles, 1 enemies, 2 pickups, 3 triggers, 4 particles (slot 0 a death, 1 a cleared enemy, 3 a hit).
		static void Pools(ObjectPool pool)
		{
			// Pooled copies are parented under the pool's own transform.
			pool.objectPool = pool.transform;
			pool.spawnObject = Templates("Section");
			pool.tile = Templates("Road", "Wall", "House", "Tree");
			pool.obj_xp = Templates("Zombie", "Walker", "Barrier", "Cat");
			pool.obj_np = Templates("Coin", "BulletTime", "Rush", "1Shotgun", "2Rifle", "3Minigun");
			pool.obj_lp = Templates("StopTrigger", "FinishTrigger", "TutorialTrigger", "SoundObject");
			pool.obj_part = Templates("DeathSmoke", "ClearSmoke", "Sparks", "Blood");
		}

		/// <summary>
		/// Every template starts with 10 pooled copies and may grow past them.
		/// </summary>
		static TemplateClass[] Templates(params string[] names) =>
			names.Select(n => new TemplateClass { Template = Res<GameObject>("pool/" + n), PoolSize = 10, AutoResize = true }).ToArray();

		/// <summary>
		/// Builds one ladder row: UserAvatar is on the row itself, with Name, Score and Avatar
		/// children, and the PlayerLadder value holds both.
		/// </summary>
		static PlayerLadder Row(GameObject row)
		{
			var ava = row.AddComponent<UserAvatar>();
			ava.UName = Label("Name", row);
			ava.UScore = Label("Score", row);
			ava.UAvatar = Img("Avatar", row);
			return new PlayerLadder { obj = row, ava = ava };
		}

		/// <summary>
		/// One on/off button: its Button and the normal and pressed sprites for each state.
		/// </summary>
		static SwitchebleSpriteButtons Switch(string name, GameObject parent) => new SwitchebleSpriteButtons {
			_button = Btn(name, parent).GetComponent<Button>(), soundOnNormal = Res<Sprite>("ui/sound_on"), soundOnPressed = Res<Sprite>("ui/sound_on_pressed"),
			soundOffNormal = Res<Sprite>("ui/sound_off"), soundOffPressed = Res<Sprite>("ui/sound_off_pressed") };

		/// <summary>
		/// SetParent with false keeps the new object's local position at zero under the parent.
		/// Parenting and tagging happen before SetActive, so an inactive object never starts
		/// active.
		/// </summary>
		static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			if (tag != null)
				go.tag = tag;
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// Creates the object through Obj, then adds the component.
		/// </summary>
		static T Add<T>(string name, GameObject parent = null, string tag = null, bool active = true) where T : Component =>
			Obj(name, parent, tag, active).AddComponent<T>();

		static T WithAudio<T>(string name) where T : Component
		{
			var go = Obj(name);
			go.AddComponent<AudioSource>();
			return go.AddComponent<T>();
		}

		/// <summary>
		/// Name and tag are the same string. type and sprite are stored as given, and the position
		/// is in world space.
		/// </summary>
		static Data Placed(string tag, int type, int sprite, Vector3 position)
		{
			var d = Add<Data>(tag, null, tag);
			d.type = type;
			d.sprite = sprite;
			d.transform.position = position;
			return d;
		}

		/// <summary>
		/// Every box made here is a trigger.
		/// </summary>
		static BoxCollider Box(GameObject go, Vector3 size)
		{
			var box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = true;
			return box;
		}

		/// <summary>
		/// The text defaults to empty, and Show prints only a non-empty text.
		/// </summary>
		static Text Label(string name, GameObject parent, string text = "", bool active = true)
		{
			var t = Add<Text>(name, parent, null, active);
			t.text = text;
			return t;
		}

		static Image Img(string name, GameObject parent, bool active = true) => Add<Image>(name, parent, null, active);

		/// <summary>
		/// Returns the GameObject rather than the Button, so callers that need the Button call
		/// GetComponent.
		/// </summary>
		static GameObject Btn(string name, GameObject parent, bool active = true)
		{
			var go = Img(name, parent, active).gameObject;
			go.AddComponent<Button>();
			return go;
		}

		/// <summary>
		/// Every asset path is relative to the Resources folder.
		/// </summary>
		static T Res<T>(string path) where T : Object => Resources.Load<T>(path);

		/// <summary>
		/// Loads every sprite under label/NAME_EN; for example, remove_ads reads
		/// label/remove_ads_EN.
		/// </summary>
		static Sprite[] Sheet(string name) => Resources.LoadAll<Sprite>("label/" + name + "_EN");
	}
}
