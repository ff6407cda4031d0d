/*
 * Runs the character and bonus shop. Create instantiates every character prefab and then every
 * bonus prefab into one carousel, and records in shopItems which list and index each carousel slot
 * maps to. Update polls the carousel's current slot; when it changes, Update moves the running
 * animation and refreshes the item GUI. Play and ActivateItem read the same slot mapping to buy,
 * select or leave. currentBuyItem carries the bought item's index from the purchase request to its
 * activation. DisableShop and EnableShop show or hide the items and turn that polling off or on
 * through updateGUI.
 */
using UnityEngine;
using UnityEngine.UI;


public class Shop : MonoBehaviour {



	public static Shop current;

	public Transform itemsTransform;
	/// <summary>
	/// OffGUI, OnShopGUI and OnPrizeMachineGUI switch these cameras and buttons between the shop
	/// view and the prize machine view.
	/// </summary>
	public GameObject shopCamera, machineCamera, playBig,prizeMachineButton,prizeDeviceButton,share, back,playerCounter;
	/// <summary>
	/// True when the balance covers GlobalVariable.PrizeMachineCost. It is recomputed in Create,
	/// ActivateItem and ActivatePlayerShop, and checked before the prize machine button is shown or
	/// hidden.
	/// </summary>
	bool prizeMachineButtonShow=false;
	public Text coinsCountText;
	public Example3DObjects _Example3DObjects;
	/// <summary>
	/// Carousel slot whose animation is running and whose data the GUI shows; Update compares the
	/// polled slot against it.
	/// </summary>
	int lastValue;
	/// <summary>
	/// Slot that EnableShop scrolls the carousel to, chosen by ActivatePlayerShop or
	/// ActivatePlayerShopOnRented.
	/// </summary>
	int startItemPosition;
	/// <summary>
	/// Index inside the character or bonus list of the item awaiting purchase completion. A value
	/// of -1 means none, and ActivateItem skips its item-specific steps while the value is
	/// negative.
	/// </summary>
	int currentBuyItem=-1;

	/// <summary>
	/// First carousel slot of the bonus items. It equals the character count because characters
	/// fill the slots first.
	/// </summary>
	int bonusStartPos;
	int currentValue;
	int currentValueMax;

	/// <summary>
	/// Shown as "purchased/all" through ShopItemGUI.SetAvalibleText.
	/// </summary>
	int numOfPurchasedChars;
	int numOfAllAvalibleChars;


	/// <summary>
	/// Scale and position given to the lock overlay that Create adds to each character not yet
	/// purchased.
	/// </summary>
	Vector3 lockScaleFactor = new Vector3(0.5f, 0.5f, 0);
	Vector3 lockMoveFactor = new Vector3(0.7f, 0.3f, 0);


	/// <summary>
	/// One entry per carousel slot: type 0 is a character and type 1 a bonus, and pos is the index
	/// inside that list. With 5 characters and 3 bonuses, slot 6 holds type 1, pos 1.
	/// </summary>
	public ShopItems[] shopItems;


	/// <summary>
	/// Counts failed price-poll ticks; RepeatCounter stops polling once this has reached
	/// maxRepeatCounter.
	/// </summary>
	int repeatCounter;
	int maxRepeatCounter = 20;





