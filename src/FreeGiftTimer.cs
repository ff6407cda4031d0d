using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Same countdown as EventScript2 but with no button to toggle, and the countdown text is placed at
/// x = 120 instead of centered.
/// </summary>
public class FreeGiftTimer : MonoBehaviour
{
    public Text _text;

    string firstPartText;
    string secondPartText = string.Empty;

    int eventId;

    Vector3 oldPos;
    Vector2 oldSize;

    void Start()
    {
        _text.font = LanguageManager.current.mainFont;

        switch (LanguageManager.current.sysLanguage)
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
            default:
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y - 21, _text.GetComponent<RectTransform>().localPosition.z);
                break;
        }

        eventId = int.Parse(this.gameObject.name.Substring(0, 1));
        firstPartText = LanguageManager.current.eventText[eventId, 0];
        oldPos = _text.GetComponent<RectTransform>().localPosition;
        oldSize = _text.GetComponent<RectTransform>().sizeDelta;

        CheckTimeToGo();
    }

    public void Push()
    {
        AudioManager.current.PlayButton();
        EventManager.current.ActivateEvent(eventId, 0);
    }

    void CheckTimeToGo()
    {
        if (CheckTimer.current.Check(GameManager.current.lastFreeGift, GlobalVariable.GetFreeGiftWaitTimer()))
        {
            _text.text = LanguageManager.current.eventText[eventId, 2];
            _text.GetComponent<RectTransform>().localPosition = oldPos;
            _text.GetComponent<RectTransform>().sizeDelta = oldSize;
        }
        else
        {

            TimeSpan ts = CheckTimer.current.GetTimeLeft(GameManager.current.lastFreeGift, GlobalVariable.GetFreeGiftWaitTimer());

            // At most one minute left is shown as 1 minute rather than 0.
            if (ts.TotalMinutes <= 1)
            {
                secondPartText = "0H 1M";
            }
            else
            {
                secondPartText = ts.Hours.ToString() + "H " + ts.Minutes.ToString() + "M";
            }
            _text.text = firstPartText + secondPartText;
            _text.GetComponent<RectTransform>().localPosition = new Vector3(120, _text.GetComponent<RectTransform>().localPosition.y, _text.GetComponent<RectTransform>().localPosition.z);
            _text.GetComponent<RectTransform>().sizeDelta = new Vector2(1400, _text.GetComponent<RectTransform>().rect.height);
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            CheckTimeToGo();
        }
    }
}
