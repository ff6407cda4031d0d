/*
 * Shows the selected shop item's name, price, availability count and extra text, and draws the
 * main button in one of three states. Start locks the buy state when the network, the store prices
 * or the item prices are not ready; Shop's price polling later lifts the lock through
 * UnlockButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemGUI : MonoBehaviour {



	public static ShopItemGUI current;

	public Button mainButt;

	public Text label;
	public Text price;
	public Text avalibleText;
	public Text additionalText;


	public Sprite[] purchacedSpr;
	public Sprite[] emptySpr;
	public Sprite noConnectSpr;

	/// <summary>
	/// While true, a request for state 0 falls through to state 2.
	/// </summary>
	bool lockButton=false;




	/// <summary>
	/// Reused for every state; only pressedSprite is assigned, so the other SpriteState fields keep
	/// their defaults.
	/// </summary>
	SpriteState spriteState = new SpriteState();


	void Awake()
	{
		current = this;
	}








	// Use this for initialization
	void Start () {


		if (LanguageManager.current != null) {

			additionalText.font = LanguageManager.current.mainFont;
			label.font = LanguageManager.current.mainFont;
		

		}


		// Any single failed check sets the lock, and nothing in Start clears it again.
		if (!NetCheck.InternetExist()) {

			lockButton = true;
		}




		if (IAPManager.current != null) { 

			if (!IAPManager.current.PriceLoaded ()) {

				lockButton = true;

			}

		}




		if (Characters.current != null) {

			if (!Characters.current.GetPriceSetted ()) {

				lockButton = true;

			}

		}



		if (BonusShop.current != null) {

			if (!BonusShop.current.GetPriceSetted ()) {

				lockButton = true;

			}

		}

	}




	public void SetCharacterAttr(int pos)
	{





		price.text = Characters.current.GetCharCost (pos).ToString ();
		label.text=Characters.current.GetCharName(pos);





	}




	public void SetBonusAttr(int pos)
	{
		// Bonus prices come as ready strings, while character costs are numbers converted with
		// ToString.
		price.text = BonusShop.current.GetPrice (pos);
		label.text = BonusShop.current.GetName (pos);
	}






	public void SetLabel(string st)
	{

		label.text = st;
	}




	public void ShowLabel(bool b)
	{
		label.gameObject.SetActive(b);
	}




	public void SetAvalibleText(string st)
	{
		avalibleText.text = st;
	}




	public void SetAdditional(string st)
	{
		additionalText.text = st;
		additionalText.gameObject.SetActive(true);
	}




	public void ShowAdditional(bool b)
	{

		additionalText.gameObject.SetActive(b);
	}




	public void UnlockButton()
	{
		lockButton = false;
	}






	/// <summary>
	/// State 0 is the buy look with the price, 1 the purchased look without the price, and 2 a
	/// non-interactable no-connection look. State 0 turns into 2 while lockButton is set, and other
	/// values change nothing.
	/// </summary>
	public void SetButtonState(int state)
	{
		


		switch (state)
		{

		case 0:


			if (!lockButton) {
				mainButt.GetComponent<Image> ().sprite = emptySpr [0];
				spriteState.pressedSprite = emptySpr [1];

				mainButt.spriteState = spriteState;

				price.gameObject.SetActive (true);

				mainButt.interactable = true;
			} else {
				SetButtonState (2);
			}



			break;

		case 1:

			mainButt.GetComponent<Image> ().sprite = purchacedSpr [0];
			spriteState.pressedSprite = purchacedSpr [1];

			mainButt.spriteState = spriteState;



			price.gameObject.SetActive (false);

			mainButt.interactable = true;

			break;

		case 2:
		
			mainButt.interactable = false;
			mainButt.GetComponent<Image> ().sprite = noConnectSpr;
			price.gameObject.SetActive (false);

			break;

		}


	}




}
