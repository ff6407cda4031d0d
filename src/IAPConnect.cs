/*
 * Shows a localized "connecting to Google Play, please wait" notice. Half a second after it
 * starts, it asks the IAPManager singleton to carry on with the pending purchase or restore. Its
 * close button re-enables the shop controls through CancelBuying and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI; 

public class IAPConnect : MonoBehaviour {
	
	public Text _text;
	
	void Start () {
		
		string store;
		store = "Google Play.";
		switch (LanguageManager.current.sysLanguage)
            {
                case "Russian":
                {
                    _text.text = "Подключение к \n"+store+"\n Пожалуйста подождите.";
                    break;
                }
                case "English":
                {
                    _text.text = "Connecting to \n"+store+"\n Please wait.";
                    break;
                }
				default:
				{
                    _text.text = "Connecting to \n"+store+"\n Please wait.";
                    break;
                }
            }

		if (IAPManager.current!=null)
			{
				// Invoke finds the method by its name as a string, so renaming Procees breaks this
				// delayed call without any compile error.
				Invoke("Procees", 0.5f);
			}
	}
	
	void Procees()
	{
		IAPManager.current.ProceedBuyMyItem();
	}
	
	public void NoButton()
	{
		if (AudioManager.current!=null)
			{
				AudioManager.current.PlayButton();
			}
		if (IAPManager.current!=null)
			{
				IAPManager.current.CancelBuying();
			}
		Destroy(this.gameObject);
	}
	
	public void EscapeClose()
	{
		NoButton();
	}
}
