/*
 * Tracks how many whole days have passed since the game first stored a checkpoint, using a single
 * object kept alive across scene loads. Start loads that checkpoint from PlayerPrefs or creates it
 * there. The count is recomputed at start, on every active-scene change, and whenever other code
 * calls CalculateDaysInGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DayInGame : MonoBehaviour 
{
    public static DayInGame current;
    public static int FullDayInGame = 0;   
    public System.DateTime FullDayInGameTimeCheckPoint;       
        
    void Awake () 
    {
        // The first instance becomes the shared one, and any later copy destroys itself.
        if(current == null)
        {
            current = this;
            DontDestroyOnLoad(gameObject);
        }else
        {
            Destroy(gameObject);
        }       
    }
	
    void Start ()
    {
        if(PlayerPrefs.HasKey ("FullDayInGameTimeCheckPoint")) 
        {
            FullDayInGameTimeCheckPoint = System.DateTime.FromBinary (System.Convert.ToInt64 (PlayerPrefs.GetString ("FullDayInGameTimeCheckPoint")));
        } else 
        {
            FullDayInGameTimeCheckPoint = System.DateTime.Now;
            // Stored as the DateTime binary form written out as a string, which matches the parse
            // above.
            PlayerPrefs.SetString ("FullDayInGameTimeCheckPoint", FullDayInGameTimeCheckPoint.ToBinary ().ToString ());
			PlayerPrefs.Save ();
        }
        CalculateDaysInGame();
    }
    
    public void CalculateDaysInGame()
    {
        // The cast truncates, so 2.9 days counts as 2.
        FullDayInGame = (int) (CheckTimer.current.GetDifference(FullDayInGameTimeCheckPoint).TotalDays);
    }
	
    void MyActiveSceneChanged(Scene previousScene, Scene newScene)
	{
		CalculateDaysInGame();
    }
    
    void OnEnable()
	{
		SceneManager.activeSceneChanged += MyActiveSceneChanged;
    }

	void OnDisable()
	{
		SceneManager.activeSceneChanged -= MyActiveSceneChanged;
	}

}
