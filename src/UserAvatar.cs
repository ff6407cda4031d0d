/*
 * Shows one leaderboard row. SetData writes the score and the name and builds a sprite covering
 * the whole avatar texture. It clears the sprite first, so a row without an avatar shows none.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserAvatar :  MonoBehaviour{

	public Text UName;
	public Text UScore;	
	public Image UAvatar;

	public void SetData(UserData udata){
		// Any exception, such as null data or an unassigned field, is caught and only logged.
		try{		
		UScore.text =  udata.value.ToString();
		UName.text = udata.name;

		UAvatar.GetComponent<Image>().sprite = null;
		if(udata.avatar!=null)
		UAvatar.GetComponent<Image>().sprite = Sprite.Create( udata.avatar, new Rect( 0, 0,(float) udata.avatar.width, (float)udata.avatar.height ), new Vector2( 0.5F, 0.5F ) );


		}
		catch{
			Debug.Log("have no variable in SetData");
		}
	}


	public void ChangeScoreValue(long score)
	{
		UScore.text =  score.ToString();
	}
}
