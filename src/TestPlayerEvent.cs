using UnityEngine;
using UnityEngine.UI;

public class TestPlayerEvent : MonoBehaviour
{
    public Button test_button;
    public Image charImage;

    int eventId;
    int charForRent;

    /// <summary>
    /// CalculateRentAvalible runs before GetCharacterForRent so the shown character comes from
    /// freshly computed rent data.
    /// </summary>
    void Start()
    {
        eventId = int.Parse(this.gameObject.name.Substring(0, 1));
        Characters.current.CalculateRentAvalible();
        charForRent = Characters.current.GetCharacterForRent();
        charImage.sprite = Resources.Load<Sprite>(Characters.current.GetCharSkin(charForRent));

    }

    public void Push()
    {

        // The character is rented before ActivateEvent, which for this offer restarts the game
        // through case 4 when the prefab is named with 4.
        Characters.current.RentCharacter(charForRent);
        AudioManager.current.PlayButton();
        EventManager.current.ActivateEvent(eventId, 0);
    }
}
