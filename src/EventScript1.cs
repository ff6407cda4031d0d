using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prize machine offer. It shows how many more coins are needed, or a ready text once the balance
/// covers the cost.
/// </summary>
public class EventScript1 : MonoBehaviour
{
    public Button _button;
    public Text _text;
    int goal;

    string firstPartText;
    string secondPartText;

    int eventId;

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

        goal = GlobalVariable.PrizeMachineCost;
        eventId = int.Parse(this.gameObject.name.Substring(0, 1));
        firstPartText = LanguageManager.current.eventText[eventId, 0];
        secondPartText = LanguageManager.current.eventText[eventId, 1];
        // For example, a cost of 500 and a balance of 320 gives 180, which is shown between the
        // two text parts.
        int value = goal - Storage.GetMoneyBalance();
        if (value <= 0)
        {
            _text.text = LanguageManager.current.eventText[eventId, 2];
        }
        else
        {
            _text.text = firstPartText + value + secondPartText;
            // The button stays disabled while coins are short.
            _button.interactable = false;
        }
    }

    public void Push()
    {
        AudioManager.current.PlayButton();
        EventManager.current.ActivateEvent(eventId, 0);
    }
}
