/*
 * Drives the game's on-screen flow as a scene singleton: it localizes menu art in Start, switches
 * between the game, shop and gift views by toggling cameras, lights and canvases, and moves the
 * player through the pause, death, continue, level-complete and save-progress screens. A death
 * goes ShowGamover, then an optional continue window with a 10-second ContinueCount, then
 * ContinueGame or ShowGOWindow. A level end goes LevelComplete, then ShowSaveProgress, then one of
 * the save buttons, then RestartGame. Countdowns are coroutines that end by calling a method by
 * name through SendMessage, and button handlers cancel them with StopAllCoroutines. Other managers
 * are reached through their static current instances, and the last menu shown is recorded in
 * GameManager so later calls can return to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System;

public class GuiManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake; other scripts and this class's own handlers reach the single instance through
	/// it.
	/// </summary>
	public static GuiManager current;

	public EventSystem myEventSystem;

	/// <summary>
	/// all_canvas is turned on for the game-over and level-complete screens and off when play
	/// resumes; game_canvas is turned off whenever the shop, gift or additional window covers the
	/// game.
	/// </summary>
	public GameObject all_canvas;
	public GameObject game_canvas;
	public GameObject common_canvas;

	/// <summary>
	/// LoadShop and LoadGift turn GameCamera off and their own camera on; LoadGame turns both of
	/// those off and GameCamera back on, swapping mainLight and shopLight the same way.
	/// </summary>
	public GameObject GameCamera;
	public GameObject ShopCamera;	
	public GameObject GiftCamera;

	public GameObject shopGUI;	
	public GameObject giftGUI;	
	public GameObject mainGUI;	
	public GameObject donateButton;

	public Light mainLight;
	public Light shopLight;

	public GameObject startScene;

	public GameObject newBestScore;
	public GameObject game;

	public GameObject[] life;

	public Text mainScore;
	public Text mainCoins;
	public Text hiScore;

	public GameObject levelProgressBar;
	public Image levelImage;
	public Text currentLevel;
   
	public SaveProgress saveProgress;

	public GameObject pause;
	public GameObject pauseBig;
	public Text pauseText;

	/// <summary>
	/// Value shown by the resume countdown; PauseCount lowers it and puts it back to 3 when done.
	/// </summary>
	private int pauseMax = 3;
	/// <summary>
	/// Length in seconds of the continue-offer countdown, and the text the continue counter is
	/// reset to.
	/// </summary>
	private int continueMax = 10;

	/// <summary>
	/// gamePaused stays true from Pause freezing time until PauseCount finishes; gamePauseCount is
	/// true only during that countdown and makes Pause return early.
	/// </summary>
	private bool gamePaused;
	private bool gamePauseCount;
		
	public GameObject Logo;
	public GameObject LogoLocalized;
	public MainMenu mainMenu;
	public GOMenu goMenu;
	public AdditionalWindow additionalWindow;

	public GameObject continueWin;
	public _CONTINUE_WIN CONTINUE_WIN;

	public GameObject ammo;

	public Text ammoText;

	public GameObject coinBonus;

	/// <summary>
	/// Set when a continue is offered or used; ShowGamover flips it so only one continue can happen
	/// between restarts, and ShowGOWindow clears it.
	/// </summary>
	private bool beContinue;

	/// <summary>
	/// Set by LevelComplete and consumed by RestartGame, which then keeps the current world and
	/// only resets input and the game-over flag.
	/// </summary>
	private bool levelComplete;

	/// <summary>
	/// Score needed to be offered a continue, fixed in RestartGame as hi score plus
	/// continueScoreCounterValue; for example, a hi score of 50 gives 53.
	/// </summary>
	private int continueScoreCounterMax;
	private int continueScoreCounterValue = 3;

    public Text gameVersion;

	/// <summary>
	/// Shared scratch value for pressed sprites. SpriteState is a struct, so assigning it to a
	/// Button copies it, and reusing the field does not tie buttons together. Only pressedSprite is
	/// ever set here.
	/// </summary>
	private SpriteState spriteState = new SpriteState();

	/// <summary>
	/// True until the first RestartGame; while it is true, LoadGame shows the start scene and
	/// LoadShop hides it.
	/// </summary>
	private bool firstStart = true;

	void Awake(){
		current = this;
	}

	public EventSystem GetEventSystem(){
		return myEventSystem;
	}
	
	// Use this for initialization
	void Start () {
		
		/// Это элементы основного меню
		startScene.SetActive(false);
		// Begins in the game view with the shop and gift UI off, the no-ads button shown and
		// achievements hidden, until the branch below decides.
		shopGUI.SetActive(false);
		giftGUI.SetActive(false);
		shopLight.enabled = false;		
		mainLight.enabled = true;
		mainMenu.noAds.SetActive(true);
		mainMenu.achivements.SetActive(false);

		// Achievements replace the no-ads button when the no-ads item is already owned, or when
		// DeltaDNAManager.current exists and bannerAdsFlag is anything but "ENABLED". In every
		// other case, the button gets its localized normal and pressed sprites.
		if (Storage.IfItemPurchased("com.dorverel.zcmc.noads"))
			DeleteNoAds();
		else if(DeltaDNAManager.current != null){
			if(DeltaDNAManager.bannerAdsFlag == "ENABLED"){
				mainMenu.noAds.GetComponent<Button>().GetComponent<Image>().sprite = LanguageManager.current.noAds[0];
				spriteState.pressedSprite = LanguageManager.current.noAds[1];
				mainMenu.noAds.GetComponent<Button>().spriteState = spriteState;
			}
			else
				DeleteNoAds();
		}
		else{
			mainMenu.noAds.GetComponent<Button>().GetComponent<Image>().sprite = LanguageManager.current.noAds[0];
			spriteState.pressedSprite = LanguageManager.current.noAds[1];
			mainMenu.noAds.GetComponent<Button>().spriteState = spriteState;
		}
		
		// All localized images come from LanguageManager.current, so that instance must exist
		// before this Start runs.
		CONTINUE_WIN.continue_image.GetComponent<Image>().sprite = LanguageManager.current.continueImage;
		
		//// Save progress
		saveProgress.textImg.sprite = LanguageManager.current.saveProgressImage;
		saveProgress.lvComplete1Img.GetComponent<Image>().sprite = LanguageManager.current.LevelCompleteText1;
		saveProgress.lvComplete2Img.sprite = LanguageManager.current.LevelCompleteText2;

		LogoLocalized.GetComponent<Image>().sprite = LanguageManager.current.mainLogo;
		
		// Copies the sprite just set on LogoLocalized, so this line must stay after it.
		additionalWindow.logo.GetComponent<Image>().sprite = LogoLocalized.GetComponent<Image>().sprite;
		
		goMenu.score.GetComponent<Image>().sprite = LanguageManager.current.GOmainWinBestText;
		goMenu.world_score.GetComponent<Image>().sprite = LanguageManager.current.GOmainWorldBestText;
		
		// Draws each sound toggle to match the current music and effects state.
		SetSwitchebleButtons(additionalWindow.music);
		SetSwitchebleButtons(additionalWindow.sound);
		
		//// version
		
		gameVersion.text = "Version: " + GlobalVariable.ClientVersion;
		
		additionalWindow.restore.SetActive(false);

		//// Additional Window
		additionalWindow.shop.SetActive(false);
		additionalWindow.shopBig.SetActive(true);

		// Shows the stored level, hi score and coins before the score is reset; startScene is
		// turned on only after all menu setup is done.
		UpdateLevelText(GameManager.current.currentLevel);
		UpdateHiScoreText(GameManager.current.hiScore);
		UpdateCoinsText(GameManager.current.currentCoin);
		// Сбрасываем очки на стартовую позицию
		GameManager.current.ResetScore();
		
		startScene.SetActive(true);	
		
		///	Set common canvas to objects	
		LocalPush.current.SetCanvas(common_canvas.transform);
		IAPManager.current.SetCanvas(common_canvas.transform);
		WindowsManager.current.SetCanvas(common_canvas.transform);
		if (LoadTimeCheck.current != null)
			LoadTimeCheck.current.PrintTimeFromStart("GUI: ");
        Screen.orientation = ScreenOrientation.AutoRotation;
	}

	public void SendFeedback(){
		Application.OpenURL(GlobalVariable.rateURL);
	}

	public void DeleteNoAds(){
		mainMenu.noAds.SetActive(false);
		mainMenu.achivements.SetActive(true);
	}
	
	/// <summary>
	/// Losing focus pauses the game unless it is already paused. Regaining focus does nothing, so
	/// play resumes only through Pause's countdown.
	/// </summary>
	void OnApplicationFocus(bool focusStatus) {
		if(!focusStatus)
		{
			if (gamePaused)
				return;
			
			Pause();
		}
	}

	/// <summary>
	/// Works as a toggle. With time running, it freezes time at timeScale 0 and shows the big pause
	/// overlay; called again at any other timeScale, it starts the 3-second resume countdown. It is
	/// ignored during that countdown and once the player is dead or the game is over.
	/// </summary>
	public void Pause(){
		if(gamePauseCount)
			return;

		if(PlayerController.current.isDead)
			return;
		
		if(PlayerController.current.gamover)
			return;

		if(Time.timeScale == 1){
			Time.timeScale = 0;
			gamePaused = true;
			InputControl.current.gamePaused = true;
			pauseBig.SetActive(true);
			pause.SetActive(false);
		}
		else{
			pauseText.text = string.Empty + pauseMax;
			StartCoroutine(PauseCount());
		}
	}

	public void OpenLeaderboard(){
		if(GameCenter.current != null)
			GameCenter.current.ShowLeaderBoard();
	}

	public void OpenAchivements(){
		if(GameCenter.current != null)
			GameCenter.current.ShowAchivements();			
	}

	/// <summary>
	/// Time is slowed almost to zero, and elapsed time is read from realtimeSinceStartup, which
	/// timeScale does not affect. The text drops by one each time more than a second of real time
	/// passes, normally showing 3, 2, 1. After 3 real seconds, everything Pause changed is
	/// restored.
	/// </summary>
	private IEnumerator PauseCount()
	{
		gamePauseCount = true;
		pauseBig.SetActive(false);
		pauseText.gameObject.SetActive(true);
		Time.timeScale = 0.0001f;
		float pauseStartTime = Time.realtimeSinceStartup;
		float pauseEndTime = pauseStartTime + 3;
		while (Time.realtimeSinceStartup < pauseEndTime) {
			if (Time.realtimeSinceStartup - pauseStartTime > 1) {
				pauseMax--;
				pauseText.text = string.Empty + pauseMax;
				pauseStartTime = Time.realtimeSinceStartup;
			}		
			yield return 0;
		}
		
		pauseText.gameObject.SetActive(false);
		pause.SetActive(true);
		// Restored so the next countdown starts from 3 again.
		pauseMax = 3;
		gamePaused = false;
		gamePauseCount = false;
		Time.timeScale = 1;
		InputControl.current.gamePaused = false;
	}

	/// <summary>
	/// Lowers textObj once per second of scaled game time (Time.time) for count seconds, playing a
	/// sound on each tick. When the time is up, it clears the recorded menu, plays the end sound
	/// and calls funct by name via SendMessage; an empty funct skips the call. Every caller here
	/// passes continueMax and "ContinueNoButton", so an unanswered offer ends on the game-over
	/// window.
	/// </summary>
	private IEnumerator ContinueCount(int count, Text textObj, string funct){
		float startTime = Time.time;
		float endTime = startTime + count;
		
		while (Time.time < endTime) {
			if (Time.time - startTime > 1) {
				AudioManager.current.PlayContinue();
				count--;
				textObj.text = string.Empty + count;
				startTime = Time.time;		
			}		
			yield return 0;
		}
		GameManager.current.ClearGameMenu();
		AudioManager.current.PlayContinueEnd();
		if(funct != string.Empty)
			SendMessage(funct);
	}
	/// <summary>
	/// Shows count on pauseText and lowers it each game-time second, then hides the text and calls
	/// funct by name. With count 3, the first tick makes it 2 and removes visible enemies, two
	/// seconds before play resumes. Both callers pass "ContinueGame".
	/// </summary>
	private IEnumerator CountDownTimer(int count, string funct){
		float startTime = Time.time;
		float endTime = startTime + count;
		
		pauseText.text = count.ToString();
		pauseText.gameObject.SetActive(true);
		
		while (Time.time < endTime) {
			if (Time.time - startTime > 1) {
				AudioManager.current.PlayContinue();
				count--;
				pauseText.text = string.Empty + count;
				startTime = Time.time;		
				if(count == 2){
					ObjectPool.current.DestroyVisibleEnemy();
				}
			}		
			yield return 0;
		}
		pauseText.gameObject.SetActive(false);
		if(funct != string.Empty)
			SendMessage(funct);
	}

	/// <summary>
	/// Handles a rewarded-video result by reward point. Continue resumes play after a 3-second
	/// countdown. Save repeats SaveProgressYesButton's save-and-restart steps, reporting the
	/// checkpoint as "Video". Gift only restores the main GUI.
	/// </summary>
	public void ContinueGameAfterRewarded(AdsManager.VideoRewardPoint vr){
		current.mainGUI.SetActive(true);
		switch(vr){
			case AdsManager.VideoRewardPoint.Gift:
				break;
			case AdsManager.VideoRewardPoint.Continue:
				continueWin.SetActive(false);
				StartCoroutine(CountDownTimer(3, "ContinueGame"));
				break;
			case AdsManager.VideoRewardPoint.Save:
				if(DeltaDNAManager.current != null)
					DeltaDNAManager.setCheckpoint(GameManager.current.currentLevel.ToString(), Storage.GetMoneyBalance(), "Video");
				UserManager.current.LevelCompleteSaveEvent();
				GameManager.current.SaveCurrentStartLevel();
				current.saveProgress.main.SetActive(false);
				GameManager.current.UpdatteHiScore();
				CameraMain.current.StopMove();
				SpawnScript.current.RemoveUnusedLevels();
				RestartGame();
				break;
		}

	}

	/// <summary>
	/// For Continue, reopens the continue window and starts a fresh 10-second countdown, because
	/// ContinueShowRewardedVideo stopped the earlier one. For Save, shows the save window again.
	/// </summary>
	public void ContinueGameAfterFiledRewarded(AdsManager.VideoRewardPoint vr){
		current.mainGUI.SetActive(true);
		switch(vr){
			case AdsManager.VideoRewardPoint.Gift:
				break;
			case AdsManager.VideoRewardPoint.Continue:
				continueWin.SetActive(true);
				StartCoroutine(ContinueCount(continueMax, CONTINUE_WIN.continue_count, "ContinueNoButton"));
				break;
			case AdsManager.VideoRewardPoint.Save:
				saveProgress.main.SetActive(true);
				break;
		}
	}
	
	public void OffLife(int lifeIndex){
		// lifeIndex must be a valid index into life.
		life[lifeIndex].SetActive(false);
	}

	public void ResetLife(){
	}
	
	/// <summary>
	/// The score is also passed to achievements and UserManager on every update.
	/// </summary>
	public void UpdateScoreText(int score, bool showHiScoreEvent){
		if(showHiScoreEvent)
		{ 
	 		newBestScore.SetActive(true);
		}
		mainScore.text = string.Empty + score;
		AchievementManager.current.AddProgressToScoreAchivements(score);
		UserManager.current.AddScore(score);
	}

	public void UpdateHiScoreText(int score){
		hiScore.text = string.Empty + score;
	}
	
	public void UpdateLevelText (int level) {
		currentLevel.text = string.Empty + level;
	}
	
	public void UpdateCoinsText (int coins) {
		mainCoins.text = string.Empty + coins;
	}

	/// <summary>
	/// Starts a run from any menu. OffGui hides the menus and restores the game view, then the
	/// continue threshold is fixed for this run. The world is reset in one of three ways: after a
	/// level complete, only input and the game-over flag; on the very first start, the start scene
	/// is hidden and the initial resets run; otherwise pools, player, shooting, camera, destroyer,
	/// spawner and input are all reset. Firing, music and camera movement start last.
	/// </summary>
	public void RestartGame (){
		AchievementManager.current.AddProgressToGameAchivements();
		Characters.current.IncRentCount();
		donateButton.SetActive(false);
		GameManager.current.CreateNewPlayer();
		
		OffGui();
		all_canvas.SetActive(false);
		game_canvas.SetActive(true);
		continueScoreCounterMax = GameManager.current.hiScore + continueScoreCounterValue;
		pause.SetActive(true);
		levelImage.gameObject.SetActive(true);

		UpdateLevelText(GameManager.current.currentLevel);
		
		GameManager.current.ApplyBonuses();
		
		if(levelComplete){
			///Сброс счетчиков для контроллера.
			InputControl.current.Reset();
			PlayerController.current.GamoverFlagFalse();
			levelComplete = false;
			MusicManager.current.PlayGame();	
		}
		else
			if(firstStart){
				firstStart = false;
				startScene.SetActive(false);
				//reset all		
				PlayerController.current.Reset(false);
				CameraMain.current.CameraStart();
				SpawnScript.current.Reset();
				if(GameManager.current.tutorial != 0)
					InputControl.current.Reset();
			}
			else{
				ResetLife();
				DeactivateAmmoGui();
				ObjectPool.current.Reset();
				PlayerController.current.Reset(false);
				PlayerShooting.current.Reset();
				CameraMain.current.Reset();
				Destroyer.current.Reset();
				SpawnScript.current.Reset();
				InputControl.current.Reset();
			}
		// The progress bar shows only while levels remain, for example level 4 with maxLevels 10;
		// at or past maxLevels it is hidden.
		if(GameManager.current.currentLevel < GameManager.current.maxLevels){
			levelProgressBar.SetActive(true);
			LevelProgressBar.current.Reset();
		}
		else
			levelProgressBar.SetActive(false);
		
		PlayerShooting.current.StartFire();
		GameManager.current.ClearGameMenu();
		MusicManager.current.PlayGame();

		UserManager.current.LadderEnable();

		CameraMain.current.StartMove();
		Destroyer.current.StartMove();
	}

	public void StartTutorial (){
		Tutorial.current.Reset();
		RestartGame();
	}

	/// <summary>
	/// Resumes the same run after a paid or rewarded continue. Unlike RestartGame, it does not
	/// reset the spawner or pools. It resets the camera through ResetContinue and the player with
	/// Reset(true), and sets beContinue so the next death goes straight to the game-over window. A
	/// new player object is made only when another character was selected.
	/// </summary>
	public void ContinueGame (){
		all_canvas.SetActive(false);
		GameManager.current.ClearGameMenu();
		beContinue = true;
		CONTINUE_WIN.continue_count.text = continueMax.ToString();

		OffGui();
		ResetLife();
		if(Characters.current.ifSelectedNewCharacter())
			GameManager.current.CreateNewPlayer();
		CameraMain.current.ResetContinue();
		Destroyer.current.StartMove();
		PlayerController.current.Reset(true);
		InputControl.current.Reset();
		pause.SetActive(true);
		MusicManager.current.PlayGame();
		UserManager.current.LadderEnable();
	}

	/// <summary>
	/// LoadGame runs first so the game camera, light and main GUI come back even if the shop or
	/// gift view was open; every menu window is then hidden.
	/// </summary>
	private void OffGui (){

		// Загружаем сцену и игру, на случай если она была отключена
		LoadGame();
		/// отключаем интерфейсные элементы.
		
		if(continueWin.activeInHierarchy)
			continueWin.SetActive(false);
		
		if(goMenu.main.activeInHierarchy)
			goMenu.main.SetActive(false);
		
		if(mainMenu.main.activeInHierarchy)
			mainMenu.main.SetActive(false);
		
		if(Logo.activeInHierarchy)
			Logo.SetActive(false);
		
		if(additionalWindow.main.activeInHierarchy)
			additionalWindow.main.SetActive(false);
		
		if(saveProgress.main.activeInHierarchy)
			saveProgress.main.SetActive(false);
		
	}

	/// <summary>
	/// A continue is offered only if none was used since the last restart and playerScore has
	/// reached continueScoreCounterMax. With a rewarded video available, the window shows the
	/// decline, video and pay buttons; without one, only continue_big and continue_no_big. If the
	/// player does nothing, the offer ends in ContinueNoButton after continueMax seconds.
	/// </summary>
	public void ShowGamover(){
		all_canvas.SetActive(true);
		
		///Загружаем игру и сцену, на случай если контекст игры был отключен
		LoadGame();
		
		if(!beContinue && GameManager.current.playerScore >= continueScoreCounterMax)
			beContinue = true;
		else
			beContinue = false;

		if(beContinue){	
			UserManager.current.LadderDisable();
			GameManager.current.AddLastGameMenu(GameManager.GameMenu.Continue);
		
			if(AdsManager.current.RewardedVideoAvalible()){
				CONTINUE_WIN.continue_big.SetActive(false);
				CONTINUE_WIN.continue_no_big.SetActive(false);
				CONTINUE_WIN.continue_no.SetActive(true);				
				CONTINUE_WIN.continue_rewarded_video.SetActive(true);
				CONTINUE_WIN.continue_pay.SetActive(true);
			}
			else{
				CONTINUE_WIN.continue_no.SetActive(false);				
				CONTINUE_WIN.continue_rewarded_video.SetActive(false);
				CONTINUE_WIN.continue_pay.SetActive(false);
				CONTINUE_WIN.continue_big.SetActive(true);
				CONTINUE_WIN.continue_no_big.SetActive(true);
			}
			continueWin.SetActive(true);
			
			StartCoroutine(ContinueCount(continueMax, CONTINUE_WIN.continue_count, "ContinueNoButton"));
		}
		else
			ShowGOWindow(true);
	}

	/// <summary>
	/// Stops the countdown first so its SendMessage cannot call ShowGOWindow a second time.
	/// </summary>
	public void ContinueNoButton (){
		StopAllCoroutines();
		GameManager.current.ClearGameMenu();
		ShowGOWindow(true);
	}

	/// <summary>
	/// Stops the countdown so it cannot fall through to the game-over window while the video plays.
	/// </summary>
	public void ContinueShowRewardedVideo (){
		StopAllCoroutines();
		continueWin.SetActive(false);
		AdsManager.current.RewardedVideoShow(AdsManager.VideoRewardPoint.Continue);
	}

	/// <summary>
	/// When TakeMoney reports success, the continue starts after a 3-second countdown. Otherwise
	/// the countdown is stopped and the shop opens with value 3.
	/// </summary>
	public void ContinuePayButton (){
		if(Storage.TakeMoney(GlobalVariable.ContinuePayValue)){
			StopAllCoroutines();
			continueWin.SetActive(false);
			StartCoroutine(CountDownTimer(3, "ContinueGame"));
		}
		else{
			StopAllCoroutines();
			LoadShop(3);
		}
	}

	public void StopCountDownCoroutines(){
		StopAllCoroutines();
	}

	public void DonateButton(int state){
		StopAllCoroutines();
		LoadShop(3);
	}

	/// <summary>
	/// Records GameOver as the last menu for HideAdditionalWindow, and clears beContinue so the
	/// next run can be offered a continue. It also resets the continue counter text to continueMax.
	/// </summary>
	public void ShowGOWindow(bool restartMusic){
		GameManager.current.AddLastGameMenu(GameManager.GameMenu.GameOver);
		GameManager.current.SetBestScore();
		UserManager.current.GameOverEvent();
		OffGui();
		beContinue = false;

		if(restartMusic)
			MusicManager.current.PlayMenu();

		continueWin.SetActive(false);
		CONTINUE_WIN.continue_count.text = continueMax.ToString();
		mainMenu.share.SetActive(false);
		mainMenu.play.SetActive(false);
		goMenu.best_score_text.text = GameManager.current.GetBestScore().ToString();
		goMenu.main.SetActive(true);
		pause.SetActive(false);
		donateButton.SetActive(true);
	}

	public void ShowAdditionalWindow(){
		game_canvas.SetActive(false);
		UserManager.current.LadderDisable();
		GameManager.current.AddLastGameMenu(GameManager.GameMenu.Additional);
		
		levelProgressBar.SetActive(false);
		levelImage.gameObject.SetActive(false);
		mainMenu.main.SetActive(false);
		goMenu.main.SetActive(false);
		additionalWindow.main.SetActive(true);
	}
	
	/// <summary>
	/// Reopens the window after LoadGame restores the game view, without recording the menu again
	/// as ShowAdditionalWindow does.
	/// </summary>
	public void BackAdditionalWindow(){
		LoadGame();
		levelProgressBar.SetActive(false);
		levelImage.gameObject.SetActive(false);
		mainMenu.main.SetActive(false);
		goMenu.main.SetActive(false);
		additionalWindow.main.SetActive(true);
	}

	/// <summary>
	/// Returns to the menu reported by GetLastGameMenu. Main reopens the main menu; GameOver
	/// reopens the game-over menu and re-enables the ladder. For any other value, only this window
	/// closes.
	/// </summary>
	public void HideAdditionalWindow(){
		levelProgressBar.SetActive(true);
		levelImage.gameObject.SetActive(true);
		
		if(GameManager.current.GetLastGameMenu() == GameManager.GameMenu.Main){
			goMenu.main.SetActive(false);
			mainMenu.main.SetActive(true);
		}
		if(GameManager.current.GetLastGameMenu() == GameManager.GameMenu.GameOver){
			UserManager.current.LadderEnable();
			mainMenu.main.SetActive(false);
			goMenu.main.SetActive(true);
		}
		
		additionalWindow.main.SetActive(false);
	}
	
	/// <summary>
	/// Shows the level-complete banner and sets levelComplete so the next RestartGame keeps the
	/// world. The save window follows 1.5 seconds later via Invoke.
	/// </summary>
	public void LevelComplete(){
		all_canvas.SetActive(true);
		
		if(DeltaDNAManager.current != null)
			DeltaDNAManager.levelUp(GameManager.current.currentLevel.ToString(), Storage.GetMoneyBalance());
		
		saveProgress.lvCompleteMain.SetActive(true);
		levelComplete = true;
		pause.SetActive(false);
		
		Invoke("ShowSaveProgress", 1.5f);
	}
	
	/// <summary>
	/// Swaps the game view for the shop view; val is passed to GameManager.LoadShop unchanged. The
	/// start scene is hidden only before the first run, mirroring LoadGame, which shows it again.
	/// </summary>
	public void LoadShop(int val){
		UserManager.current.LadderDisable();
		game_canvas.SetActive(false);
		donateButton.SetActive(false);
		if(firstStart)
			startScene.SetActive(false);
		GameCamera.SetActive(false);
		mainGUI.SetActive(false);
		mainLight.enabled = false;
		shopLight.enabled = true;
		shopGUI.SetActive(true);
		ShopCamera.SetActive(true);
		GameManager.current.LoadShop(val);
	}

	/// <summary>
	/// Same swap as LoadShop but with the gift camera and GUI, and it records Gift as the last
	/// menu.
	/// </summary>
	public void LoadGift(int val){
		UserManager.current.LadderDisable();
		game_canvas.SetActive(false);
		GameManager.current.AddLastGameMenu(GameManager.GameMenu.Gift);
		donateButton.SetActive(false);
		GameCamera.SetActive(false);
		mainGUI.SetActive(false);
		mainLight.enabled = false;
		shopLight.enabled = true;
		GiftCamera.SetActive(true);
		giftGUI.SetActive(true);
		GameManager.current.LoadGift(val);
	}

	/// <summary>
	/// Undoes LoadShop and LoadGift. game_canvas stays off while the current menu is Additional,
	/// and the start scene returns only before the first run.
	/// </summary>
	public void LoadGame(){
		ShopCamera.SetActive(false);
		GiftCamera.SetActive(false);
		shopGUI.SetActive(false);
		giftGUI.SetActive(false);
		mainGUI.SetActive(true);
		shopLight.enabled = false;		
		mainLight.enabled = true;
		GameCamera.SetActive(true);
		if(GameManager.current.GetCurrentGameMenu() != GameManager.GameMenu.Additional)
			game_canvas.SetActive(true);

		if(firstStart)
			startScene.SetActive(true);
	}

	public void ActivateAmmoGui(){
		ammo.SetActive(true);
	}

	public void DeactivateAmmoGui(){
		ammo.SetActive(false);
	}

	public void SetAmmoText(int count){
		ammoText.text = string.Empty + count;
	}

	/// <summary>
	/// CancelInvoke drops the pending call from LevelComplete, so calling this directly does not
	/// open the window twice. All six buttons are hidden before GetSaveState picks which set to
	/// show.
	/// </summary>
	public void ShowSaveProgress(){
		
		CancelInvoke();
		saveProgress.lvCompleteMain.SetActive(false);
		GameManager.current.AddLastGameMenu(GameManager.GameMenu.LevelComplete);
		OffGui();
		saveProgress.no.SetActive(false);
		saveProgress.no_big.SetActive(false);
		saveProgress.ok.SetActive(false);
		saveProgress.pay.SetActive(false);
		saveProgress.rewarded.SetActive(false);
		saveProgress.pay_big.SetActive(false);
		
		switch(GetSaveState()){
			case 0:
				saveProgress.no_big.SetActive(true);
				saveProgress.ok.SetActive(true);
				break;
			case 1:
				saveProgress.no.SetActive(true);
				saveProgress.pay.SetActive(true);
				saveProgress.rewarded.SetActive(true);
				break;							
			case 2:
				saveProgress.no_big.SetActive(true);
				saveProgress.pay_big.SetActive(true);
				break;				
		}

		saveProgress.main.SetActive(true);
		donateButton.SetActive(true);
	}

	/// <summary>
	/// Returns 0, 1 or 2. With DeltaDNAManager present, checkpointFrequency decides. A frequency of
	/// 0 always gives 0, and 1 never does. A frequency of 2 gives 0 on even levels. A higher N
	/// gives a non-zero state only when level % N == 1; for example, N = 3 gives it on levels 1, 4
	/// and 7. Without the manager, odd levels get the non-zero state. That state is 1 when a
	/// rewarded video is available and 2 otherwise. A negative frequency falls through to 0.
	/// </summary>
	private int GetSaveState(){
		if(DeltaDNAManager.current != null){
			if(DeltaDNAManager.checkpointFrequency == 0)
				return 0;

			bool videoAvailable = AdsManager.current.RewardedVideoAvalible();

			if(DeltaDNAManager.checkpointFrequency == 1){
				if(videoAvailable)
					return 1;
				else
					return 2;
			}

			int level = GameManager.current.currentLevel;
			if(DeltaDNAManager.checkpointFrequency == 2){
				if(level % DeltaDNAManager.checkpointFrequency == 0)
					return 0;
				else{
					if(videoAvailable)
						return 1;
					else
						return 2;
				}
			}

			if(DeltaDNAManager.checkpointFrequency > 1){
				if(level % DeltaDNAManager.checkpointFrequency == 1){
					if(videoAvailable)
						return 1;
					else
						return 2;
				}
				else
					return 0;
			}
		}
		else
			if(GameManager.current.currentLevel%2 != 0){
				if(AdsManager.current.RewardedVideoAvalible())
					return 1;
				else
					return 2;
			}

		return 0;
	}
	
	/// <summary>
	/// Restarts without saving the start level. levelComplete is still set, so RestartGame keeps
	/// the world.
	/// </summary>
	public void SaveProgressNoButton (){
		saveProgress.main.SetActive(false);
		CameraMain.current.StopMove();
		RestartGame();
	}

	/// <summary>
	/// Saving runs in this order: report a "Free" checkpoint when the manager exists, save the
	/// start level, refresh the hi score, stop the camera and drop unused levels, then RestartGame.
	/// The Coins and Video paths repeat these steps.
	/// </summary>
	public void SaveProgressYesButton (){
		if(DeltaDNAManager.current != null)
			DeltaDNAManager.setCheckpoint(GameManager.current.currentLevel.ToString(), Storage.GetMoneyBalance(), "Free");
		UserManager.current.LevelCompleteSaveEvent();
		GameManager.current.SaveCurrentStartLevel();
		saveProgress.main.SetActive(false);
		GameManager.current.UpdatteHiScore();
		CameraMain.current.StopMove();
		SpawnScript.current.RemoveUnusedLevels();
		RestartGame();
	}

	/// <summary>
	/// Saves as "Coins" only when TakeMoney reports success; otherwise an error sound plays and the
	/// shop opens with value 3.
	/// </summary>
	public void SaveProgressPayButton (){
		if(Storage.TakeMoney(GlobalVariable.SaveProgressPayValue)){
			if(DeltaDNAManager.current != null)
				DeltaDNAManager.setCheckpoint(GameManager.current.currentLevel.ToString(), Storage.GetMoneyBalance(), "Coins");

			UserManager.current.LevelCompleteSaveEvent();
			GameManager.current.SaveCurrentStartLevel();
			saveProgress.main.SetActive(false);
			GameManager.current.UpdatteHiScore();
			CameraMain.current.StopMove();
			SpawnScript.current.RemoveUnusedLevels();
			RestartGame();
		}
		else{
			AudioManager.current.PlayError();			
			LoadShop(3);
		}
	}

	/// <summary>
	/// Restores the game view and restarts the 10-second continue countdown.
	/// </summary>
	public void StartContinueCountdown(){
		LoadGame();
		StartCoroutine(ContinueCount(continueMax, CONTINUE_WIN.continue_count, "ContinueNoButton"));
	}

	/// <summary>
	/// Hides the save screens before the video. In the Save case, ContinueGameAfterRewarded then
	/// saves, and ContinueGameAfterFiledRewarded reopens the window.
	/// </summary>
	public void SaveProgressRewardedButton (){
		saveProgress.lvCompleteMain.SetActive(false);
		saveProgress.main.SetActive(false);
		AdsManager.current.RewardedVideoShow(AdsManager.VideoRewardPoint.Save);
	}

	private void SetLevelProgress(){
		if(GameManager.current.currentStartLevel < GameManager.current.maxLevels ){
			levelProgressBar.SetActive(true);
			LevelProgressBar.current.Reset();
		}
		else
			levelProgressBar.SetActive(false);		
	}
	
	/// <summary>
	/// Reports the rate action with the current balance when the manager exists, then opens the
	/// rate page.
	/// </summary>
	public void RateUsButton(){
		if(DeltaDNAManager.current != null)
			DeltaDNAManager.rateUs(Storage.GetMoneyBalance());
		Application.OpenURL(GlobalVariable.rateURL);
	}
			
	/// <summary>
	/// val must be 0 (music) or 1 (effects). The button's sprites follow the state read back after
	/// toggling.
	/// </summary>
	public void SwitchSound(int val){
		bool soundOn = true;
		SwitchebleSpriteButtons s = null;
		switch(val){
			case 0:
				MusicManager.current.SwitchSound();
				soundOn = MusicManager.current.SoundOn();
				s = additionalWindow.music;
				break;
			case 1:
				AudioManager.current.SwitchSound();
				soundOn = AudioManager.current.SoundOn();
				s = additionalWindow.sound;
				break;
		}
		
		if(!soundOn){
			s._button.GetComponent<Image>().sprite = s.soundOffNormal;
			spriteState.pressedSprite = s.soundOffPressed;
			s._button.spriteState =	spriteState;
		}
		else{
			s._button.GetComponent<Image>().sprite = s.soundOnNormal;
			spriteState.pressedSprite = s.soundOnPressed;
			s._button.spriteState =	spriteState;
		}
	}
	
	/// <summary>
	/// Chooses which manager to read by comparing but with the two window buttons; any other button
	/// is drawn as sound on.
	/// </summary>
	private void SetSwitchebleButtons(SwitchebleSpriteButtons but){
		bool soundOn = true;
		if(but == additionalWindow.music)
			soundOn = MusicManager.current.SoundOn();
		if(but == additionalWindow.sound)
			soundOn = AudioManager.current.SoundOn();
			
		if(!soundOn){
			but._button.GetComponent<Image>().sprite = but.soundOffNormal;
			spriteState.pressedSprite = but.soundOffPressed;
			but._button.spriteState = spriteState;
		}
		else{
			but._button.GetComponent<Image>().sprite = but.soundOnNormal;
			spriteState.pressedSprite = but.soundOnPressed;
			but._button.spriteState = spriteState;
		}
	}

	public void SetSelectedGOPlayElement(){
	}
	
	public void RestorePurchases(){
		IAPManager.current.RestoreMyPurchase();
	}
	
	public void NoAdsButton(){
		LoadShop(6);
	}

	public void LikeButton(){
		Application.OpenURL("https://m.facebook.com/example.studio");
	}
}	
