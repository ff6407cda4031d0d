/*
 * Runs two coin-reward popups: a free gift box (state 0) and a daily reward box (state 1).
 * SetFreeGift or SetDailyReward picks the prize and shows its box, and Activate starts the box
 * animation. Deactivate records the claim time, schedules a notification and starts a repeating
 * counter that raises the shown balance to balance plus prize. When the counter ends, ShowPlay
 * credits the coins and shows the play button, and LoadGame hides the popup again. The streak day
 * and the first-gift flag are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGift : MonoBehaviour {
	public static FreeGift current;
	public bool testFreeGift;
	public Animator box_anim, box_daily_anim;
	public GameObject box, box_daily, dailyGiftRaw, activate, play, back;
	public Text coinCountText;
	public Text prizeCoinCountText;
	public GameObject prizeCoinCount, coinPart;
	public int[] dailyRewardList;
	public DailyRewardRaw[] dailyRewardRaw;
	bool firstStart = true;
	/// <summary>
	/// state is set by SetFreeGift (0) or SetDailyReward (1) and decides which box Activate
	/// animates and which claim Deactivate records.
	/// </summary>
	int valToAddCoins, state;
	public int coinPrize;

	/// <summary>
	/// One-based streak day stored under "dayInGame"; CheckDayInGame can reset it to 1, and each
	/// daily claim adds one.
	/// </summary>
	int dayInGame;
	string dailytext;
	/// <summary>
	/// Stays 0 until the first free gift is chosen, then becomes 1 and is saved, so the fixed first
	/// prize is paid only once.
	/// </summary>
	int firstFreeGiftPayed= 0;

	int maxCoins;

	void Awake(){
		current = this;
		if(PlayerPrefs.HasKey("dayInGame")){
			dayInGame = PlayerPrefs.GetInt("dayInGame");
		}else{
			dayInGame = 1;
		} 

		if( PlayerPrefs.HasKey("firstFreeGiftPayed")){
			firstFreeGiftPayed = PlayerPrefs.GetInt("firstFreeGiftPayed");
		}
	}	

	public void PlayButtonSound(){
		if(AudioManager.current != null){
			AudioManager.current.PlayButton();
		} 
	}

	void Start(){
		dailyRewardList = new int[GlobalVariable.DialyRewardList.GetLength(0)];
		dailyRewardList = GlobalVariable.DialyRewardList;
	}

	public void Activate(){
		back.SetActive(false);
		activate.SetActive(false);

		if(state == 0){
			box_anim.SetBool("get",true);
		}else if(state == 1){
			box_daily_anim.SetBool("get",true);
		}

		dailyGiftRaw.SetActive(false);
		if(AudioManager.current != null){
			AudioManager.current.PlayFreeGiftSoundSound(); 
		}
	}

	public void Deactivate(){
		box.SetActive(false);
		box_daily.SetActive(false);
		prizeCoinCount.SetActive(true);
		coinPart.SetActive(true);

		// The counter runs from the current balance to balance plus prize: with 100 coins and a
		// prize of 25 it shows 100 to 125, one coin per 0.008 s after 0.7 s. If
		// GameManager.current is null, no claim is recorded and the counter never starts.
		maxCoins = Storage.GetMoneyBalance();
		valToAddCoins = maxCoins;
		maxCoins += coinPrize;

		if(GameManager.current != null){
			switch(state){
				case 0: GlobalVariable.SaveGlobalVariable("FreeGift");
						GameManager.current.SavePlayerStats("lastFreeGift",System.DateTime.Now,0,0f); 
						if(LocalPush.current != null){
							LocalPush.current.ScheduleNotification("FreeGift");
						}
						if(DeltaDNAManager.current != null){
							DeltaDNAManager.freeCoinsAwarded(coinPrize, Storage.GetMoneyBalance(),"Free gift");
						}
					InvokeRepeating("UpdateCoinsText",0.7f,0.008f);
					break;
				case 1:
					IncDayinGame();
					GameManager.current.SavePlayerStats("lastDailyGift",System.DateTime.Now,0,0f); 
					if(LocalPush.current != null){
						LocalPush.current.ScheduleNotification("DailyReward");
					}
					if(DeltaDNAManager.current != null){
						DeltaDNAManager.freeCoinsAwarded(coinPrize, Storage.GetMoneyBalance(),"Daily Reward");
					}
					InvokeRepeating("UpdateCoinsText",0.7f,0.008f);
					break;
			}
		}
	}

	void UpdateCoinsText(){
		// Each tick adds one coin until the target is reached; the next tick stops the repeat and
		// calls ShowPlay 0.5 s later.
		if(valToAddCoins < maxCoins){
			valToAddCoins++;
		}else{
			CancelInvoke();
			Invoke("ShowPlay", 0.5f);
		}
		coinCountText.text = valToAddCoins.ToString() + string.Empty;
	}

	void ShowPlay(){
		CancelInvoke();

		// The prize is credited only here, once the counting animation has finished.
		Storage.GiveMoney(coinPrize);
		play.SetActive(true);
	}

	public void LoadGame(){
		GameManager.current.GetLastGameMenu();
		GuiManager.current.donateButton.SetActive(true);
		coinPart.SetActive(false);
		dailyGiftRaw.SetActive(false);
		play.SetActive(false);
		prizeCoinCount.SetActive(false);
		box.SetActive(false);
		box_daily.SetActive(false);
		if(GuiManager.current != null){
			GuiManager.current.LoadGame();
		} 
	}

	public void SetFreeGift(){
		back.SetActive(true);
		box.SetActive(true);
		activate.SetActive(true);
		state = 0;

		// The very first free gift always pays the last entry of GlobalVariable.FreeGift; later
		// gifts pick any entry at random, since the integer Random.Range excludes its upper bound.
		if(firstFreeGiftPayed == 0){
			coinPrize = GlobalVariable.FreeGift[GlobalVariable.FreeGift.Length-1];
			firstFreeGiftPayed = 1;
			PlayerPrefs.SetInt("firstFreeGiftPayed",firstFreeGiftPayed);
			PlayerPrefs.Save();
		}else{
			coinPrize = GlobalVariable.FreeGift[Random.Range(0,GlobalVariable.FreeGift.GetLength(0))];
		}

		prizeCoinCountText.text = coinPrize.ToString();
		box.SetActive(true);
	}

	public void SetDailyReward(){
		state = 1;
		back.SetActive(true);
		activate.SetActive(true);
		CheckDayInGame();
		box_daily.SetActive(true);
		// Row i shows the reward for day dayInGame + i, and indexes past the end repeat the last
		// entry: with 7 entries, day 5 and three rows read indexes 5, 6, 6. Day 1 reads index 1,
		// so entry 0 is not read here.
		int[] tmpRawList = new int[dailyRewardRaw.GetLength(0)];
		
		for (int i = 0; i < tmpRawList.GetLength(0); i++) {
			if(dayInGame + i < dailyRewardList.GetLength(0)){
				tmpRawList[i] = dailyRewardList[dayInGame + i];
			}else{
				tmpRawList[i] = dailyRewardList[dailyRewardList.GetLength(0)-1];
			}
		}
		
		// Today's prize is the first row's value.
		coinPrize = tmpRawList[0];

		// Label moves and font changes happen only on the first call, because firstStart is
		// cleared at the end; every language but Russian shifts the labels down 21 units.
		if(firstStart && LanguageManager.current != null){
			dailytext = LanguageManager.current.dailyReward;
			switch (LanguageManager.current.sysLanguage){
				case "Russian":
					break;
				case "English":
					for (int i = 0; i < dailyRewardRaw.GetLength(0); i++) {
						Vector3 newPos = dailyRewardRaw[i].label.GetComponent<RectTransform>().localPosition;
						newPos = new Vector3(newPos.x,newPos.y-21,newPos.z);
						dailyRewardRaw[i].label.GetComponent<RectTransform>().localPosition = newPos;
					}
					break;
				default:
					for (int i = 0; i < dailyRewardRaw.GetLength(0); i++) {
						Vector3 newPos = dailyRewardRaw[i].label.GetComponent<RectTransform>().localPosition;
						newPos = new Vector3(newPos.x,newPos.y-21,newPos.z);
						dailyRewardRaw[i].label.GetComponent<RectTransform>().localPosition = newPos;
					}
					break;
			}
		}

		for (int i = 0; i < dailyRewardRaw.GetLength(0); i++) {	
			// With day 5 the rows read "5 ", "6 ", "7 " followed by the localized daily reward
			// text.
			dailyRewardRaw[i].label.text = (i+dayInGame) + " " + dailytext;
			if(firstStart){	
				dailyRewardRaw[i].label.font = LanguageManager.current.mainFont;
			}
			dailyRewardRaw[i].price.text = tmpRawList[i].ToString();	
		}
		dailyGiftRaw.SetActive(true);
		prizeCoinCountText.text = coinPrize.ToString();
		firstStart = false;
	}
	void IncDayinGame(){
		dayInGame++;
		PlayerPrefs.SetInt("dayInGame",dayInGame);
		PlayerPrefs.Save();
	}
	void CheckDayInGame(){
		// When CheckTimer.Check returns true for the last daily claim time and the reset interval,
		// the streak restarts at day 1.
		if (CheckTimer.current.Check(GameManager.current.lastDailyGift,GlobalVariable.DailyRewardResetTimer)) {
			dayInGame = 1;
			PlayerPrefs.SetInt("dayInGame",dayInGame);
			PlayerPrefs.Save();
		} 
	}

}
