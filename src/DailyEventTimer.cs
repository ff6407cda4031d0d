/*
 * Shows the same daily reward timer as text only. When the daily gift wait is over it shows the
 * ready text; otherwise it shows the event prefix with a countdown on a second line. The text
 * refreshes in Start and whenever the app regains focus.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyEventTimer : MonoBehaviour {

	public Text _text;
	string firstPartText;
	string secondPartText = string.Empty;
	private int eventId;
	private Vector3 oldPos;
	private Vector2 oldSize;
	void Start()
	{
		_text.font = LanguageManager.current.mainFont;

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
		// The event id is the leading digit of the object name; a non-digit first character makes
		// Int32.Parse throw.
		eventId = Int32.Parse(this.gameObject.name.Substring(0,1));
		firstPartText = LanguageManager.current.eventText[eventId,0];
		// These values are saved after the language offset, so restoring uses the shifted
		// position.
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
		}
		else
		{
			TimeSpan timeleft = CheckTimer.current.GetTimeLeft(GameManager.current.lastDailyGift, GlobalVariable.DailyRewardWaitTimer);
			// The newline puts the countdown under the prefix. One minute or less left shows 0H
			// 1M; otherwise the text shows hours and minutes.
			if(timeleft.TotalMinutes<=1)
			{
				secondPartText = "\n0H 1M";
			}
			else
			{
				secondPartText = "\n"+timeleft.Hours.ToString()+"H "+timeleft.Minutes.ToString()+"M";
			}
			_text.text = firstPartText+secondPartText;
			// The countdown layout moves to x 120 and widens to 1400 with the current height; the
			// ready branch restores the size and position saved in Start.
			_text.GetComponent<RectTransform>().localPosition = new Vector3(120,_text.GetComponent<RectTransform>().localPosition.y,_text.GetComponent<RectTransform>().localPosition.z);
			_text.GetComponent<RectTransform>().sizeDelta = new Vector2(1400, _text.GetComponent<RectTransform>().rect.height);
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
