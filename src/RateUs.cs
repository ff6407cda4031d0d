/*
 * Runs a two-step rating dialog registered with AndroidBackButton. The first answer swaps the
 * message and the second acts. Yes then Yes opens the store rating URL, No then Yes opens a
 * feedback email, and any path ending in No closes. Every exit unregisters the window and calls
 * StartRate.SaveRateTime, passing 1 only for the rating link, which stops later prompts.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUs : MonoBehaviour {

	public Text _text;
    public string mainText;
    public string noText;
    public string yesText;
    public string reminderText;

    bool firsNoClick;
    bool firsYesClick;

    bool yesClicked;
    bool noClicked;

    /// <summary>
    /// Start builds mailURL as a mailto link from GlobalVariable values, with the subject
    /// percent-escaped by Uri.EscapeDataString.
    /// </summary>
    string mailSubject;
    string mailRecipient;
    string mailURL;

    string rateURL;

	void Start () {
		AndroidBackButton.current.AddWindow(this);
        rateURL = GlobalVariable.rateURL;
        mailRecipient = GlobalVariable.mailRecipient;
        mailSubject = System.Uri.EscapeDataString(GlobalVariable.mailSubject);
        mailURL = "mailto:" + mailRecipient + "?subject=" + mailSubject;
        // These replace any inspector texts with LanguageManager's localized ones.
        mainText = LanguageManager.current.rateMainText;
        noText = LanguageManager.current.rateNoText;
        yesText = LanguageManager.current.rateYesText;
        _text.text = mainText;
	}

    public void PressNo()
    {
		if (!firsNoClick) {
			if (!yesClicked) {
				_text.text = noText;
				firsNoClick = true;
				noClicked = true;
			} else {
				CloseWindow ();
			}
		} else {
			CloseWindow();
		}
    }

    public void PressYes()
    {
		if (!firsYesClick) {
			if (!noClicked) {
				_text.text = yesText;
				firsYesClick = true;
				yesClicked = true;
			} else {
				SendFeedback ();
			}
		} else {
			RateAtAppStore ();
		}
    }

    public void SendFeedback()
    {
        if(AudioManager.current != null)
        {
            AudioManager.current.PlayButton();
        }

        Application.OpenURL(mailURL);
		// Closing is left to StartRate.SaveRateTime, which destroys the window it spawned.
		AndroidBackButton.current.RemoveFromEscapeList (this);
		StartRate.current.SaveRateTime(0);
    } 

    public void RateAtAppStore()
    {
        if (AudioManager.current != null)
        {
            AudioManager.current.PlayButton();

        }
        if(DeltaDNAManager.current != null)
        {
            DeltaDNAManager.rateUs(Storage.GetMoneyBalance());
        }

        Application.OpenURL(rateURL);
		AndroidBackButton.current.RemoveFromEscapeList (this);
		StartRate.current.SaveRateTime(1);
    }

    public void CloseWindow()
    {
        if (AudioManager.current != null)
        {
            AudioManager.current.PlayButton();
        }
		AndroidBackButton.current.RemoveFromEscapeList (this);
        StartRate.current.SaveRateTime(0);
    }

	public void EscapeClose(){
	
		CloseWindow ();
	
	}
}
