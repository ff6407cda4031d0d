using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Generic offer button. The first character of the object name must be a digit, and it serves both
/// as the eventText row and as the ActivateEvent id.
/// </summary>
public class EventScript : MonoBehaviour
{
    public Button _button;
    public Text _text;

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
                // English and any unlisted language move the label down 21 units. The listed
                // languages keep the prefab position.
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y - 21, _text.GetComponent<RectTransform>().localPosition.z);
                break;
        }

        // int.Parse throws if the name does not start with a digit.
        eventId = int.Parse(this.gameObject.name.Substring(0, 1));
        firstPartText = LanguageManager.current.eventText[eventId, 0];
        secondPartText = LanguageManager.current.eventText[eventId, 1];
        _text.font = LanguageManager.current.mainFont;
        _text.text = firstPartText + secondPartText;
    }

    public void Push()
    {
        AudioManager.current.PlayButton();
        EventManager.current.ActivateEvent(eventId, 0);
    }
}
