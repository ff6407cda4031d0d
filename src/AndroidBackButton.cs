using UnityEngine;

public class AndroidBackButton : MonoBehaviour {

	public static AndroidBackButton current;

	public  System.Collections.Generic.List<MonoBehaviour> objList = new System.Collections.Generic.List<MonoBehaviour> ();

	public static bool intro = true;

	#region MonoBehaviour implementation

	// Awake is called when the script instance is being loaded.
	void Awake () {
		current = this;
	}

	// Use this for initialization
	void Start () {
		intro = false;
	}
	
	// Update is called once per frame
	void Update () {



		// Open windows in objList close first, newest first, via an EscapeClose message; only with
		// none open does the menu stack decide.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Static, so it stays true only until some Start runs; a back press during that time
			// activates the menu instead.
			if(intro) {
				intro = false;
				Intro.current.ActivateMenu();
			}else{
				if(objList.Count > 0) { //Сначала закрыть все объекты
					objList[objList.Count-1].SendMessage("EscapeClose");
				}else{

					Debug.Log (GameManager.current.GetCurrentGameMenu());

					switch (GameManager.current.GetCurrentGameMenu()) {
					case GameManager.GameMenu.Additional:
						GuiManager.current.HideAdditionalWindow ();
						break;
					case GameManager.GameMenu.GameOver:
						Application.Quit ();
						break;
					case GameManager.GameMenu.Gift:
						FreeGift.current.LoadGame();
						break;
					case GameManager.GameMenu.Main:
						Application.Quit ();
						break;
					case GameManager.GameMenu.PrizeMachine:
						Shop.current.Back ();
						break;
					case GameManager.GameMenu.Shop:
						Shop.current.Back ();
						break;
					case GameManager.GameMenu.Run:
						GuiManager.current.Pause ();
						break;
					default:
						break;
					}
				}
			}
		}
	}

	public void AddWindow(MonoBehaviour go) {//Добавить окно в список
		objList.Add (go);
	}

	public void RemoveFromEscapeList (MonoBehaviour go) {//Убрать окно из списка
		// The index steps back after a removal, so adjacent duplicates all go.
		for(int a=0; a < objList.Count; a++) {
			if (objList [a] == go) {
				objList.RemoveAt (a);
				a--;
			}
		}

	}




	#endregion
}
