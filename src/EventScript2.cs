using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Free gift offer with a countdown. The button is hidden until the wait is over.
/// </summary>
public class EventScript2 : MonoBehaviour
{
    public Button _button;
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
        // Captured after the language shift so the ready state can restore this layout after the
        // countdown layout widens it.
        oldPos = _text.GetComponent<RectTransform>().localPosition;
        oldSize = _text.GetComponent<RectTransform>().sizeDelta;

        CheckTimeToGo();
    }

    public void Push()
    {
        AudioManager.current.PlayButton();
        EventManager.current.ActivateEvent(eventId, 0);
    }

    /// <summary>
    /// Switches between the ready layout (text row 2, original rect, button shown) and the
    /// countdown layout (centered, 1400 wide, button hidden).
    /// </summary>
    void CheckTimeToGo()
    {
        if (CheckTimer.current.Check(GameManager.current.lastFreeGift, GlobalVariable.GetFreeGiftWaitTimer()))
        {
            _text.text = LanguageManager.current.eventText[eventId, 2];
            _text.GetComponent<RectTransform>().localPosition = oldPos;
            _text.GetComponent<RectTransform>().sizeDelta = oldSize;
            _button.gameObject.SetActive(true);
        }
        else
        {

            TimeSpan ts = CheckTimer.current.GetTimeLeft(GameManager.current.lastFreeGift, GlobalVariable.GetFreeGiftWaitTimer());

            // Anything at or under a minute shows as 1 minute, so the label never reads 0H 0M
            // while still waiting.
            if (ts.TotalMinutes <= 1)
            {
                secondPartText = "0H 1M";
            }
            else
            {
                // Uses Hours, not TotalHours, so waits of a day or more drop the days; for
                // example, 26h 5m shows as 2H 5M.
                secondPartText = ts.Hours.ToString() + "H " + ts.Minutes.ToString() + "M";
            }
            _text.text = firstPartText + secondPartText;
            _text.GetComponent<RectTransform>().localPosition = new Vector3(0, _text.GetComponent<RectTransform>().localPosition.y, _text.GetComponent<RectTransform>().localPosition.z);
            _text.GetComponent<RectTransform>().sizeDelta = new Vector2(1400, _text.GetComponent<RectTransform>().rect.height);
            _button.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes only when focus returns; there is no per-frame update, so the text changes only
    /// then.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            CheckTimeToGo();
        }
    }
}
