/*
 * Central game state. It loads saved scores, the start level and gift times from PlayerPrefs, and
 * tracks the running score and in-run coins. It reacts to game over, level completion and level
 * skip by saving progress and driving the GUI, spawn, ad and shop objects through their static
 * current instances. A GameMenu list acts as a stack of screens that the back-button handler
 * reads. Coins earned in a run live in currentCoin and are banked to Storage as a positive
 * difference at game over, level completion, menu changes and quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Purchasing;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Static, so after the first game over it stays false for the rest of the app session.
	/// </summary>
	public static bool firstGamoverAfterLaunchApp = true;


	public static GameManager current; //обект менеджера

	GameObject player; //объект игрока


	public bool deleteSave; //очистка сейва

	public bool disablePlayerCollision; // разрешить или запретить коллизию с игроком

	//Очки
	public int playerScore; //Очки игрока
	/// <summary>
	/// Score a restart returns to. ResetScore copies it into playerScore, and UpdatteHiScore saves
	/// the current score into it.
	/// </summary>
	public int hiScore; //Для зпуска
	public int bestScore; //Для рекорда

	//Сохранение
	public int tutorial; //Hачальный обучающий уровень пройден, 1 - пройден
	public bool disabletutorial;

	public int firstRotationComplete;

	//Запоминание времени для подарка
	public System.DateTime lastFreeGift;
	public System.DateTime lastDailyGift;
	public System.DateTime lastPlayerGift;


	//Для игры и прокачки уровня
	public int currentLevel; //текущий уровень
	public int currentStartLevel; // Уровень старта
	public int lastStartLevel; //Последний загруженный уровень старта
	public int maxLevels; //Кол-во уровней всего

	public BonusObject bonusObject;// бонус объект

	public GameObject mainCanvas;

	public int currentCoin;


	public enum GameMenu {
		Main,
		GameOver,
		Additional,
		Shop,
		PrizeMachine,
		Gift,
		Continue,
		LevelComplete,
		Run
	}

	private int gameState = 2;
	/// <summary>
	/// Starts true, so no new-record highlight appears until SetBestScore clears it.
	/// </summary>
	private bool hiScoreReached = true;

	/// <summary>
	/// Screen stack whose last element is the current menu.
	/// </summary>
	public 	System.Collections.Generic.List<GameMenu> gameMenu;

	//Гамовер
	public int freePlayerStartEventCounter;

	//Конторль экшенов
	public void GameOver() { //При проигрыше

		Debug.Log (current.currentLevel);

		InputControl.current.blockControl = true;

		// Banks the run's coins before the game over window appears.
		SaveCoindToStorage();
		// Progress within the run is dropped, and play resumes from the saved start level.
		currentLevel = currentStartLevel;

		gameState = 1;

		// Cycles from 1 to FreePlayerGamoverCount. With the default 10, a stored 0 climbs to 10
		// and the next game over wraps it to 1.
		if(freePlayerStartEventCounter < GlobalVariable.FreePlayerGamoverCount) {
			freePlayerStartEventCounter++;
		}else{
			freePlayerStartEventCounter = 1;
		}

		PlayerPrefs.SetInt ("freePlayerStartEventCounter", freePlayerStartEventCounter);
		PlayerPrefs.Save ();

		AdsManager.current.IncGamoverValues ();

		StartCoroutine (GameOverEnum (0.5f));
	}

	IEnumerator GameOverEnum (float waitTime) {


		yield return new WaitForSeconds (waitTime);

		System.GC.Collect();
		ObjectPool.current.CheckVisibleEnemy();
		Resources.UnloadUnusedAssets();

		StartRate.current.CheckRateTimer();


		// Ads are started only once per app session, on its first game over.
		if(firstGamoverAfterLaunchApp) {
			firstGamoverAfterLaunchApp = false;
			AdsManager.current.StartAds();
		}



		GuiManager.current.ShowGamover ();

	}


	public void LevelComplete () { //При достижении конца уровня

		Debug.Log (current.currentLevel);

		// DayInGame may be absent, so this call is guarded.
		if (DayInGame.current != null) {
			DayInGame.current.CalculateDaysInGame();
		}

		InputControl.current.blockControl = true;
		AudioManager.current.PlaylevelCompleteSound ();
		CameraMain.current.StopMove ();
		SaveCoindToStorage();


		// Only advances currentLevel. The start level is persisted separately by
		// SaveCurrentStartLevel or SkipLevel, and a later GameOver rewinds to currentStartLevel.
		currentLevel++;
		gameState = 1;
		UserManager.current.LevelCompleteEvent();
		StartCoroutine (LevelCompleteEnum (0.5f));

	}

	IEnumerator LevelCompleteEnum(float waitTime) {

		yield return new WaitForSeconds (waitTime);

		System.GC.Collect();

		SlowMotion.current.StopBulletTime ();

		PlayerShooting.current.StopFire ();


		GuiManager.current.LevelComplete ();

		SpawnList.current.AddNextLevel ();
	}



	public void SetForceLevel(int val) {

		// Sets start, current and last start level to val together, without writing PlayerPrefs.
		currentStartLevel = val;
		currentLevel = currentStartLevel;
		lastStartLevel = currentStartLevel;

		Debug.Log ("currentLevel SetForceLevel" + currentLevel);
		Debug.Log ("maxLevels SetForceLevel" + maxLevels);
	}


	public void ResetScore() {//Возврат

		playerScore = hiScore;
		GuiManager.current.UpdateScoreText(playerScore, false);
	}

	public void SetBestScore() {//перезапись рекорда при перезагрузке

		// Stores only a strictly higher score. It then re-arms the record flag so UpdateScore can
		// highlight the next time a run passes bestScore.
		if (playerScore > bestScore) {
			bestScore = playerScore;
			PlayerPrefs.SetInt ("bestScore", bestScore);
			PlayerPrefs.Save ();
		}
		hiScoreReached = false;
	}



	public int GetBestScore() {
		return bestScore;
	}




	public void UpdateScore() { //Счетчик очков

		playerScore++;


		// While the flag is false, the first call that pushes playerScore above bestScore sets it
		// and passes true to the GUI once; every later call passes false. For example, with
		// bestScore 20, going to 21 highlights and going to 22 does not.
		if(!hiScoreReached) {

			if(playerScore > bestScore) {
				hiScoreReached = true;
				GuiManager.current.UpdateScoreText(playerScore, true);


			}else{
				GuiManager.current.UpdateScoreText(playerScore, false); //Обновить надпись
			}

		}else{
			GuiManager.current.UpdateScoreText(playerScore, false); //Обновить надпись
		}


	}

	public void UpdateScore(int val) { //Счетчик очков

		playerScore += val;

		// Same record check as the parameterless overload, applied to a jump of val points.
		if(!hiScoreReached) {

			if(playerScore > bestScore) {
				hiScoreReached = true;
				GuiManager.current.UpdateScoreText(playerScore, true);
				

			}else{
				GuiManager.current.UpdateScoreText(playerScore, false); //Обновить надпись
			}

		}else{
			GuiManager.current.UpdateScoreText(playerScore, false); //Обновить надпись
		}
		
		
	}

	public void UpdatteHiScore () { // Обновление хайскора

		hiScore = playerScore;
		PlayerPrefs.SetInt ("hiScore", hiScore); //сохранение хайскора
		PlayerPrefs.Save ();
	}


	void Awake() {
		current = this;
		// Wiping PlayerPrefs here, before Start runs Load, makes every loaded value fall back to
		// its default. Start then also resets characters, bonuses, money and push state.
		if (deleteSave) {
			PlayerPrefs.DeleteAll ();
		}


	}

	void Start () {
		mainCanvas = GameObject.Find ("Canvas");
		// Main forms the base of the screen stack.
		AddLastGameMenu (GameMenu.Main);
		// Must run before the start level is copied into currentLevel and lastStartLevel below.
		Load (); //загрузка
		GlobalVariable.LoadGlobalVariable ();
		// Overrides the loaded value so the tutorial counts as done.
		if (disabletutorial) {
			tutorial = 1;
		}

		maxLevels = SpawnList.current.GetMaxLevels ();

		currentLevel = currentStartLevel;

		if (deleteSave) {
			Characters.current.ResetCharacters ();	
			BonusShop.current.ResetBonus ();
			Storage.ClearMoney();
			if(LocalPush.current != null) {
				LocalPush.current.Reset();
			}

		}

		// Grants the configured extra coins on every start while AddCoins is above zero.
		if (GlobalVariable.AddCoins > 0) {
			Storage.GiveMoney(GlobalVariable.AddCoins);
		}

		lastStartLevel = currentStartLevel;
		// Seeds in-run coins from the stored balance, so SaveCoindToStorage later banks only the
		// difference.
		SetInGameCoins ();

		UserManager.current.Create();


	}



	public void CreateNewPlayer() {
		ApplyBonuses ();
		UserManager.current.FromAnySceneEvent();
		CameraMain.current.StopMove ();
		Destroyer.current.StopMove ();

		// A player is created if a rented character exists, and otherwise only when a new
		// character has been selected. With neither, no player is created.
		if(Characters.current.GetIfrentedCharacterExist ()) {
			PlayerController.current.Create ();
		}else{
			if(Characters.current.ifSelectedNewCharacter ()) {
				PlayerController.current.Create ();
			}
		}


	}


	void Load () {//Функция загрузки

		if (PlayerPrefs.HasKey ("hiScore")) { //Загрузка хая
			hiScore = PlayerPrefs.GetInt ("hiScore");
		} else {
			hiScore = 0;
		}


		if (PlayerPrefs.HasKey ("bestScore")) { //Загрузка рекорда
			bestScore = PlayerPrefs.GetInt ("bestScore");
		} else {
			bestScore = 0;
		}


		if (PlayerPrefs.HasKey ("currentStartLevel")) {//Загрузка уровня
			currentStartLevel = PlayerPrefs.GetInt ("currentStartLevel");
		} else {
			// With no save yet, play starts at level 1.
			currentStartLevel = 1;
		}


		if (PlayerPrefs.HasKey ("tutorial")) {//Загрузка обаующих подсказок
			tutorial = PlayerPrefs.GetInt ("tutorial");
		} else {
			tutorial = 0;
		}

		if (PlayerPrefs.HasKey ("firstRotationComplete")) {
			firstRotationComplete = PlayerPrefs.GetInt ("firstRotationComplete");
		} else {
			firstRotationComplete = 0;
		}

		if (PlayerPrefs.HasKey ("lastFreeGift")) {//Загрука времени, при котором должен остановиться таймер подарка
			lastFreeGift = System.DateTime.FromBinary (System.Convert.ToInt64 (PlayerPrefs.GetString ("lastFreeGift")));
		} else {
			// A missing gift time defaults to the DateTime with tick count 0.
			lastFreeGift = System.DateTime.FromBinary (0);
		}


		if (PlayerPrefs.HasKey ("lastDailyGift")) {//Загрука времени, при котором должен остановиться таймер подарка
			lastDailyGift = System.DateTime.FromBinary (System.Convert.ToInt64 (PlayerPrefs.GetString ("lastDailyGift")));
		} else {
			lastDailyGift = System.DateTime.FromBinary (0);
		}


		if (PlayerPrefs.HasKey ("lastPlayerGift")) {//Загрука времени, при котором должен остановиться таймер подарка
			lastPlayerGift = System.DateTime.FromBinary (System.Convert.ToInt64 (PlayerPrefs.GetString ("lastPlayerGift")));
		} else {
			lastPlayerGift = System.DateTime.FromBinary (0);
		}

		if (PlayerPrefs.HasKey ("freePlayerStartEventCounter")) {
			freePlayerStartEventCounter = PlayerPrefs.GetInt ("freePlayerStartEventCounter");
		} else {
			freePlayerStartEventCounter = 0;
		}


	}


	public void SkipLevel() {

		// The analytics calls are skipped when that manager is absent.
		if (DeltaDNAManager.current != null) {
			DeltaDNAManager.skipLevel (currentLevel.ToString (), Storage.GetMoneyBalance ());
		}

		currentLevel++;

		if (DeltaDNAManager.current != null) {
			DeltaDNAManager.levelUp (currentLevel.ToString (), Storage.GetMoneyBalance ());
		}

		// Passes how many levels past the start level are skipped. For example, start level 3 with
		// currentLevel now 5 passes 2.
		SpawnList.current.SkipLevel (currentLevel - currentStartLevel);

		// The skipped-to level becomes the saved restart point.
		currentStartLevel = currentLevel;
		PlayerPrefs.SetInt ("currentStartLevel", currentStartLevel);
		PlayerPrefs.Save ();
		SpawnScript.current.SetNeedTutorialDelete(false);
		GuiManager.current.RestartGame ();
	}

	public void SaveCurrentStartLevel() {

		currentStartLevel = currentLevel;
		PlayerPrefs.SetInt ("currentStartLevel", currentStartLevel);
		PlayerPrefs.Save ();
	}


	public void SavePlayerStats (string key, System.DateTime dateToSave, int int_val, float float_val) {//Сохранение до подарка и тому подобное

		// Writes dateToSave to both the matching field and PlayerPrefs. An unknown key only logs,
		// and Save runs in either case.
		switch (key) {
		case "lastFreeGift":
			lastFreeGift = dateToSave;
			PlayerPrefs.SetString ("lastFreeGift", lastFreeGift.ToBinary ().ToString ());
			break;
		case "lastDailyGift":
			lastDailyGift = dateToSave;
			PlayerPrefs.SetString ("lastDailyGift", lastDailyGift.ToBinary ().ToString ());
			break;
		case "lastPlayerGift":
			lastPlayerGift = dateToSave;
			PlayerPrefs.SetString ("lastPlayerGift", lastPlayerGift.ToBinary ().ToString ());
			break;
		default:
			Debug.Log ("Wrong keyword");
			break;
		}
		PlayerPrefs.Save ();
	}

	public bool InternetStatusOn() {
	
		// Any reachability other than NotReachable counts as online, whether through carrier data
		// or a local network.
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			return true;
		}
		return false;
	}

	public void IncCoins(int val) {
		if (bonusObject != null) {
			// An active bonus multiplies each pickup. For example, val 5 with rewardValue 2 adds
			// 10.
			currentCoin += val * bonusObject.rewardValue;
		} else {
			currentCoin += val;
		}
		UpdateCoinsText();
	}

	public void SetInGameCoins() {
		currentCoin = Storage.GetMoneyBalance ();
		UpdateCoinsText();
	}

	void SaveCoindToStorage() {
		// Nothing is banked when the purchasing manager is absent.
		if (IAPManager.current == null) {
			return;
		}
		int balance = Storage.GetMoneyBalance ();
		// currentCoin starts at the stored balance, so the excess is what the run earned. For
		// example, 130 in game against 100 stored gives 30, and a zero or negative difference adds
		// nothing.
		int earned = currentCoin - balance;

		if(earned > 0) {
			Storage.GiveMoney(earned);
		}
	}

	public void LoadGame(int state) { // игровые состояния

		SaveCoindToStorage ();

		// The state code picks the GUI action, and codes 2 and 5 both open the main menu.
		gameState = state;
		switch(gameState) {
		case 0: //Продолжить
			GuiManager.current.RestartGame();
			break;
		case 1: //На игровой экран 
			GuiManager.current.ShowGOWindow (false);
			break;
		case 2: //Открыть главное меню
			GuiManager.current.LoadGame();
			break;
		case 3:
			GuiManager.current.BackAdditionalWindow ();

			break;
		case 4:
			GuiManager.current.StartContinueCountdown ();
			break;
		case 5:
			GuiManager.current.LoadGame();
			break;
		}

	}

	public void LoadShop(int state) {//Магазин

		SaveCoindToStorage ();

		gameState = state;
		// Every case except 5 pushes a screen onto the stack before opening the shop, and case 5
		// leaves the stack unchanged. Case 6 pushes Main and opens shop mode 7.
		switch(gameState) {
		case 0: //Из главного меню
			AddLastGameMenu(GameMenu.Shop);
			Shop.current.ActivatePlayerShop(0);
			break;
		case 1: // Из GameOver
			AddLastGameMenu(GameMenu.GameOver);
			Shop.current.ActivatePlayerShop(1);
			break;
		case 2:
			AddLastGameMenu(GameMenu.Shop);
			Shop.current.ActivatePlayerShop(2);
			break;
		case 3:
			Debug.Log ("Oncoins");
			AddLastGameMenu(GameMenu.Shop);
			Shop.current.ActivatePlayerShop(3);
			break;
		case 4:
			AddLastGameMenu(GameMenu.Shop);
			Shop.current.ActivatePlayerShop(4);
			break;
		case 5: //Магазин после завершения видеорекламы

			Shop.current.ActivatePlayerShopOnRented();
			break;
		case 6:
			AddLastGameMenu(GameMenu.Main);
			Shop.current.ActivatePlayerShop(7);
			break;
		}
	}

	public void LoadGift(int state) {//Подача запросов на подарки

		SaveCoindToStorage ();

		// Code 0 grants the free gift and code 1 the daily reward. Any other value only banks
		// coins and records the state.
		gameState = state;
		switch(gameState) {
		case 0: //Бесплатный подарок
			FreeGift.current.SetFreeGift();
			break;
		case 1: //Ежедневный подарок
			FreeGift.current.SetDailyReward();

			break;
		}
	}

	void OnApplicationFocus (bool focusStatus) {
		if (focusStatus) {
			// Rechecks bonuses each time the app regains focus, so the coin multiplier and its
			// indicator follow the current bonus state.
			ApplyBonuses ();
		}
	}

	public void ApplyBonuses() {
		BonusShop.current.CheckActiveBonus();
		// Null when no bonus is active. That returns IncCoins to the plain count and hides the
		// coinBonus indicator.
		bonusObject = BonusShop.current.GetActiveBonus ();

		if(bonusObject != null) {
			if(GuiManager.current != null) {
				GuiManager.current.coinBonus.SetActive (true);
			}

		}else{
			if(GuiManager.current != null) {
				GuiManager.current.coinBonus.SetActive (false);
			}
		}
	}

	public GameMenu GetLastGameMenu() {



		// Pops the current screen and returns the one beneath it. With a single entry, it returns
		// that entry without popping, which keeps the base screen.
		if(gameMenu.Count > 1) {
			gameMenu.RemoveAt(gameMenu.Count - 1);
			return gameMenu[gameMenu.Count - 1];
		}else{
			return gameMenu[gameMenu.Count - 1];
		}
	}


	public GameMenu GetCurrentGameMenu() {
		// Peeks at the top of the stack without removing it. An empty stack reads as Run.
		if (gameMenu.Count > 1) {
			return gameMenu [gameMenu.Count - 1];
		} else if (gameMenu.Count > 0) {
			return gameMenu [gameMenu.Count - 1];
		} else {
			return GameMenu.Run;
		}
	}


	public void AddLastGameMenu(GameMenu m) {
		// The only entry ever skipped is a second one equal to the single first entry. Once two or
		// more entries are held, m is appended every time.
		if (gameMenu.Count == 0) {
			gameMenu.Add (m);
		} else if (gameMenu.Count == 1) {
			if (gameMenu [0] != m) {
				gameMenu.Add (m);
			}
		} else {
			if (gameMenu [gameMenu.Count - 1] != m) {
				gameMenu.Add (m);
			}else{
				gameMenu.Add(m);
			}
		}
	}

	public void ClearGameMenu() {
		gameMenu.Clear ();
	}

	public void RemoveLastGameMenu() {
		gameMenu.RemoveAt (gameMenu.Count-1);
	}

	public void UpdateCoinsText() {
		// The update is skipped when no GUI manager exists.
		if(GuiManager.current != null) {
			GuiManager.current.UpdateCoinsText(currentCoin);
		}
	}

	void OnApplicationQuit() {
		Debug.Log ("Quit");
		if(DeltaDNAManager.current != null) {
			DeltaDNAManager.DNAUpload ();
		}

		// Banks unsaved run coins when the app quits.
		SaveCoindToStorage ();
	}


}
