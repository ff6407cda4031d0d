/*
 * Localized "no internet" notice that IAPManager shows when a purchase or restore is requested
 * offline. It registers with AndroidBackButton, and dismissing it by button or Back key
 * unregisters it, re-enables the shop controls and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI; 

public class IAPNoconnect : MonoBehaviour {
	
	public Text _text;
	
	void Start () {
		AndroidBackButton.current.AddWindow(this);
		
		switch (LanguageManager.current.sysLanguage)
            {
                case "Russian":
                {
                    _text.text = "Нет подключения \n к интернету. \n Попробуйте позднее.";
                    break;
                }
                case "English":
                {
                    _text.text = "No internet \n connection. \n Please try again.";
                    break;
                }
				default:
				{
                    _text.text = "No internet \n connection. \n Please try again.";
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
			
		AndroidBackButton.current.RemoveFromEscapeList(this);
		
		// CancelBuying only re-enables the shop controls; nothing else is rolled back.
		if (IAPManager.current!=null)
			{
				IAPManager.current.CancelBuying();
			}
		
		Destroy(this.gameObject);
	}
	
	public void EscapeClose()
	{
		YesButton();
	}
}
