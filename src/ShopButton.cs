/*
 * Each time this object is enabled and the current character differs from the one shown last, it
 * loads that character's head sprite into img. The old sprite is unloaded first; the -1 start
 * value forces a load on the first enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButton : MonoBehaviour {


	public static ShopButton current;

	public Image img;
	int currentChar;
	int lastChar = -1;
	bool fistStart=true;


	void Awake()
	{
		current = this;
	}









	void OnEnable () {

		if (!fistStart) {
			lastChar = currentChar;
		}

		currentChar = Characters.current.GetCurrentChar ();
        if (lastChar != currentChar)
        {
			fistStart = false;

			Resources.UnloadAsset (img.sprite);
			img.sprite = Resources.Load<Sprite> (Characters.current.GetHeadPath (currentChar));
			img.SetNativeSize ();
        }
	
	}
}
