/*
 * Shows the level sprite supplied by LanguageManager on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCanvas : MonoBehaviour
{
    public Image levelImage;

    void Start()
    {
        levelImage.sprite = LanguageManager.current.levelImage;
    }
}
