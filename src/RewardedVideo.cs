/*
 * Thank-you window shown after a rewarded video. It reads the coin reward when it starts and shows
 * it in the localized text. On dismissal by button or Back key, it grants those coins, reports the
 * award to DeltaDNAManager if present, and resumes the game at the Gift reward point.
 */
using UnityEngine;
using UnityEngine.UI; 

public class RewardedVideo : MonoBehaviour {
	
	
	public Text _text;
	private int value;
	
	void Start () {
		
		AndroidBackButton.current.AddWindow(this);
		
		// Read once at start, so the coins granted match the amount shown even if the global value
		// changes while the window is open.
		value = GlobalVariable.EventRewardedVideoValue;
		
		switch (LanguageManager.current.sysLanguage)
            {
                case "Russian":
                {
                    _text.text = "Спасибо! \n Держите " + value + " монет!";
                    break;
                }
                case "English":
                {
                    _text.text = "Thanks for watching! \n You’ve been \n rewarded "+value+" coins!";
                    break;
                }
				default:
				{
                    _text.text = "Thanks for watching! \n You’ve been \n rewarded "+value+" coins!";
                    break;
                }
            }
	}
	
	public void YesButton()
	{
		if (AudioManager.current!=null)
			{
				AudioManager.current.PlayButton();
			}
			
		AndroidBackButton.current.RemoveFromEscapeList(this);
		// The reward is granted only on dismissal, so the Back key grants it just as the button
		// does.
		Storage.GiveMoney(value);
		
		if (DeltaDNAManager.current!=null)
			{
				DeltaDNAManager.videoRewardAwarded("Coins", "COINS", value, DayInGame.FullDayInGame, Storage.GetMoneyBalance(), GameManager.current.currentLevel);
			}
		
		GuiManager.current.ContinueGameAfterRewarded(AdsManager.VideoRewardPoint.Gift);	
		Destroy(this.gameObject);
	}
	
	public void EscapeClose()
	{
		YesButton();
	}
}
