/*
 * Localized "please wait" notice for restoring purchases. It registers with AndroidBackButton when
 * it starts, and its button or the Back key unregisters and destroys it without telling IAPManager
 * anything.
 */
using UnityEngine;
using UnityEngine.UI; 

public class IAPRestore : MonoBehaviour {
	
	public Text _text;
	
	void Start () {	
		AndroidBackButton.current.AddWindow(this);
				
		switch (LanguageManager.current.sysLanguage)
            {
                case "Russian":
                {
                    _text.text = "Подключение к AppStore. \n Пожалуйста подождите.";
                    break;
                }
                case "English":
                {
                    _text.text = "Connecting to AppStore. \n Please wait.";
                    break;
                }
				default:
				{
                    _text.text = "Connecting to AppStore. \n Please wait.";
                    break;
                }
            }
	}
	
	public void NoButton()
	{
		if (AudioManager.current!=null)
			{
				AudioManager.current.PlayButton();
			}
			
		// Unregistered first so the back-button list does not hold the destroyed window.
		AndroidBackButton.current.RemoveFromEscapeList(this);
		Destroy(this.gameObject);
	}
	
	public void EscapeClose()
	{
		NoButton();
	}
}
