using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pay-to-skip offer. The label is the text alone, and the coin check happens in ActivateEvent case
/// 5.
/// </summary>
public class SkipLevel : MonoBehaviour
{
    public Button _button;

    public Text _text;

    string firstPartText;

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

        // The object name must start with the event id digit; int.Parse throws otherwise.
        eventId = int.Parse(this.gameObject.name.Substring(0, 1));
        firstPartText = LanguageManager.current.eventText[eventId, 0];

        _text.text = firstPartText;
    }

    public void Push()
    {
        AudioManager.current.PlayButton();
        EventManager.current.ActivateEvent(eventId, 0);
    }
}
