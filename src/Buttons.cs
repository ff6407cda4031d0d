/*
 * Plain serializable containers that group scene UI references, so a component can expose each
 * group as one foldable field in the Unity Inspector and assign it in the editor. None of them has
 * methods or logic; the code that shows, hides or swaps these objects and sprites works on them
 * from elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Serializable lets Unity save and show this nested class inside a MonoBehaviour's fields.
/// </summary>
[Serializable]
public class _CONTINUE_WIN
{
    public Image continue_image;
    public Text continue_count;

    public GameObject continue_pay;
    public GameObject continue_big;
    public GameObject continue_no;
    public GameObject continue_no_big;
    public GameObject continue_rewarded_video;
}

[Serializable]
public class MainMenu
{
    public GameObject main;
    public GameObject play;
    public GameObject noAds;
    public GameObject shop;
    public GameObject share;
    public GameObject leaderboard;
    public GameObject achivements;
    public GameObject rateus;
}

[Serializable]
public class GOMenu
{
    public GameObject main;
    public GameObject play;
    public GameObject share;
    public GameObject rate;

    public Image score;
    public Image world_score;

    public Text best_score_text;
    public Text world_score_text;
}

/// <summary>
/// Window of secondary buttons, where several actions have a normal and a big object, plus the
/// credits and version texts.
/// </summary>
[Serializable]
public class AdditionalWindow
{
    public GameObject main;
    public GameObject logo;
    public GameObject mail;
    public GameObject like;
    public GameObject share;
    public GameObject play;
    public GameObject rate;
    public GameObject rateBig;
    public GameObject shop;
    public GameObject shopBig;
    public GameObject shopTv;
    public GameObject restore;
    public GameObject restoreBig;

    /// <summary>
    /// Music and sound toggles each carry their own on and off sprite set.
    /// </summary>
    public SwitchebleSpriteButtons music;
    public SwitchebleSpriteButtons sound;
    public Text credits;
    public Text version;
}

/// <summary>
/// Four sprites, the on and off states each in normal and pressed form, kept next to the Button
/// they belong to.
/// </summary>
[Serializable]
public class SwitchebleSpriteButtons
{
    public Sprite soundOnNormal;
    public Sprite soundOnPressed;
    public Sprite soundOffNormal;
    public Sprite soundOffPressed;
    public Button _button;
}

[Serializable]
public class SaveProgress
{
    public GameObject main;

    public GameObject pay;
    public GameObject pay_big;
    public GameObject no;
    public GameObject no_big;
    public GameObject rewarded;
    public GameObject ok;

    /// <summary>
    /// Level-complete group held inside the save-progress panel.
    /// </summary>
    public GameObject lvCompleteMain;
    public Image textImg;
    public Image lvComplete1Img;
    public Image lvComplete2Img;
}
