/*
 * Shows a daily reward entry. When the wait since the last daily gift has passed, it shows the
 * ready text and the button; otherwise it shows a countdown and hides the button. The check runs
 * in Start and again each time the app regains focus, so the countdown is not refreshed every
 * frame. Push plays a click and activates the event whose id leads the object name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyEvent : MonoBehaviour {
	public Button _button;
	public Text _text;
	string firstPartText;
	string secondPartText = string.Empty;
	private int eventId;
	private Vector3 oldPos;
	private Vector2 oldSize;
	void Start()
	{
		_text.font = LanguageManager.current.mainFont;

		// English and every unlisted language move the text down 21 units; the six listed
		// languages keep the layout.
		switch(LanguageManager.current.sysLanguage)
		{
			case "Russian":
			break;
			case "Spanish":
			break;
			case "German":
			break;
			case "French":
			break;
			case "Portuguese":
			break;
			case "Italian":
			break;
			case "English":
				_text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x,_text.GetComponent<RectTransform>().localPosition.y-21,_text.GetComponent<RectTransform>().localPosition.z);
			break;
			default:
				_text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x,_text.GetComponent<RectTransform>().localPosition.y-21,_text.GetComponent<RectTransform>().localPosition.z);
			break;
		}
		// The first character of the object name must be a digit: a name like 3Daily gives id 3,
		// and Int32.Parse throws otherwise.
		eventId = Int32.Parse(this.gameObject.name.Substring(0,1));
		firstPartText = LanguageManager.current.eventText[eventId,0];
		// These values are captured after the language shift, so the ready state restores the
		// shifted layout.
		oldPos = _text.GetComponent<RectTransform>().localPosition;
		oldSize = _text.GetComponent<RectTransform>().sizeDelta;
		CheckTimeToGo();
	}

	public void Push()
	{
		AudioManager.current.PlayButton();
		EventManager.current.ActivateEvent(eventId,0);
	}
	
	void CheckTimeToGo()
	{
		if(CheckTimer.current.Check(GameManager.current.lastDailyGift, GlobalVariable.DailyRewardWaitTimer)){
			
			_text.text = LanguageManager.current.eventText[eventId,2];
			_text.GetComponent<RectTransform>().localPosition = oldPos;
			_text.GetComponent<RectTransform>().sizeDelta = oldSize;
			_button.gameObject.SetActive(true);
		}
		else
		{
			TimeSpan timeleft = CheckTimer.current.GetTimeLeft(GameManager.current.lastDailyGift, GlobalVariable.DailyRewardWaitTimer);
			// With one minute or less left, the text still shows 0H 1M. Otherwise it shows hours
			// and minutes, so 5 h 30 min 20 s reads 5H 30M.
			if(timeleft.TotalMinutes<=1)
			{
				secondPartText = "0H 1M";
			}
			else
			{
				secondPartText = timeleft.Hours.ToString()+"H "+timeleft.Minutes.ToString()+"M";
			}
			_text.text = firstPartText+secondPartText;
			_text.GetComponent<RectTransform>().localPosition = new Vector3(0,_text.GetComponent<RectTransform>().localPosition.y,_text.GetComponent<RectTransform>().localPosition.z);
			_text.GetComponent<RectTransform>().sizeDelta = new Vector2(1400, _text.GetComponent<RectTransform>().rect.height);
			_button.gameObject.SetActive(false);
		}
	}
	
	void OnApplicationFocus( bool focusStatus ) 
	{
		if(focusStatus)
		{
			CheckTimeToGo();
		}
	}
}
