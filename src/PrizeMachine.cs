/*
 * Keeps a saved queue of prizes, each a character or a bonus, and grants the front entry when the
 * machine runs. Start rebuilds the list from a PlayerPrefs string array whose entries are "c" or
 * "b" followed by an item position, then saves it back. Activate charges the cost and plays the
 * animation; Deactivate hides the machine, and 0.5 s later ShowPrize grants the front entry.
 * RemoveFromArray drops a character entry by its purchase name.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PrizeMachineList{
	public CharacterObject characters;
	public BonusObject bonus;
}

public class PrizeMachine : MonoBehaviour {
	public static PrizeMachine current;
	public Animator anim;
	public GameObject prizeMachine, prizeMachineActivateButton,back;

	// bonus and character

	public List<PrizeMachineList> prizeMachineList;
	/// <summary>
	/// Saved form of the list: "c3" means the character at position 3 and "b12" the bonus at
	/// position 12.
	/// </summary>
	public string[] prizeMachineListString;

	public GameObject boxEmitter;

	void Awake(){
		current = this;
	}

	void Start(){
		if(PlayerPrefs.HasKey("prizeMachineListString")){
			prizeMachineListString = PlayerPrefsX.GetStringArray("prizeMachineListString");
			prizeMachineList.Clear();

			for (int i = 0; i < prizeMachineListString.Length; i++) {
				string str = prizeMachineListString[i];
				PrizeMachineList pList = new PrizeMachineList();
				// "c3" gives Substring "3", so position 3 is looked up. Characters that are not
				// found are dropped, bonuses are added even when the lookup gives null, and
				// strings with neither prefix are skipped.
				if(str.StartsWith("c")){
					int itemNum = int.Parse(str.Substring(1,str.Length-1));
					pList.characters = Characters.current.GetObjectByPosition(itemNum);
					if(pList.characters != null){
						prizeMachineList.Add(pList);
					}
				}else if(str.StartsWith("b")){
					int itemNum = int.Parse(str.Substring(1,str.Length-1));
					pList.bonus = BonusShop.current.GetObjectByPosition(itemNum);
					prizeMachineList.Add(pList);
				}		
			}
			// Saving right after loading stores the rebuilt list, without dropped entries; on
			// first run it stores the list set in the inspector.
			SavePrizeMachineList();
		}else{
			SavePrizeMachineList();
		}
	}	

	public void Activate(){
		back.SetActive(false);
		// The cost is taken at activation, before any prize is chosen.
		Storage.TakeMoney(GlobalVariable.PrizeMachineCost);
		prizeMachineActivateButton.SetActive(false);
		if(AudioManager.current != null){
			AudioManager.current.PlayPrizeMachineSound();
		}
		anim.Play("prizedevise",-1,0);
	}

	public void Deactivate(){
		boxEmitter.SetActive(true);
		anim.Stop();
		prizeMachine.SetActive(false);
		Invoke("ShowPrize", 0.5f);
	}

	void ShowPrize(){
		CancelInvoke();

		// A character entry stays in the list here. A bonus entry is removed only when another
		// entry remains, so the last bonus is granted again on every later run.
		if(prizeMachineList[0].characters != null){
			Debug.Log("Reward " + prizeMachineList[0].characters.purchaseName);
			
			if(DeltaDNAManager.current != null){
				DeltaDNAManager.winPrize(prizeMachineList[0].characters.purchaseName, 1);
			}
			
			Shop.current.GetFreeCharacter(prizeMachineList[0].characters.pos);
		}else if(prizeMachineList[0].bonus != null){
			if(DeltaDNAManager.current != null){
				DeltaDNAManager.winPrize(prizeMachineList[0].bonus.bonusPurchaseName, 1);
			}
			// The position is read before RemoveAt, because the entry leaves the list.
			int i = prizeMachineList[0].bonus.pos;
			if(prizeMachineList.Count > 1){
				prizeMachineList.RemoveAt(0);
				SavePrizeMachineList();
			}

			ActivateBonus(i);
		}
		boxEmitter.SetActive(false);
		prizeMachine.SetActive(true);
	}

	void ActivateBonus(int val){
		Shop.current.GetBonus(val);
	}


	public void PlayButtonSound(){
		if(AudioManager.current != null){
			AudioManager.current.PlayButton();
		} 
	}

	/// <summary>
	/// Removes only the first character entry whose purchaseName matches; bonus entries are never
	/// matched, and with no match nothing is saved.
	/// </summary>
	public void RemoveFromArray(string nm){
		Debug.Log(nm);
		int indx = -1;
		for (int i = 0; i < prizeMachineList.Count; i++) {
			if(prizeMachineList[i].characters != null && prizeMachineList[i].characters.purchaseName == nm){
				indx = i;
				break;
			}
		}

		if(indx >= 0){
			prizeMachineList.RemoveAt(indx);		
			SavePrizeMachineList();
		}
	}

	void SavePrizeMachineList(){
		// An entry with neither field set leaves a null string at its index.
		prizeMachineListString = null;
		prizeMachineListString = new string[prizeMachineList.Count];
		for (int i = 0; i < prizeMachineList.Count; i++) {
			if(prizeMachineList[i].characters != null){
				prizeMachineListString[i] = "c" + prizeMachineList[i].characters.pos;		
			}else if(prizeMachineList[i].bonus != null){
				prizeMachineListString[i] = "b" + prizeMachineList[i].bonus.pos;
			}
		}
		
		PlayerPrefsX.SetStringArray("prizeMachineListString", prizeMachineListString);
	}

}
