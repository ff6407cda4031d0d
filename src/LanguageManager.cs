/*
 * Chooses one display language at startup and stores that language's font, label sprites and text
 * in public fields that other scripts read through the static current reference. Awake makes the
 * first instance persistent, reads the device language name from Unity, lets forced entries
 * override it, then calls one private setter through a switch. Each setter loads assets from
 * Resources paths carrying a language suffix and assigns the string fields and rows of eventText.
 * In the shown code the setters run only from Awake, so readers should access the content after
 * this Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour placed in a scene; each field the chosen setter assigns replaces whatever value
/// was set in the Inspector.
/// </summary>
public class LanguageManager : MonoBehaviour {

	//reference to self
	public static LanguageManager current;

	//Current system language
	public string sysLanguage;
	/// <summary>
	/// Inspector-set overrides. Awake checks every entry in array order, and each one whose force
	/// flag is set replaces sysLanguage, so when several are set the last one wins.
	/// </summary>
	public  SysLanguage[] forceLanguage;
	/// <summary>
	/// Assigned by the selected setter with Resources.Load cast through as, which leaves null if
	/// the asset at the path is missing or is not a Font.
	/// </summary>
	public  Font mainFont;

	/// <summary>
	/// The three sprite arrays come from Resources.LoadAll, which returns every sprite found at the
	/// path, such as each slice of one sprite sheet, and an empty array when there are none.
	/// </summary>
	public Sprite[] noAds;
	public Sprite[] restoreIAPS;
	public Sprite[] howToPlay;
	/// <summary>
	/// The single sprites below come from Resources.Load&lt;Sprite&gt;, which returns null when no
	/// sprite exists at the path.
	/// </summary>
	public Sprite continueImage;
	public Sprite levelImage;
	public Sprite saveProgressImage;
	public Sprite mainLogo;

	//The Main game's game text in another language link text in the unity editor
	public Sprite GOmainWinBestText;
	public Sprite GOmainWorldBestText;

	//The level completed text
	public Sprite LevelCompleteText1;
	public Sprite LevelCompleteText2;

	//The New best score text
	public Sprite NewBestScoreText1;
	public Sprite NewBestScoreText2;

	//Daily reward count text
	public string dailyReward;

	//Rate us main Menu
	public string rateMainText;

	//Rate us main menu when user don't like it
	public string rateNoText;

	//Rate us main menu when user likes it
	public string rateYesText;

	//Share our score text (can space between the coma)
	public string shareText1;

	//Share our score text (can't leave a space between the coma)
	public string shareText2;

	//Intro scene elements
	public string IntroLoadingText;
	public string IntroSkipText;

	/// <summary>
	/// Fixed table of eight rows by three columns, allocated once at construction and overwritten
	/// cell by cell by the setters. Setters fill rows 0 to 3 and 5 to 7. string.Empty marks a
	/// column that a row does not use, and any cell no setter writes keeps the null it was created
	/// with.
	/// </summary>
	public string[,] eventText = new string[8,3];

	/// <summary>
	/// Notification strings begin with emoji. Here and in other fields, \n splits the text into
	/// lines when it is shown in a Unity text component.
	/// </summary>
	public string notificationReminderText;
	public string notificationReminderButtonText;
	public string notificationFreeGiftText;
	public string notificationFreeGiftTextDay;
	public string notificationDailyRewardText;
	public string notificationDailyRewardTextDay;




	//Setup singleton and set the language when the game start.
	void Awake()
	{
		//If there is no instance of languageManager, create one
		if (current == null)
		{
			// The first instance to run Awake becomes the one reachable through current.
			current = this;
			// Marking the object persistent keeps current valid after the scene that loaded it is
			// unloaded. DontDestroyOnLoad acts on root GameObjects, so this component should sit
			// on one.
			DontDestroyOnLoad(gameObject);

		}
		else
		{
			//else if an instance of languagemanager
			//already exists, destroy this instance this gameObject
			Destroy(gameObject);
		}


		//Set system language form unity
		sysLanguage = Application.systemLanguage.ToString();
		//Change the system language to the one you specified in forceLanguage
		for (int i = 0; i < forceLanguage.GetLength(0); i++)
		{

			// Example: with entries German (force off), French (force on) and Italian (force on),
			// sysLanguage ends as Italian because each later match overwrites the earlier one.
			// With no entry forced, it keeps the device value, such as English.
			if (forceLanguage[i].force)
			{
				sysLanguage = forceLanguage[i].sysLanguage;
			}
		}


		//Switch sys language
		switch (sysLanguage)
		{
		// Cases compare against names produced by SystemLanguage.ToString, or against the forced
		// string verbatim. Matching is exact and case-sensitive, so "russian" would fall to the
		// default case.
		case "Russian":
			SetRussian ();
			break;
		case "English":
			SetEnglish ();
			break;
		case "Spanish":
			SetSpain ();
			break;
		case "German":
			SetGerman ();
			break;
		case "French":
			SetFrench ();
			break;
		case "Portuguese":
			SetPortuguese ();
			break;
		case "Italian":
			SetItalian ();
			break;
		// Both Chinese variants share one setter.
		case "ChineseSimplified":
			SetChinese ();
			break;
		case "ChineseTraditional":
			SetChinese ();
			break;
		// Unknown is the enum value Unity reports when it cannot tell the device language. It and
		// every unmatched name, including forced ones, load English.
		case "Unknown":
			SetEnglish ();
			break;
		default:
			SetEnglish ();
			break;
		}//Value of System language



	}//Awake


	//Get the current language
	public string GetLanguage(){
		// Returns the resolved name rather than the language of the loaded content. A forced or
		// device name without its own case, such as Japanese, is returned as is, even though
		// English assets were loaded.
		return sysLanguage;
	}




	//Set Russian as the language
	void SetRussian(){
		
		// The Russian, German, French, Spanish, Italian and Portuguese setters all load the font
		// at Fonts/RusDoich; only English uses Fonts/Eng.
		mainFont = Resources.Load ("Fonts/RusDoich") as Font;

		noAds = Resources.LoadAll<Sprite>("label/remove_ads_EN");
		// Label paths are the label folder plus a base name and a language suffix. The seven
		// language setters all write the same set of sprite fields, so whichever one Awake calls
		// decides all of them.
		restoreIAPS = Resources.LoadAll<Sprite>("label/restore_iaps_RU");
		howToPlay = Resources.LoadAll<Sprite>("label/how_to_play_RU");
		continueImage = Resources.Load<Sprite>("label/continue_RU");
		levelImage = Resources.Load<Sprite>("label/level_RU");
		saveProgressImage = Resources.Load<Sprite>("label/save_progress_RU");
		mainLogo = Resources.Load<Sprite>("label/logo_RU");

		GOmainWinBestText = Resources.Load<Sprite> ("label/best_gamover_RU");
		GOmainWorldBestText = Resources.Load<Sprite> ("label/world_gamover_RU");

		LevelCompleteText2 = Resources.Load<Sprite> ("label/complete_complete_RU");
		LevelCompleteText1 = Resources.Load<Sprite> ("label/level_complete_RU");

		NewBestScoreText1 = Resources.Load<Sprite> ("label/new_best_score1_RU");
		NewBestScoreText2 = Resources.Load<Sprite> ("label/new_best_score2_RU");

		//Event texts
		eventText[0,0] = "Бесплатные монеты";
		eventText[0,1] = string.Empty;
		eventText[0,2] = string.Empty;

		// Column 0 ends with a space and column 1 starts with one, so a number placed between them
		// stays separated on both sides.
		eventText[1,0] = "Всего " ;
		eventText[1,1] = " монет до подарка" ;
		eventText[1,2] = "Выиграй приз";

		// Rows 2, 3, 6 and 7 leave column 1 empty and put a standalone label in column 2.
		eventText[2,0] = "Бесплатный подарок через " ;
		eventText[2,1] = string.Empty ;
		eventText[2,2] = "Бесплатный подарок";

		eventText[3,0] = "Ежедневный подарок через " ;
		eventText[3,1] = string.Empty ;
		eventText[3,2] = "Ежедневный подарок";

		// The \n in row 5 splits the Russian label onto two lines.
		eventText[5,0] = "Пропустить уровень\nи сохранить" ;
		eventText[5,1] = string.Empty ;
		eventText[5,2] = string.Empty;

		eventText[6,0] = "Следующий подарок " ;
		eventText[6,1] = string.Empty ;
		eventText[6,2] = "Бесплатный подарок";

		eventText[7,0] = "Ежедневный подарок через " ;
		eventText[7,1] = string.Empty ;
		eventText[7,2] = "Ежедневный подарок";





		//The daily reward text
		dailyReward = "дней в игре!";

		//Rate us text
		rateMainText = "Нравится игра?";

		// The spaces next to each \n stay in the displayed text, at the ends and starts of lines.
		rateNoText = "Напишите нам \n что не так \n и мы поправим.";
		rateYesText = "Поставите игре \n звездочек?";

		// shareText1 ends with a space and shareText2 begins with one, so a score joined between
		// them, as in shareText1 + 120 + shareText2, reads with single spaces around the number.
		shareText1 = "Мой рекорд ";
		shareText2 = " Поверьте, это очень много! #ZCMC @ixrizo @dorverel ";

		//Intro scene texts and notifications
		IntroLoadingText = "Загрузка...";
		IntroSkipText = "Нажмите чтобы пропустить";
		// Each notification text has a follow-up variant in the field whose name ends in Day, for
		// both the free gift and the daily reward. All four strings start with emoji.
		notificationFreeGiftText = "🐱🎁💰😉Заходи и забери бесплатный приз! Куча монет пылится зря!";
		notificationFreeGiftTextDay = "😿🎁💰Ты не хочешь забрать бесплатный подарок? Отдадим кому-нибудь еще.";
		notificationDailyRewardText = "🎁🐱💰😉Заходи и забери ежедневную награду!";
		notificationDailyRewardTextDay = "🎁🎁😿Ты не хочешь забрать ежедневную награду? Котя плачет - хнык.";
		notificationReminderText = "Напомнить когда будет \n готов следующий подарок?";
		notificationReminderButtonText = "Спросить \n позднее";
		
	}//SetRussian



	//Set English as the language
	void SetEnglish(){

		// English is also the target of the Unknown and default cases, so these paths and strings
		// are the fallback for any unlisted language.
		mainFont = Resources.Load ("Fonts/Eng") as Font;

		noAds = Resources.LoadAll<Sprite>("label/remove_ads_EN");
		restoreIAPS = Resources.LoadAll<Sprite>("label/restore_iaps_EN");
		howToPlay = Resources.LoadAll<Sprite>("label/how_to_play_EN");
		continueImage = Resources.Load<Sprite>("label/continue_EN");
		levelImage = Resources.Load<Sprite>("label/level_EN");
		saveProgressImage = Resources.Load<Sprite>("label/save_progress_EN");
		mainLogo = Resources.Load<Sprite>("label/logo_EN");

		GOmainWinBestText = Resources.Load<Sprite> ("label/best_gamover_EN");
		GOmainWorldBestText = Resources.Load<Sprite> ("label/world_gamover_EN");

		LevelCompleteText2 = Resources.Load<Sprite> ("label/complete_complete_EN");
		LevelCompleteText1 = Resources.Load<Sprite> ("label/level_complete_EN");

		NewBestScoreText1 = Resources.Load<Sprite> ("label/new_best_score1_EN");
		NewBestScoreText2 = Resources.Load<Sprite> ("label/new_best_score2_EN");

		//Event texts
		eventText[0,0] = "Earn coins";
		eventText[0,1] = string.Empty;
		eventText[0,2] = string.Empty;

		// In English, row 1 with 40 placed between its fragments reads "Only 40 coins to go!".
		eventText[1,0] = "Only " ;
		eventText[1,1] = " coins to go!" ;
		eventText[1,2] = "Win a prize";

		// Rows 2 and 6 carry identical English text, and row 7 repeats row 3 except that row 3
		// breaks the line after "reward".
		eventText[2,0] = "Next free gift " ;
		eventText[2,1] = string.Empty ;
		eventText[2,2] = "Free gift";

		eventText[3,0] = "Next daily reward\nafter " ;
		eventText[3,1] = string.Empty ;
		eventText[3,2] = "Get daily reward";

		eventText[5,0] = "Skip level\nand save" ;
		eventText[5,1] = string.Empty ;
		eventText[5,2] = string.Empty;

		eventText[6,0] = "Next free gift " ;
		eventText[6,1] = string.Empty ;
		eventText[6,2] = "Free gift";

		eventText[7,0] = "Next daily reward after " ;
		eventText[7,1] = string.Empty ;
		eventText[7,2] = "Get daily reward";





		//The daily reward text
		dailyReward = "Days in a row!";

		//Rate us text
		rateMainText = "Enjoying \n the Game?";

		rateNoText = "Would \n you mind \n giving us some \n feedback?";
		rateYesText = "Please rate us!";

		shareText1 = "I just scored ";
		shareText2 = " in #ZCMC bet you can't beat me! @ixrizo @dorverel ";

		//Intro scene texts and notifications
		IntroLoadingText = "Loading...";
		IntroSkipText = "Tap to skip";
		notificationFreeGiftText = "🐱🎁💰😉Your Free Gift is here!";
		notificationFreeGiftTextDay = "😿🎁💰You don't want your Free Gift?";
		notificationDailyRewardText = "🎁🐱💰😉Collect your Daily Reward!";
		notificationDailyRewardTextDay = "🎁🎁😿You don't want your daily reward?";
		// The reminder prompt and its button text each use \n for a two-line layout.
		notificationReminderText = "Receive reminder\nwhen gift is ready?";
		notificationReminderButtonText = "Ask me\nlater";
	}//SetEnglish



	//Set German as the language
	void SetGerman(){

		// German uses the same font path as Russian, with DE-suffixed label paths.
		mainFont = Resources.Load ("Fonts/RusDoich") as Font;

		noAds = Resources.LoadAll<Sprite>("label/remove_ads_DE");
		restoreIAPS = Resources.LoadAll<Sprite>("label/restore_iaps_DE");
		howToPlay = Resources.LoadAll<Sprite>("label/how_to_play_DE");
		continueImage = Resources.Load<Sprite>("label/continue_DE");
		levelImage = Resources.Load<Sprite>("label/level_DE");
		saveProgressImage = Resources.Load<Sprite>("label/save_progress_DE");
		mainLogo = Resources.Load<Sprite>("label/logo_DE");

		GOmainWinBestText = Resources.Load<Sprite> ("label/best_gamover_DE");
		GOmainWorldBestText = Resources.Load<Sprite> ("label/world_gamover_DE");

		LevelCompleteText2 = Resources.Load<Sprite> ("label/complete_complete_DE");
		LevelCompleteText1 = Resources.Load<Sprite> ("label/level_complete_DE");

		NewBestScoreText1 = Resources.Load<Sprite> ("label/new_best_score1_DE");
		NewBestScoreText2 = Resources.Load<Sprite> ("label/new_best_score2_DE");

		//Event texts
		eventText[0,0] = "Verdiene Münzen";
		eventText[0,1] = string.Empty;
		eventText[0,2] = string.Empty;

		eventText[1,0] = "Only " ;
		eventText[1,1] = " coins to go!" ;
		eventText[1,2] = "Gewinne einen Preis";

		// German rows 2 and 6 repeat the same wording; row 3 differs from row 7 only by its line
		// break.
		eventText[2,0] = "Nächstes freies Geschenk " ;
		eventText[2,1] = string.Empty ;
		eventText[2,2] = "Kostenloses Geschenk";

		eventText[3,0] = "Nächste tägliche\nBelohnung nach " ;
		eventText[3,1] = string.Empty ;
		eventText[3,2] = "Erhalte tägliche Belohnungen";

		// Unlike the Russian and English versions, the German row 5 text has no line break.
		eventText[5,0] = "Überspringe Level" ;
		eventText[5,1] = string.Empty ;
		eventText[5,2] = string.Empty;

		eventText[6,0] = "Nächstes freies Geschenk " ;
		eventText[6,1] = string.Empty ;
		eventText[6,2] = "Kostenloses Geschenk";

		eventText[7,0] = "Nächste tägliche Belohnung nach " ;
		eventText[7,1] = string.Empty ;
		eventText[7,2] = "Erhalte tägliche Belohnungen";





		//The daily reward text
		dailyReward = "Tage hintereinander!";

		//Rate us text
		rateMainText = "Enjoying \n the Game?";
		
		rateNoText = "Would \n you mind \n giving us some \n feedback?";
		rateYesText = "Please rate us!";
		
		shareText1 = "I just scored ";
		shareText2 = " in #ZCMC bet you can't beat me! @ixrizo @dorverel ";

		//Intro scene texts and notifications
		IntroLoadingText = "Ladet...";
		IntroSkipText = "Tippe zu überspringen";
		notificationFreeGiftText = "🐱🎁💰😉Dein kostenloses Geschenk ist da!";
		notificationFreeGiftTextDay = "😿🎁💰Willst du dein freies Geschenk nicht?";
		notificationDailyRewardText = "🎁🐱💰😉Sammle deine tägliche Belohnung!";
		notificationDailyRewardTextDay = "🎁🎁😿Willst du nicht deine tägliche Belohnung?";
		// This reminder text spans three lines through two \n breaks.
		notificationReminderText = "Willst du daran erinnert werden,\nwenn das nächste kostenlose\nGeschenk bereit ist?";
		notificationReminderButtonText = "Später noch einmal fragen";


	}//SetGerman



	//Set French as the language
	void SetFrench(){

		// French also loads the shared Fonts/RusDoich font, with FR-suffixed label paths.
		mainFont = Resources.Load ("Fonts/RusDoich") as Font;

		noAds = Resources.LoadAll<Sprite>("label/remove_ads_FR");
		restoreIAPS = Resources.LoadAll<Sprite>("label/restore_iaps_FR");
		howToPlay = Resources.LoadAll<Sprite>("label/how_to_play_FR");
		continueImage = Resources.Load<Sprite>("label/continue_FR");
		levelImage = Resources.Load<Sprite>("label/level_FR");
		saveProgressImage = Resources.Load<Sprite>("label/save_progress_FR");
		mainLogo = Resources.Load<Sprite>("label/logo_FR");

		GOmainWinBestText = Resources.Load<Sprite> ("label/best_gamover_FR");
		GOmainWorldBestText = Resources.Load<Sprite> ("label/world_gamover_FR");

		LevelCompleteText2 = Resources.Load<Sprite> ("label/complete_complete_FR");
		LevelCompleteText1 = Resources.Load<Sprite> ("label/level_complete_FR");

		NewBestScoreText1 = Resources.Load<Sprite> ("label/new_best_score1_FR");
		NewBestScoreText2 = Resources.Load<Sprite> ("label/new_best_score2_FR");

		//Event texts
		eventText[0,0] = "Gagnez des pièces";
		eventText[0,1] = string.Empty;
		eventText[0,2] = string.Empty;

		eventText[1,0] = "Only " ;
		eventText[1,1] = " coins to go!" ;
		eventText[1,2] = "Gagnez un prix";

		// French rows 2 and 6 are identical, as are rows 3 and 7 apart from the \n.
		eventText[2,0] = "Prochain cadeaux gratuits " ;
		eventText[2,1] = string.Empty ;
		eventText[2,2] = "Cadeaux gratuits";

		eventText[3,0] = "Prochaine récompense\nquotidienne dans " ;
		eventText[3,1] = string.Empty ;
		eventText[3,2] = "Obtenez des récompenses quotidiennes";

		eventText[5,0] = "Passez ce niveau" ;
		eventText[5,1] = string.Empty ;
		eventText[5,2] = string.Empty;

		eventText[6,0] = "Prochain cadeaux gratuits " ;
		eventText[6,1] = string.Empty ;
		eventText[6,2] = "Cadeaux gratuits";

		eventText[7,0] = "Prochaine récompense quotidienne dans " ;
		eventText[7,1] = string.Empty ;
		eventText[7,2] = "Obtenez des récompenses quotidiennes";





		//The daily reward text
		dailyReward = "jours d'affilée!";

		//Rate us text
		rateMainText = "Enjoying \n the Game?";
		
		rateNoText = "Would \n you mind \n giving us some \n feedback?";
		rateYesText = "Please rate us!";
		
		shareText1 = "I just scored ";
		shareText2 = " in #ZCMC bet you can't beat me! @ixrizo @dorverel ";

		//Intro scene texts and notifications
		IntroLoadingText = "Chargement...";
		IntroSkipText = "Cliquez pour passer";
		notificationFreeGiftText = "🐱🎁💰😉Votre cadeau bonus ici !";
		notificationFreeGiftTextDay = "😿🎁💰Vous ne voulez pas votre cadeau ?";
		notificationDailyRewardText = "🎁🐱💰😉Prenez votre récompense quotidienne !";
		notificationDailyRewardTextDay = "🎁🎁😿Vous ne voulez pas votre récompense quotidienne ?";
		// Three lines, split by two \n breaks.
		notificationReminderText = "Voulez-vous que l'on vous\nrappelle quand votre\ncadeau sera prêt ?";
		notificationReminderButtonText = "Demander plus tard";

	}//SetFrench



	//Set Spanish as the language
	void SetSpain(){

		// Spanish uses the shared Fonts/RusDoich font and ES-suffixed label paths.
		mainFont = Resources.Load ("Fonts/RusDoich") as Font;

		noAds = Resources.LoadAll<Sprite>("label/remove_ads_ES");
		restoreIAPS = Resources.LoadAll<Sprite>("label/restore_iaps_ES");
		howToPlay = Resources.LoadAll<Sprite>("label/how_to_play_ES");
		continueImage = Resources.Load<Sprite>("label/continue_ES");
		levelImage = Resources.Load<Sprite>("label/level_ES");
		saveProgressImage = Resources.Load<Sprite>("label/save_progress_ES");
		mainLogo = Resources.Load<Sprite>("label/logo_ES");

		GOmainWinBestText = Resources.Load<Sprite> ("label/best_gamover_ES");
		GOmainWorldBestText = Resources.Load<Sprite> ("label/world_gamover_ES");

		LevelCompleteText2 = Resources.Load<Sprite> ("label/complete_complete_ES");
		LevelCompleteText1 = Resources.Load<Sprite> ("label/level_complete_ES");

		NewBestScoreText1 = Resources.Load<Sprite> ("label/new_best_score1_EN");
		NewBestScoreText2 = Resources.Load<Sprite> ("label/new_best_score2_EN");

		//Event texts
		eventText[0,0] = "Gana monedas";
		eventText[0,1] = string.Empty;
		eventText[0,2] = string.Empty;

		eventText[1,0] = "Only " ;
		eventText[1,1] = " coins to go!" ;
		eventText[1,2] = "Gana un premio";

		// The spaces around \n leave a trailing and a leading space on the two lines. Rows 2 and 6
		// differ only by that break, as do rows 3 and 7.
		eventText[2,0] = "Próximo regalo \n gratuito en " ;
		eventText[2,1] = string.Empty ;
		eventText[2,2] = "Regalo gratis";

		eventText[3,0] = "Tu próxima recompensa \n diaria después de " ;
		eventText[3,1] = string.Empty ;
		eventText[3,2] = "Consigue tu \n recompensa del día";

		eventText[5,0] = "Sáltate el nivel" ;
		eventText[5,1] = string.Empty ;
		eventText[5,2] = string.Empty;
		
		eventText[6,0] = "Próximo regalo gratuito en " ;
		eventText[6,1] = string.Empty ;
		eventText[6,2] = "Regalo gratis";
		
		eventText[7,0] = "Tu próxima recompensa diaria después de " ;
		eventText[7,1] = string.Empty ;
		eventText[7,2] = "Consigue tu \n recompensa del día";





		//The daily reward text
		dailyReward = "días seguidos";

		//Rate us text
		rateMainText = "Enjoying \n the Game?";
		
		rateNoText = "Would \n you mind \n giving us some \n feedback?";
		rateYesText = "Please rate us!";
		
		shareText1 = "I just scored ";
		shareText2 = " in #ZCMC bet you can't beat me! @ixrizo @dorverel ";

		//Intro scene texts and notifications
		IntroLoadingText = "Cargando ....";
		IntroSkipText = "Toca para saltar el nivel";
		notificationFreeGiftText = "🐱🎁💰😉¡Tu regalo gratis ha llegado!";
		notificationFreeGiftTextDay = "😿🎁💰¿No quieres tu regalo gratis?";
		notificationDailyRewardText = "🎁🐱💰😉¡Recoge tu recompensa diaria!";
		notificationDailyRewardTextDay = "🎁🎁😿¿No quieres tu recompensa diaria?";
		// The Spanish reminder splits into three lines.
		notificationReminderText = "¿Quieres que te recordemos \n cuando esté listo \n tu próximo regalo gratuito?";
		notificationReminderButtonText = "Pregunta después otra vez";

	}//SetSpain



	//Set Italian as the language
	void SetItalian(){

		// Italian also loads the shared font path, with IT-suffixed label paths.
		mainFont = Resources.Load ("Fonts/RusDoich") as Font;

		noAds = Resources.LoadAll<Sprite>("label/remove_ads_IT");
		restoreIAPS = Resources.LoadAll<Sprite>("label/restore_iaps_IT");
		howToPlay = Resources.LoadAll<Sprite>("label/how_to_play_IT");
		continueImage = Resources.Load<Sprite>("label/continue_IT");
		levelImage = Resources.Load<Sprite>("label/level_IT");
		saveProgressImage = Resources.Load<Sprite>("label/save_progress_IT");
		mainLogo = Resources.Load<Sprite>("label/logo_IT");

		GOmainWinBestText = Resources.Load<Sprite> ("label/best_gamover_IT");
		GOmainWorldBestText = Resources.Load<Sprite> ("label/world_gamover_IT");

		LevelCompleteText2 = Resources.Load<Sprite> ("label/complete_complete_IT");
		LevelCompleteText1 = Resources.Load<Sprite> ("label/level_complete_IT");

		NewBestScoreText1 = Resources.Load<Sprite> ("label/new_best_score1_IT");
		NewBestScoreText2 = Resources.Load<Sprite> ("label/new_best_score2_IT");

		//Event texts
		eventText[0,0] = "Vinci le monete";
		eventText[0,1] = string.Empty;
		eventText[0,2] = string.Empty;

		eventText[1,0] = "Only " ;
		eventText[1,1] = " coins to go!" ;
		eventText[1,2] = "Vinci un premio";

		// Italian rows 2 and 6, and rows 3 and 7, match exactly, with no line breaks.
		eventText[2,0] = "Prossimo regalo gratis in " ;
		eventText[2,1] = string.Empty ;
		eventText[2,2] = "Regalo gratuito";

		eventText[3,0] = "Prossima ricompensa giornaliera tra " ;
		eventText[3,1] = string.Empty ;
		eventText[3,2] = "Ottieni ricompense quotidiane";

		eventText[5,0] = "Supera il livello" ;
		eventText[5,1] = string.Empty ;
		eventText[5,2] = string.Empty;
		
		eventText[6,0] = "Prossimo regalo gratis in " ;
		eventText[6,1] = string.Empty ;
		eventText[6,2] = "Regalo gratuito";
		
		eventText[7,0] = "Prossima ricompensa giornaliera tra " ;
		eventText[7,1] = string.Empty ;
		eventText[7,2] = "Ottieni ricompense quotidiane";





		//The daily reward text
		dailyReward = "giorni consecutivi";

		//Rate us text
		rateMainText = "Enjoying \n the Game?";
		
		rateNoText = "Would \n you mind \n giving us some \n feedback?";
		rateYesText = "Please rate us!";
		
		shareText1 = "I just scored ";
		shareText2 = " in #ZCMC bet you can't beat me! @ixrizo @dorverel ";

		//Intro scene texts and notifications
		IntroLoadingText = "Caricamento...";
		IntroSkipText = "Tocca per saltare il livello";
		notificationFreeGiftText = "🐱🎁💰😉Il tuo regalo è arrivato!";
		notificationFreeGiftTextDay = "😿🎁💰Non vuoi accettare il tuo regalo?";
		notificationDailyRewardText = "🎁🐱💰😉Riscatta il tuo premio giornaliero!";
		notificationDailyRewardTextDay = "🎁🎁😿Non vuoi accettare il tuo regalo?";
		// Three lines, split by two \n breaks.
		notificationReminderText = "Desideri essere informato\nquando è disponibile\nil prossimo regalo?";
		notificationReminderButtonText = "Chiedimelo pi tardi";
	}//SetItalian



	//Set Portuguese as the language
	void SetPortuguese(){

		// Portuguese loads the shared font, and its label paths use the BR suffix rather than a PT
		// one.
		mainFont = Resources.Load ("Fonts/RusDoich") as Font;

		noAds = Resources.LoadAll<Sprite>("label/remove_ads_BR");
		restoreIAPS = Resources.LoadAll<Sprite>("label/restore_iaps_BR");
		howToPlay = Resources.LoadAll<Sprite>("label/how_to_play_BR");
		continueImage = Resources.Load<Sprite>("label/continue_BR");
		levelImage = Resources.Load<Sprite>("label/level_BR");
		saveProgressImage = Resources.Load<Sprite>("label/save_progress_BR");
		mainLogo = Resources.Load<Sprite>("label/logo_BR");

		GOmainWinBestText = Resources.Load<Sprite> ("label/best_gamover_BR");
		GOmainWorldBestText = Resources.Load<Sprite> ("label/world_gamover_BR");

		LevelCompleteText2 = Resources.Load<Sprite> ("label/complete_complete_BR");
		LevelCompleteText1 = Resources.Load<Sprite> ("label/level_complete_BR");

		NewBestScoreText1 = Resources.Load<Sprite> ("label/new_best_score1_BR");
		NewBestScoreText2 = Resources.Load<Sprite> ("label/new_best_score2_BR");

		//Event texts
		eventText[0,0] = "Ganhe moedas";
		eventText[0,1] = string.Empty;
		eventText[0,2] = string.Empty;

		eventText[1,0] = "Only " ;
		eventText[1,1] = " coins to go!" ;
		eventText[1,2] = "Ganhe um prêmio";

		// Rows 2 and 6, and rows 3 and 7, are identical here as well.
		eventText[2,0] = "Próximo presente grátis em " ;
		eventText[2,1] = string.Empty ;
		eventText[2,2] = "Presente grátis";

		eventText[3,0] = "Sua próxima recompensa diária em " ;
		eventText[3,1] = string.Empty ;
		eventText[3,2] = "Pegue sua recompensa do dia";

		eventText[5,0] = "Passe um nível" ;
		eventText[5,1] = string.Empty ;
		eventText[5,2] = string.Empty;
		
		eventText[6,0] = "Próximo presente grátis em " ;
		eventText[6,1] = string.Empty ;
		eventText[6,2] = "Presente grátis";
		
		eventText[7,0] = "Sua próxima recompensa diária em " ;
		eventText[7,1] = string.Empty ;
		eventText[7,2] = "Pegue sua recompensa do dia";





		//The daily reward text
		dailyReward = "dias na fileira!";

		//Rate us text
		rateMainText = "Enjoying \n the Game?";
		
		rateNoText = "Would \n you mind \n giving us some \n feedback?";
		rateYesText = "Please rate us!";
		
		shareText1 = "I just scored ";
		shareText2 = " in #ZCMC bet you can't beat me! @ixrizo @dorverel ";

		//Intro scene texts and notifications
		IntroLoadingText = "Carregando...";
		IntroSkipText = "Toque para pular de nível";
		notificationFreeGiftText = "🐱🎁💰😉O seu prêmio está aqui!";
		notificationFreeGiftTextDay = "😿🎁💰Não quer mais o seu prêmio grátis?";
		notificationDailyRewardText = "🎁🐱💰😉Recolha a sua recompensa diária.";
		notificationDailyRewardTextDay = "🎁🎁😿Não quer mais o seu prêmio diário grátis?";
		// The Portuguese reminder spans three lines.
		notificationReminderText = "Você quer ser lembrado\nquando o próximo prêmio\ngrátis estará disponível?";
		notificationReminderButtonText = "Me pergunte depois";
		
	}//SetPortuguese

	/// <summary>
	/// Reached from both Chinese cases of the switch in Awake.
	/// </summary>
	void SetChinese()
	{
		
	}
}//LanguageManager
