/*
 * Reminder window that asks the player about notifications. Its texts come from LanguageManager,
 * and it registers with AndroidBackButton. Each button plays the click sound when an AudioManager
 * exists, unregisters from the back-button list and passes the player's choice to LocalPush, which
 * destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalPushWindow : MonoBehaviour
    {
	public Text textReminder;
	public Text textButton;

	void Start () {
		textReminder.text =LanguageManager.current.notificationReminderText;
		textButton.text=LanguageManager.current.notificationReminderButtonText;
		AndroidBackButton.current.AddWindow (this);

	}

	public void YesButton(){
		if(AudioManager.current!=null)
			AudioManager.current.PlayButton ();
		AndroidBackButton.current.RemoveFromEscapeList (this);
		LocalPush.current.EnableNotification ();
	}

	public void NoButton(){
		if(AudioManager.current!=null)
			AudioManager.current.PlayButton ();
		AndroidBackButton.current.RemoveFromEscapeList (this);
		LocalPush.current.DisableNotification ();
	}
	public void LaterButton(){
		if(AudioManager.current!=null)
			AudioManager.current.PlayButton ();
		AndroidBackButton.current.RemoveFromEscapeList (this);
		LocalPush.current.LaterNotification ();	
	}
	/// <summary>
	/// Closing with back or escape counts as Later, so the prompt returns with the next scheduling
	/// request.
	/// </summary>
	public void EscapeClose(){
		LaterButton ();
	}

    }
