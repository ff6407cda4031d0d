using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rent offer. Its label and coin amount are built in code for each language rather than from
/// eventText.
/// </summary>
public class TestPlayerEventOffer : MonoBehaviour
{
    public Button purchase_button;
    public Image charImage;
    public Text _text;
    public Text _cost;
    int eventId;
    int charForRent;

    void Start()
    {
        // Only English and unlisted languages move the text down 21 units; the other cases
        // reassign the same position.
        _text.font = LanguageManager.current.mainFont;

        switch (LanguageManager.current.sysLanguage)
        {
            case "Russian":
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y, _text.GetComponent<RectTransform>().localPosition.z);
                _text.text = "Бонус " + GlobalVariable.FreePlayerRewardCoins + " монет";
                break;

            case "Spanish":
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y, _text.GetComponent<RectTransform>().localPosition.z);
                _text.text = GlobalVariable.FreePlayerRewardCoins + " monedas extra";
                break;

            case "German":
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y, _text.GetComponent<RectTransform>().localPosition.z);
                _text.text = "Bonus " + GlobalVariable.FreePlayerRewardCoins + " Münzen";
                break;

            case "French":
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y, _text.GetComponent<RectTransform>().localPosition.z);
                _text.text = "Bonus " + GlobalVariable.FreePlayerRewardCoins + " pièces";
                break;

            case "Portuguese":
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y, _text.GetComponent<RectTransform>().localPosition.z);
                _text.text = GlobalVariable.FreePlayerRewardCoins + " moedas extra";
                break;

            case "Italian":
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y, _text.GetComponent<RectTransform>().localPosition.z);
                _text.text = GlobalVariable.FreePlayerRewardCoins + " monete extra";
                break;

            case "English":
            default:
                _text.GetComponent<RectTransform>().localPosition = new Vector3(_text.GetComponent<RectTransform>().localPosition.x, _text.GetComponent<RectTransform>().localPosition.y - 21, _text.GetComponent<RectTransform>().localPosition.z);
                _text.text = "Bonus " + GlobalVariable.FreePlayerRewardCoins + " coins";
                break;
        }

        // Unlike TestPlayerEvent, this does not call CalculateRentAvalible before reading the rent
        // character.
        eventId = int.Parse(this.gameObject.name.Substring(0, 1));
        charForRent = Characters.current.GetCharacterForRent();
        charImage.sprite = Resources.Load<Sprite>(Characters.current.GetCharSkin(charForRent));
    }

    public void Push()
    {
        AudioManager.current.PlayButton();

        // charForRent is passed but ActivateEvent does not read it. With a name starting with 8
        // this opens shop page 5.
        EventManager.current.ActivateEvent(eventId, charForRent);
    }
}