	/// <summary>
	/// Only reports whether a network is reachable, not whether a request would succeed.
	/// </summary>
	public static bool InternetStatus()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			return true;
		}
		return false;
	}





	void OnEnable()
	{
		// The handler is added here and removed in OnDisable, so the carousel rect is only
		// recomputed while the shop is enabled.
		DeviceChange.OnOrientationChange += MyOrientationChangeCode;
	}

	void OnDisable()
	{
		DeviceChange.OnOrientationChange -= MyOrientationChangeCode;
	}







	void MyOrientationChangeCode(DeviceOrientation orientation)
	{
		_Example3DObjects.SetNewRect();
	}





	void Awake()
	{
		// Other shop scripts reach this instance through Shop.current, which is set before any
		// Start runs.
		current = this;
	}









	// Use this for initialization
	void Start () {
        
		// The no-ads bonus is removed when the banner-ads flag reads DISABLED. This happens before
		// Create counts and builds the bonus items.
		if ((DeltaDNAManager.current != null) && (DeltaDNAManager.bannerAdsFlag == "DISABLED")) {

			BonusShop.current.DestroyNoAds();
		}
		Create();



	
	}







	public void Create()
	{
		// Nothing is built until Characters.current exists; after this check, BonusShop.current is
		// used without a null check.
		if (Characters.current == null)
			return;



	
		if (IAPManager.current != null) { 
			// The button flag is only ever set true here, and only when IAPManager exists. With a
			// cost of 100 and a balance of 120, the difference is -20, so the button shows.
			if (GlobalVariable.PrizeMachineCost - Storage.GetMoneyBalance() <= 0) {
				prizeMachineButtonShow = true;
			}
		}
				

		// After the character loop, i equals charLenght; the bonus loop uses it as the offset of
		// the first bonus slot.
		int i = 0;
		int charLenght = Characters.current.GetCharLenght();
		int bonusLenght = BonusShop.current.GetBonusLenght();

		bonusStartPos = charLenght;
		numOfAllAvalibleChars = charLenght;

		currentValueMax = charLenght + bonusLenght;

		_Example3DObjects.AddArray(currentValueMax);

        shopItems = new ShopItems[currentValueMax];



        for (int s=0;s<shopItems.GetLength(0);s++)
        {

            shopItems[s] = new ShopItems();
        }


        for (int j = i; j < charLenght; j++)
        {
            GameObject gameObjToEquip = Instantiate(Resources.Load(Characters.current.GetCharPath(j))) as GameObject;
            gameObjToEquip.transform.Rotate(Vector3.down * 145);

            // Stored purchases are copied into Characters before the ownership check, so owned
            // characters get no lock and are counted.
            if (Storage.IfItemPurchased(Characters.current.GetCharPurchaseName(j)))
            {

                Characters.current.SetPurchace(j);

            }

            if (!Characters.current.GetIfPurchaced(j))
            {
                // The lock is parented to the character so it moves with it, and so DeleteObjByTag
                // can find it among that object's children.
                GameObject lockObj = Instantiate(Resources.Load("Characters/lock")) as GameObject;

                lockObj.transform.localScale = lockScaleFactor;
                lockObj.transform.position = gameObjToEquip.transform.position;
                lockObj.transform.position = lockMoveFactor;

                lockObj.transform.SetParent(gameObjToEquip.transform);

            }
            else
            {
                numOfPurchasedChars++;
            }





			// Character j occupies carousel slot j.
			_Example3DObjects.obj[j] = gameObjToEquip.transform;
           

            gameObjToEquip.transform.SetParent(itemsTransform);

            shopItems[j].type = 0;
            shopItems[j].pos = j;

            i++;

        }




        for (int j=0;j<bonusLenght;j++)
        {

            GameObject gameObjToEquip = Instantiate(Resources.Load(BonusShop.current.GetPath(j))) as GameObject;
            gameObjToEquip.transform.Rotate(Vector3.down * 145);
            gameObjToEquip.transform.position = itemsTransform.position;

            gameObjToEquip.transform.SetParent(itemsTransform);

			// Bonus j occupies slot i + j, right after the last character.
			_Example3DObjects.obj[j+i]=gameObjToEquip.transform;
            shopItems[j+i].type = 1;
            shopItems[j+i].pos = j;

        }


        _Example3DObjects.Create();
		// The carousel starts on the selected character. lastValue is read back from the carousel,
		// so it matches whatever slot the carousel actually accepted.
		startItemPosition = Characters.current.GetCurrentChar ();

		_Example3DObjects.SetCurrentValue (startItemPosition);


		lastValue=_Example3DObjects.GetCurrentValue();



		ShopItemGUI.current.SetAvalibleText (numOfPurchasedChars + "/" + numOfAllAvalibleChars);

	

		// Starts the animation of the starting slot; Update turns it off again when the slot
		// changes.
		SwitchAnimation (lastValue, true);
		SetNewCharDataToGui (lastValue);



		if (prizeMachineButtonShow) {
			prizeMachineButton.SetActive (true);
		}

		share.SetActive (true);


		back.SetActive (true);




       






        // The items stay hidden and polling stays off until ActivatePlayerShop or Back calls
        // EnableShop.
        DisableShop();
		





		// When character or bonus prices are missing, there are three paths. Without loaded store
		// prices and with a network, prices are polled. Without loaded store prices and without a
		// network, the GUI is finished at once. With store prices loaded, they are pushed to the
		// items and then polled until both lists report them set.
		if ((!Characters.current.GetPriceSetted()) ||(!BonusShop.current.GetPriceSetted())) {
			if (!IAPManager.current.PriceLoaded ()) {

				if (Shop.InternetStatus ()) {
					repeatCounter = 0;
					// WaitSetPrice first runs immediately and then once per second.
					InvokeRepeating ("WaitSetPrice", 0f, 1f);
				} else
					FinishCreationShop ();
			} else {
				if (Characters.current != null) {
					Characters.current.AddPriceToObjects ();
				}

				if (BonusShop.current != null) {
					BonusShop.current.AddPriceToObjects ();
				}
					
				repeatCounter = 0;
				InvokeRepeating ("WaitSetPrice", 0f, 1f);

			
			}
		} else {
			FinishCreationShop ();
		}




	}





	void WaitSetPrice()
	{

		if (Characters.current.GetPriceSetted() && BonusShop.current.GetPriceSetted()) {
			// CancelInvoke stops every pending invoke on this component, including this repeating
			// poll. The button is unlocked before the refresh, so SetButtonState(0) draws the buy
			// state instead of the locked one.
			CancelInvoke ();

			ShopItemGUI.current.UnlockButton ();
			FinishCreationShop ();







		} else {
			RepeatCounter ();

		}


	}



	void RepeatCounter()
	{
		// Ticks with the counter at 0 through 19 only increment it. The next failing tick, with
		// the counter at 20, stops polling, roughly 20 seconds after the first tick at time 0.
		if (repeatCounter < maxRepeatCounter) {
			repeatCounter++;
			return;
		} else {
			CancelInvoke ();
			repeatCounter = 0;
			FinishCreationShop ();
		}

	}




	void FinishCreationShop()
	{
		// Redraws the GUI for the slot in lastValue, for example once prices have arrived or
		// polling has given up.
		SetNewCharDataToGui (lastValue);
	}







	public void Play()
	{
		int value=_Example3DObjects.GetCurrentValue();

		// The shown slot decides the action: buy or select a character, or buy or skip a bonus.
		int type=shopItems[value].type;
        int pos = shopItems[value].pos;

        switch (type)
        {


		case 0:

				// An unowned character only starts the store purchase here. ActivateItem finishes
				// it later using the index saved in currentBuyItem.
				if (!Storage.IfItemPurchased(Characters.current.GetCharPurchaseName(pos))) {
					currentBuyItem = pos;
					IAPManager.current.BuyMyItem (Characters.current.GetCharPurchaseName (pos));
				} else {
					Characters.current.SelectChar (pos);
					DisableShop ();
					// The LoadGame argument follows the last menu: Continue gives 4, LevelComplete
					// gives 5, and anything else gives 0. The same mapping repeats in the bonus
					// branches below.
					if (GameManager.current.GetLastGameMenu () == GameManager.GameMenu.Continue) {
						GameManager.current.LoadGame (4);
					} else if (GameManager.current.GetLastGameMenu () == GameManager.GameMenu.LevelComplete) {
						GameManager.current.LoadGame (5);
					} else {

						GameManager.current.LoadGame (0);
					}
				}

                break;

		case 1:
                currentBuyItem = pos;
                // A bonus with an empty purchase name is not bought; Play just leaves the shop.
                if (BonusShop.current.GetBonusPurchaseName(currentBuyItem) != string.Empty)
                {
                    if (BonusShop.current.GetBonusPurchaseName(currentBuyItem) != "com.dorverel.zcmc.noads")
                    {

                        IAPManager.current.BuyMyItem(BonusShop.current.GetBonusPurchaseName(currentBuyItem));
                    }
                    else
                    {
						// When the no-ads product is already owned, or banners are disabled by the
						// flag, nothing is bought and the shop is left.
						if (Storage.IfItemPurchased ("com.dorverel.zcmc.noads") || (DeltaDNAManager.bannerAdsFlag =="DISABLED"))
                        {
                            DisableShop();
                            if (GameManager.current.GetLastGameMenu() == GameManager.GameMenu.Continue)
                            {
                                GameManager.current.LoadGame(4);
                            }
							else if(GameManager.current.GetLastGameMenu() == GameManager.GameMenu.LevelComplete)
							{
								GameManager.current.LoadGame(5);
							}
                            else
                            {
                                GameManager.current.LoadGame(0);
                            }
                        }
                        else
                        {


                            IAPManager.current.BuyMyItem(BonusShop.current.GetBonusPurchaseName(currentBuyItem));

                        }

                    }

                }
                else
                {


                    DisableShop();
                    if (GameManager.current.GetLastGameMenu() == GameManager.GameMenu.Continue)
                    {
                        GameManager.current.LoadGame(4);
                    }
					else if(GameManager.current.GetLastGameMenu() == GameManager.GameMenu.LevelComplete)
					{
						GameManager.current.LoadGame(5);
					}
                    else
                    {
                        GameManager.current.LoadGame(0);
                    }
                }

                break;



		}
	
	
	}







	void DeleteObjByTag(string t, int pos)
	{
		// Walks the direct children of carousel slot pos. Callers pass character indices, which
		// equal slots because characters fill the first slots. Destroy takes effect after the
		// current update, so the enumeration is not disturbed.
		foreach (Transform child in _Example3DObjects.obj[pos])
			
		{

			if (child.CompareTag (t)) {
				Destroy (child.gameObject);
			}

		}

	}






	public void ActivateItem()
	{

		// The branch follows the type of the slot on screen, not the list that currentBuyItem came
		// from, so the carousel must still show the bought item.
		if (currentBuyItem >= 0) {

            int value=_Example3DObjects.GetCurrentValue();
            int type= shopItems[value].type;
            switch (type)
            {
                case 0:

                    // If storage does not yet show the character as purchased, currentBuyItem is
                    // kept and a later call can still complete it.
                    if (Storage.IfItemPurchased(Characters.current.GetCharPurchaseName(currentBuyItem)))
                    {
						



                        numOfPurchasedChars++;



						ShopItemGUI.current.SetAvalibleText (numOfPurchasedChars + "/" + numOfAllAvalibleChars);




						DeleteObjByTag ("Lock", currentBuyItem);
						ChangeCUIStateToPurchased ();
							


						Characters.current.PurchaceChar (currentBuyItem);

					


                        // After the character is registered as purchased, its purchase name is
                        // removed from PrizeMachine's array.
                        PrizeMachine.current.RemoveFromArray(Characters.current.GetCharPurchaseName(currentBuyItem));
                        currentBuyItem = -1;
                    }

                    break;



		case 1:
                    // Only the no-ads bonus gets extra steps; any other bonus just clears
                    // currentBuyItem.
                    if ((BonusShop.current.GetBonusPurchaseName(currentBuyItem)) == "com.dorverel.zcmc.noads")
                    {
                        BonusShop.current.SetPurchased(currentBuyItem);
                        BonusShop.current.ChangeItemName(currentBuyItem);
			
                        GuiManager.current.DeleteNoAds();



                        AdsManager.current.DestroyAds();

						ChangeCUIStateToPurchased (BonusShop.current.GetDescription (currentBuyItem));
                    }

                    currentBuyItem = -1;

                    break;



		}
		}



		// Recomputed from the current balance on every call; unlike Create, this ignores whether
		// IAPManager exists.
		if (GlobalVariable.PrizeMachineCost - Storage.GetMoneyBalance() <= 0)
			prizeMachineButtonShow = true;
		else
			prizeMachineButtonShow = false;


		// Runs even without a pending item, undoing DisableControlBeforePurchase.
		EnableControlAfterPurchase ();
	}




	public void RestoreAction(int pos)
	{
		// pos is treated as a carousel slot, which matches a character index.
		DeleteObjByTag ("Lock", pos);



	}





	public void DisableControlBeforePurchase()
	{

		// This pair freezes and then frees the carousel and the play and share buttons around a
		// purchase.
		_Example3DObjects.ControlEnable (false);

		playBig.SetActive (false);
		share.SetActive (false);





	}


	public void EnableControlAfterPurchase()
	{



		playBig.SetActive (true);
		share.SetActive (true);


		_Example3DObjects.ControlEnable (true);


	}





	void SetNewCharDataToGui(int val)
	{
        // shopItems[val] tells whether the slot is a character or a bonus and where it sits in its
        // list. The extra text is hidden and play is shown before the type-specific state is
        // applied.
        int type = shopItems[val].type;
        int pos = shopItems[val].pos;

		ShopItemGUI.current.ShowAdditional (false);
        playBig.SetActive(true);

        switch (type)
        {


		case 0:



				if (prizeMachineButtonShow) {
					prizeMachineButton.SetActive (true);
				}


			
                ShopItemGUI.current.SetCharacterAttr(pos);


				if (Characters.current.GetIfPurchaced (pos)) {
				
					ChangeCUIStateToPurchased ();

				
				} else {
					// State 0 is the buy look; ShopItemGUI turns it into the disabled look while
					// its lock is set.
					ShopItemGUI.current.SetButtonState (0);
				}

                break;

		case 1:


				
                ShopItemGUI.current.SetBonusAttr(pos);

              

                if (!BonusShop.current.GetIfPurchased(pos))
                {

					// For a bonus that is not bought and not sold in the shop, the description
					// appears, and play and the prize button are hidden.
					if (!BonusShop.current.GetAvalibleInShop (pos)) {
						ChangeCUIStateToNotAvalibleInShop (BonusShop.current.GetDescription (pos));
					} else {
						if (prizeMachineButtonShow) {
							prizeMachineButton.SetActive (true);
						}







						
						ShopItemGUI.current.SetButtonState (0);
					}
                }
                else
                {

					if (!BonusShop.current.GetAvalibleInShop (pos)) {
						// For a bonus that is owned but not sold in the shop, the label shows its
						// remaining time instead of its name.
						ChangeCUIStateToPurchased (BonusShop.current.GetTimeLeft (pos));
					} else {
					



						ChangeCUIStateToPurchased ();
					}

                }

                break;



		}

	}




	void ChangeCUIStateToPurchased()
	{
		// This overload shows playerCounter; the string overload hides it and replaces the label.
		playerCounter.SetActive (true);
		ShopItemGUI.current.SetButtonState (1);


		if (prizeMachineButtonShow) {
			prizeMachineButton.SetActive (true);
		}


	}



	void ChangeCUIStateToPurchased(string st)
	{

		ShopItemGUI.current.SetButtonState (1);
		ShopItemGUI.current.SetLabel (st);

		playerCounter.SetActive (false);


		if (prizeMachineButtonShow) {
			prizeMachineButton.SetActive (true);
		}






	}




	/// <summary>
	/// Hides play and the prize button, and shows descr in the extra text through SetAdditional.
	/// </summary>
	void ChangeCUIStateToNotAvalibleInShop(string descr)
	{
		playerCounter.SetActive (false);
		playBig.SetActive (false);

		if (prizeMachineButtonShow) {
			prizeMachineButton.SetActive (false);
		}

		ShopItemGUI.current.SetAdditional (descr);

	}


	void SwitchAnimation(int pos, bool state)
	{

		if (!state) {
			// Every carousel object, bonus items included, needs an Animator, otherwise
			// GetComponent returns nothing and this line fails.
			_Example3DObjects.obj [pos].GetComponent<Animator> ().enabled = false;
		} else {
			_Example3DObjects.obj [pos].GetComponent<Animator> ().enabled = true;
		}


	}







	public void Back()
	{

		// Hides the items, closes the store window and the machine camera, then returns to the
		// menu recorded as last.
		DisableShop ();
		


		IAPManager.current.DestroyMainWin ();
		ShopItemGUI.current.ShowAdditional (false);
		machineCamera.SetActive (false);


        switch (GameManager.current.GetLastGameMenu())
        {

            case GameManager.GameMenu.GameOver:
                GameManager.current.LoadGame(1);

                break;
            case GameManager.GameMenu.Main:
                GameManager.current.LoadGame(2);
                break;
            case GameManager.GameMenu.Additional:
                GameManager.current.LoadGame(3);
                break;

            // When the last menu is the shop itself, the shop GUI is rebuilt and re-enabled
            // instead of loading a game.
            case GameManager.GameMenu.Shop:

                OffGUI();
                OnShopGUI();
                EnableShop();



                break;

            case GameManager.GameMenu.Continue:
                GameManager.current.LoadGame(4);
                break;

			case GameManager.GameMenu.LevelComplete:
				GameManager.current.LoadGame(5);
				break;

        }


	}


	/// <summary>
	/// Opens the shop on the character from GetCharacterForRent. Unlike ActivatePlayerShop, it
	/// neither cancels invokes nor recomputes the prize button flag.
	/// </summary>
	public void ActivatePlayerShopOnRented()
	{
	






		OffGUI ();
		OnShopGUI ();






		startItemPosition = Characters.current.GetCharacterForRent ();

		Debug.Log (startItemPosition);

		EnableShop ();
	}


	public void ActivatePlayerShop(int val)
	{

		// Stops any price polling still running from Create.
		CancelInvoke ();



		startItemPosition = Characters.current.GetCurrentChar ();


		if (GlobalVariable.PrizeMachineCost - Storage.GetMoneyBalance() <= 0)
			prizeMachineButtonShow = true;
		else
			prizeMachineButtonShow = false;


		switch (val)
		{
		case 0:


			OffGUI ();
			OnShopGUI ();


		
                break;

		case 1:

			// Case 1 records PrizeMachine as the last menu and returns before EnableShop, so the
			// carousel stays hidden and polling stays off while the machine is shown.
			GameManager.current.AddLastGameMenu (GameManager.GameMenu.PrizeMachine);
			OffGUI ();
			OnPrizeMachineGUI ();

			return;


		case 2:

			OffGUI ();
			OnShopGUI ();

		

                break;


		case 3:
			// Case 3 opens on the first bonus slot.
			startItemPosition = bonusStartPos;



			OffGUI ();
			OnShopGUI ();

	

                break;



		case 4:
			OffGUI ();
			OnShopGUI ();

	

                break;

		case 5:

			OffGUI ();
			OnShopGUI ();

	

                break;



		case 6:
			// Case 6 drops the last recorded menu before showing the shop.
			GameManager.current.RemoveLastGameMenu ();
			OffGUI ();
			OnShopGUI ();

		

                break;











		case 7:
			// Case 7 opens on the last bonus slot: with 5 characters and 3 bonuses, 5 + 3 - 1 = 7.
			startItemPosition = bonusStartPos + BonusShop.current.GetBonusLenght()-1;

			OffGUI ();
			OnShopGUI ();

	

                break;



		}


		

		// A value matching no case changes no GUI but still enables the shop.
		EnableShop();
	}



	void OffGUI()
	{
		shopCamera.SetActive (false);
		machineCamera.SetActive (false);
		playBig.SetActive (false);


		// The prize button is only hidden when the flag says it may have been shown.
		if (prizeMachineButtonShow) { 
			prizeMachineButton.SetActive (false);
		}

		share.SetActive (false);
		prizeDeviceButton.SetActive (false);


		ShopItemGUI.current.ShowLabel (false);
	}

	void OnShopGUI()
	{
		ShopItemGUI.current.ShowLabel (true);


		if (prizeMachineButtonShow) {
			prizeMachineButton.SetActive (true);
		}

		share.SetActive (true);
		back.SetActive (true);
		playBig.SetActive (true);
		shopCamera.SetActive (true);
	}


	void OnPrizeMachineGUI()
	{

		shopCamera.SetActive (false);
		prizeDeviceButton.SetActive (true);
		machineCamera.SetActive (true);
	}





	public void  GetFreeCharacter(int num)
	{
		ActivatePlayerShop (6);
		// num is used both as a carousel slot and as a character index, which agree because
		// characters fill the first slots.
		_Example3DObjects.SetCurrentValue (num);




		if (!Storage.IfItemPurchased(Characters.current.GetCharPurchaseName(num))) {
			currentBuyItem = num;



			// The item is stored as owned first, so ActivateItem finds it purchased and runs the
			// unlock steps.
			Storage.AddItem (Characters.current.GetCharPurchaseName (num), 1);
			ActivateItem ();
		}



	}








	public void GetBonus(int num)
	{
		ActivatePlayerShop (6);






		BonusShop.current.SetPurchased (num);




		// Bonus num sits at slot num + bonusStartPos; with 5 characters, bonus 2 is slot 7.
		_Example3DObjects.SetCurrentValue (num+bonusStartPos);






	}










	public void  GetMachineGift()
	{

		// Nothing happens unless the balance covers the cost; Activate takes it.
		if (Storage.GetMoneyBalance () >= GlobalVariable.PrizeMachineCost) {
			// The machine button is hidden before the machine runs, and the coin text is refreshed
			// after it.
			prizeDeviceButton.SetActive (false);
			PrizeMachine.current.Activate ();
			UpdateCoinsText ();
		}


	}








	public void UpdateCoinsText()
	{

		coinsCountText.text = Storage.GetMoneyBalance ().ToString ();
	}




	public void InShopPrizeMachineButtonClick()
	{

		if (GameManager.current != null) {

			int val = GlobalVariable.PrizeMachineCost - Storage.GetMoneyBalance ();

			// When the balance covers the cost, the prize machine opens; otherwise the carousel
			// scrolls to the first bonus slot.
			if (val <= 0) {
				ActivatePlayerShop (1);

			} else {
				_Example3DObjects.SetCurrentValue (bonusStartPos);
			}
				
		}
 	}



	public void PlayButtonSound()
	{

		if (AudioManager.current != null) {

			AudioManager.current.PlayButton ();
		}
	}




	void DisableShop()
	{
		// Clearing updateGUI first keeps Update from reacting while the items are hidden.
		updateGUI = false;
		_Example3DObjects.ControlEnable (false);
		itemsTransform.gameObject.SetActive (false);
	}


	void EnableShop()
	{
		

		// The items are activated before the carousel is enabled and scrolled to
		// startItemPosition; polling resumes only after that.
		itemsTransform.gameObject.SetActive (true);
		_Example3DObjects.ControlEnable (true);
		_Example3DObjects.SetCurrentValue (startItemPosition);

		updateGUI=true;

	}


	bool updateGUI;

	void Update()
	{

		if (updateGUI) {

			// Polled every frame while the shop is enabled. On a change, the old slot's animation
			// stops, the new one starts and the GUI is redrawn.
			currentValue = _Example3DObjects.GetCurrentValue ();

			if (currentValue != lastValue) {



				
				SwitchAnimation (lastValue, false);

				lastValue = currentValue;

				SwitchAnimation (currentValue,true);

				SetNewCharDataToGui (currentValue);
			}



		}


	}



}






/// <summary>
/// Serializable so Unity shows and saves these fields in the inspector.
/// </summary>
[System.Serializable]
public class TemplateClass
{

	public GameObject Template;
	public string PoolName;
	public int PoolSize;
	public bool AutoResize;
	public bool InstantiateOnAwake;
	public bool Shared;

}




[System.Serializable]
public class PoolObjClass
{
	
	public GameObject obj;
	public int sprite;
	
}



[System.Serializable]
public class DeatroyVisibleObject
{
	
	public GameObject obj;
    public float tm;

}
