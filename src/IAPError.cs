/*
 * Localized purchase-failure notice that registers with AndroidBackButton when it starts, so the
 * Back key closes it the same way as its button does.
 */
using UnityEngine;
using UnityEngine.UI; 

public class IAPError : MonoBehaviour {
	
	public Text _text;
	
	void Start () {
		AndroidBackButton.current.AddWindow(this);
		
		switch (LanguageManager.current.sysLanguage)
            {
                case "Russian":
                {
                    _text.text = "Ошибка подключения. \n Попробуйте позднее.";
                    break;
                }
                case "English":
                {
                    _text.text = "Unable \n to make purchase. \n Please try again.";
                    break;
                }
				default:
				{
                    _text.text = "Unable \n to make purchase. \n Please try again.";
                    break;
                }
            }
	}
	
	public void YesButton()
	{
		if (AudioManager.current!=null)
			{
				AudioManager.current.PlayButton();
			}
			
		// Unregistered before destroying, so the back-button list does not keep this destroyed
		// window.
		AndroidBackButton.current.RemoveFromEscapeList(this);
		Destroy(this.gameObject);
	}
	
	public void EscapeClose()
	{
		YesButton();
	}
}
