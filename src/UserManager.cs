/*
 * Builds and animates a three-slot leaderboard ladder that shows the player among nearby scores.
 * Create starts a chain of one-second InvokeRepeating polls (local user, leaderboard scores, fake
 * data, readiness), where each step cancels its own poll and starts the next, ending with
 * showladder set true. The ladder is a window over pointer, a list of indices into userData that
 * runs from lowest score at index 0 to highest, with ladderPos naming the entry in slot 0.
 * AddScore climbs the player one entry at a time, GameOver rolls back to the saved start position,
 * and SaveValues makes the current position the new start. Showing and hiding go through the
 * Animator's integer "show" parameter once both showladder and ladderSeted are true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static UserManager current;
    /// <summary>
    /// When false, Create, LadderDisable, AddScore and LevelCompleteSaveEvent return at once.
    /// </summary>
    public bool activateLadder;
    public Texture2D avatarMy;
    public Texture2D avatarEmpty;

    /// <summary>
    /// Number of visible ladder slots; SetLadder fills ladder indices 0 to maxSpawn - 1.
    /// </summary>
    int maxSpawn = 3;

    /// <summary>
    /// Player's saved baseline rank and score; GameOver restores the ladder entry from it and
    /// SaveValues overwrites it.
    /// </summary>
    public UserData currentUserData = new UserData();

    //Animation
    Animator anim;

    //Sorting
    int ladderPos;
    /// <summary>
    /// Start copies of the window and player positions, taken when the ladder is built or saved and
    /// restored by GameOver; ladderPos is the pointer index shown in slot 0.
    /// </summary>
    int startLadderPos;
    /// <summary>
    /// Player's slot in the ladder, 0 to maxSpawn - 1.
    /// </summary>
    int currentUserDataPosInLadder;
    int currentUserDataStartPosInLadder;
    /// <summary>
    /// Player's index in pointer; the next higher entry is at +1 and the top is pointer.Count - 1.
    /// </summary>
    int currentUserDataPosInPointerArray;
    int currentUserDataStartPosInPointerArray;
    /// <summary>
    /// Index into userDataFake of the fake entry shown above the player once no real entry is left
    /// above.
    /// </summary>
    int fakePositionInArray;

    long playerScore;

    public List<UserData> userData;
    public List<UserData> userDataFake;

    public List<int> pointer;

    /// <summary>
    /// The same value is written to the Animator's "show" integer.
    /// </summary>
    int ladderIsActiveState = 0; //0 - null, 1 - show , 2 - hide

    //RepeatCounter
    int repeatCounter;
    /// <summary>
    /// After 20 failed polls the next call cancels every pending invoke and gives up.
    /// </summary>
    int maxRepeatCounter = 20;

    //Bools
    bool friendExist;
    bool ladderSeted;
    bool useFakeAtHi;
    /// <summary>
    /// Set when the player has passed every entry or fake; LevelCompleteSaveEvent then rebuilds
    /// through Create, and LadderEnable runs even with activateLadder off.
    /// </summary>
    public bool fetchNewDataOnNextCorutine;
    /// <summary>
    /// Gates SetLadder, AddScore, GameOver and the enable coroutine; only WaitBeforeShow sets it
    /// true.
    /// </summary>
    bool showladder = false;

    //Language
    string sysLanguage;

    private void Awake()
    {
        current = this;
    }

    void Start()
    {
        // The ladder animator is found by tag and may stay null; every use checks it.
        if (anim == null) {
            GameObject ladderObject = GameObject.FindGameObjectWithTag("Ladder");
            if (ladderObject != null)
            {
                anim = ladderObject.GetComponent<Animator>();
            }
        }

        sysLanguage = LanguageManager.current.sysLanguage;

        // Picks the player's default avatar by system language, with English as the fallback.
        switch (sysLanguage)
        {
            case "Russian":
                avatarMy = Resources.Load<Texture2D> ("me_RU");
                break;
            case "English":
                avatarMy = Resources.Load<Texture2D>("me_EN");
                break;
            default:
                avatarMy = Resources.Load<Texture2D>("me_EN");
                break;
        }
    }

    /// <summary>
    /// One counter shared by both polling steps; only Create and giving up reset it.
    /// </summary>
    void RepeatCounter()
    {
        if (repeatCounter < maxRepeatCounter)
        {
            repeatCounter += 1;
        }
        else
        {
            // CancelInvoke with no arguments stops all invokes on this component, ending the whole
            // polling chain.
            CancelInvoke();
            repeatCounter = 0;
        }
    }

    //Create
    public void Create()
    {
        if (GameCenter.current == null)
            return;

        if (!activateLadder)
            return;

        // Hide a visible ladder before rebuilding it.
        if (ladderIsActiveState == 1)
        {
            LadderDisable();
        }

        showladder = false;

        ladderSeted = false;
        useFakeAtHi = false;
        repeatCounter = 0;

        // First poll runs immediately, then once a second until LoadCurrentUserData cancels it.
        InvokeRepeating("LoadCurrentUserData", 0, 1);
    }

    void LoadCurrentUserData()
    {
        if (GameCenter.current.GetLocalUserDataLoaded())
        {
            // Stop this poll before starting the next so only one step of the chain runs at a
            // time.
            CancelInvoke();

            SetCurrentUserData();
            InvokeRepeating("GetScoreFromLeaderboard", 0, 1);
        }
        else
        {
            RepeatCounter();
        }
    }

    void SetCurrentUserData()
    {
        currentUserData = null;
        currentUserData = new UserData();
        currentUserData = GameCenter.current.GetCurrentUserData();
        // The score shown for the player is the local hiScore, not the one GameCenter returned.
        playerScore = GameManager.current.hiScore;
        currentUserData.value = playerScore;

        if (currentUserData.avatar == null)
        {
            currentUserData.avatar = avatarMy;
        }

        // An empty name gets a localized fallback so the ladder never shows a blank label.
        if (currentUserData.name == string.Empty)
        {
            switch (sysLanguage)
            {
                case "Russian":
                    currentUserData.name = "Я";
                    break;
                case "English":
                    currentUserData.name = "Me";
                    break;
                default:
                    currentUserData.name = "Me";
                    break;
            }
        }

        // Requests leaderboard scores around the player's rank and score; GetScoreFromLeaderboard
        // polls for the result.
        GameCenter.current.GetScoreFromLeaderboard(currentUserData.rank, currentUserData.value);
    }

    //Fill And Sort List
    void GetScoreFromLeaderboard()
    {
        showladder = false;

        if (GameCenter.current.GetScoreLeaderboardLoaded())
        {
            CancelInvoke();

            currentUserDataPosInLadder = 0;
            currentUserDataStartPosInLadder = 0;
            currentUserDataPosInPointerArray = 0;
            currentUserDataStartPosInPointerArray = 0;
            fakePositionInArray = 0;
            ladderPos = 0;
            startLadderPos = 0;

            pointer = new List<int>();
            // A new list, so the player entry added in ActivatePlayers does not go into the list
            // GameCenter returned.
            userData = new List<UserData>(GameCenter.current.GetUserDataList());

            if (userData.Count > 0)
            {
                Debug.Log("User Manager: friendExist = true ");
                friendExist = true;

                for (int i = 0; i < userData.Count; i++)
                {
                    if (userData[i].avatar == null)
                    {
                        userData[i].avatar = avatarEmpty;
                    }
                }

            }
            else if (userData.Count == 0)
            {
                Debug.Log("User Manager: friendExist = false ");
                
                friendExist = false;
                
                // With no friends the fake ladder is built around the player's own rank and score.
                FakeLadder.current.SetFakeLadder(currentUserData.rank, currentUserData.value, true);
            }
            InvokeRepeating("ActivatePlayers", 0, 1);
        }
        else
        {
            RepeatCounter();
        }
    }

    //Create And Sort all player in list by current score
    void ActivatePlayers()
    {
        // With friends, the fake data is not awaited here; WaitBeforeShow waits for it later.
        if (!friendExist && !FakeLadder.current.GetFakeDataReady())
            return;

        CancelInvoke();

        if (friendExist)
        {
            userDataFake = FakeLadder.current.GetFakeData();
        }
        else
        {
            userData = FakeLadder.current.GetFakeData();
        }

        //Create User and Add to List
        UserData userInList = new UserData();
        // The player is appended as the last entry, and pointer starts as the identity order
        // 0..Count-1.
        userData.Add(userInList);
        userData[userData.Count - 1].value = currentUserData.value;
        userData[userData.Count - 1].avatar = currentUserData.avatar;
        userData[userData.Count - 1].rank = currentUserData.rank;
        userData[userData.Count - 1].name = currentUserData.name;


        //Create pointer array [0,1,2,3]
        for (int i = 0; i < userData.Count; i++)
        {
            pointer.Add(i);
        }

        //Sort Current User
        for (int i = 0; i < pointer.Count; i++)
        {
            // The player is moved before the first entry it strictly beats. Example: scores 500,
            // 300, 100 plus player 200 give pointer [0,1,2,3]; at i = 2, Move(3, 2) gives
            // [0,1,3,2], the position is 4 - 1 - 2 = 1, and after the reversal below pointer is
            // [2,3,1,0] with the player at index 1. Ties leave the player below; if nothing is
            // beaten the player stays last and ends at index 0.
            if (currentUserData.value > userData[pointer[i]].value)
            {
                Move(pointer.Count - 1, i);

                //Ladder pos
                currentUserDataPosInPointerArray = pointer.Count - 1 - i;
                if (currentUserDataPosInPointerArray < 0)
                {
                    currentUserDataPosInPointerArray = 0;
                }
                if (currentUserDataPosInPointerArray > pointer.Count)
                {
                    currentUserDataPosInPointerArray = pointer.Count - 1;
                }

                // Player sits in the middle slot with one entry below, so the window starts one
                // index lower.
                currentUserDataPosInLadder = 1;
                currentUserDataStartPosInPointerArray = currentUserDataPosInPointerArray;

                ladderPos = currentUserDataPosInPointerArray - 1;
                startLadderPos = ladderPos;
                break;
            }
        }

        //Revercivity
        pointer.Reverse();

        // After the reversal index 0 is the lowest score; a negative window start is clamped to
        // the bottom with the player in slot 0.
        if (ladderPos < 0)
        {
            ladderPos = 0;
            currentUserDataPosInLadder = 0;
        }

        if (friendExist)
        {
            // With fewer entries than slots the window is left as it is.
            if (pointer.Count < maxSpawn)
            {
            }
            else
            {

                // When the window would run past the top it is pulled down so the player sits in
                // slot 1 and slot 2 can hold a fake. Example: 4 entries, ladderPos 2 gives 2 + 3 >
                // 4, so ladderPos = 4 - 2 = 2.
                if (ladderPos + maxSpawn > pointer.Count)
                {
                    ladderPos = pointer.Count - (maxSpawn - 1);
                    currentUserDataPosInLadder = 1;
                }
            }

            //Fake To Hi
            int index = pointer[pointer.Count - 1];
            // Fakes are requested above the highest real entry, so the player can keep climbing
            // past it.
            FakeLadder.current.SetFakeLadder(userData[index].rank, userData[index].value, false);

        }
        else
        {
            if (ladderPos + maxSpawn > pointer.Count)
            {
                // Without friends the window is aligned to the top and the player takes the top
                // slot. Example: 4 entries, ladderPos 2 becomes 4 - 3 = 1, showing indices 1 to 3.
                ladderPos = pointer.Count - maxSpawn;
                currentUserDataPosInLadder = 2;
            }
        }

        // Remembered so GameOver can restore the slot.
        currentUserDataStartPosInLadder = currentUserDataPosInLadder;

        InvokeRepeating("WaitBeforeShow", 0,1);
    }

    void WaitBeforeShow()
    {
        if (!FakeLadder.current.GetFakeDataReady())
            return;

        CancelInvoke();

        // A player who starts at the top has a fake in the slot above.
        if (currentUserDataStartPosInPointerArray == userData.Count - 1)
        {
            useFakeAtHi = true;
        }

        showladder = true;
        // A freshly built ladder needs no refetch.
        fetchNewDataOnNextCorutine = false;
    }

    void SetLadder()
    {
        if (!showladder)
            return;

        //Set ladder
        if (useFakeAtHi)
        {
            //set players
            for (int i = 0; i < maxSpawn - 1; i++)
            {
                try
                {
                    // Each slot has its own try, so an out-of-range index only skips that slot and
                    // leaves its old data.
                    Ladder.current.ladder[i].ava.SetData(userData[pointer[i + ladderPos]]);
                }
                catch
                {
                    Debug.Log("SetLadder IndexOutOfRangeException useFakeAtHi");
                }
            }
            //set last fake
            Ladder.current.ladder[maxSpawn - 1].ava.SetData(userDataFake[fakePositionInArray]);
        }
        else
        {
            // With at least maxSpawn real entries every slot is real; otherwise the top slot gets
            // the current fake.
            if (userData.Count >= maxSpawn)
            {
                //set players
                for (int i = 0; i < maxSpawn; i++)
                {
                    try
                    {
                        Ladder.current.ladder[i].ava.SetData(userData[pointer[i + ladderPos]]);
                    }
                    catch
                    {
                        Debug.Log("SetLadder IndexOutOfRangeException");
                    }
                }
            }
            else
            {
                //set players
                for (int i = 0; i < maxSpawn - 1; i++)
                {
                    try
                    {
                        Ladder.current.ladder[i].ava.SetData(userData[pointer[i + ladderPos]]);
                    }
                    catch
                    {
                        Debug.Log("SetLadder IndexOutOfRangeException userData.Count < maxSpawn");
                    }
                }
                //set last fake
                Ladder.current.ladder[maxSpawn - 1].ava.SetData(userDataFake[fakePositionInArray]);
            }
        }

        // Releases ProceedLadderEnable, which waits for this flag.
        ladderSeted = true;
    }

    public void LadderDisable()
    {
        if (!activateLadder)
            return;

        // Hiding only happens from the shown state and once the animator is initialized; otherwise
        // the state stays as it was.
        if (ladderIsActiveState == 1)
        {
            if (anim != null)
            {
                if (anim.isInitialized)
                {
                    ladderIsActiveState = 2;
                    anim.SetInteger("show", ladderIsActiveState);
                }
            }
        }
    }

    public void LadderEnable()
    {
        // Continues if either flag is set.
        if (!activateLadder && !fetchNewDataOnNextCorutine)
            return;

        StartCoroutine("ProceedLadderEnable");
    }

    IEnumerator ProceedLadderEnable()
    {
        // Waits one frame per loop until the data chain has finished and SetLadder has run.
        while (!showladder)
        {
            yield return null;
        }

        while (!ladderSeted)
        {
            yield return null;
        }

        // Shows the ladder from the unset or hidden state; a ladder already shown is left alone.
        if (ladderIsActiveState == 2 || ladderIsActiveState == 0)
        {
            if (anim != null)
            {
                if (anim.isInitialized)
                {
                    ladderIsActiveState = 1;
                    anim.SetInteger("show", ladderIsActiveState);
                }
            }
        }
    }

    public void AddScore(int score)
    {
        if (!activateLadder)
            return;

        // The score is stored even before the ladder is ready.
        playerScore = score;

        if (!showladder)
            return;

        try
        {
            // The player's entry and displayed slot take the new score first; the comparisons
            // below read this value.
            userData[pointer[currentUserDataPosInPointerArray]].value = playerScore;
            Ladder.current.ladder[currentUserDataPosInLadder].ava.ChangeScoreValue(userData[pointer[currentUserDataPosInPointerArray]].value);

            // With friends, the player is compared to the next higher real entry or, at the top,
            // to the current fake.
            if (friendExist)
            {
                if (currentUserDataPosInPointerArray < pointer.Count - 1)
                {
                    long currentP1 = userData[pointer[currentUserDataPosInPointerArray]].value;
                    long currentP2 = userData[pointer[currentUserDataPosInPointerArray + 1]].value;
                    // Only one step per call: a score that passes several entries climbs one
                    // position per AddScore.
                    if (currentP1 > currentP2)
                    {
                        MoveUserUp();
                    }
                }
                else
                {
                    long currentU = userData[pointer[currentUserDataPosInPointerArray]].value;
                    long currentF = userDataFake[fakePositionInArray].value;

                    if (currentU > currentF)
                    {
                        // Beating a fake moves to the next fake and redraws; when the fakes run
                        // out a refetch is flagged.
                        if (fakePositionInArray < userDataFake.Count - 1)
                        {
                            fakePositionInArray += 1;
                            SetLadder();
                        }
                        else
                        {
                            fetchNewDataOnNextCorutine = true;
                        }
                    }
                }
            }
            else
            {
                if (currentUserDataPosInPointerArray < pointer.Count - 1)
                {
                    long currentUser = userData[pointer[currentUserDataPosInPointerArray]].value;
                    long currentHigh = userData[pointer[currentUserDataPosInPointerArray + 1]].value;

                    if (currentUser > currentHigh)
                    {
                        MoveUserUp();
                    }
                }
                else
                {
                    // Without friends there is nothing above the top entry, so only a refetch is
                    // flagged.
                    fetchNewDataOnNextCorutine = true;
                }
            }
        }
        catch
        {
            // Any index failure aborts the whole update after logging.
            Debug.Log("AddScore IndexOutOfRangeException");
        }
    }

    void MoveUserUp()
    {
        // Climbing only happens while the ladder is shown; the next AddScore compares again.
        if (ladderIsActiveState != 1)
            return;

        try
        {
            if (friendExist)
            {
                //Swap data
                userData[pointer[currentUserDataPosInPointerArray]].rank = userData[pointer[currentUserDataPosInPointerArray + 1]].rank;

                // Once the player is under the top fake, pointer and window no longer move here.
                if (!useFakeAtHi)
                {
                    //Swap Pointer
                    Move(currentUserDataPosInPointerArray, currentUserDataPosInPointerArray + 1);

                    //Ladder pos
                    currentUserDataPosInPointerArray += 1;
                    // A player in the middle slot keeps that slot as the window shifts up; from
                    // slot 0 the player moves to slot 1 with the window fixed.
                    if (currentUserDataPosInLadder == 1)
                    {
                        ladderPos += 1;
                    }
                    //Use fake For Current User
                    if (currentUserDataPosInPointerArray == pointer.Count - 1)
                    {
                        useFakeAtHi = true;
                    }

                    if (currentUserDataPosInLadder == 0)
                        currentUserDataPosInLadder = 1;
                }
            }
            else
            {
                //Swap data
                userData[pointer[currentUserDataPosInPointerArray]].rank = userData[pointer[currentUserDataPosInPointerArray + 1]].rank;

                //Swap Pointer
                Move(currentUserDataPosInPointerArray, currentUserDataPosInPointerArray + 1);

                //Ladder pos
                currentUserDataPosInPointerArray += 1;
                // Reaching the top puts the player in the top slot; the window is already aligned
                // there.
                if (currentUserDataPosInPointerArray == pointer.Count - 1)
                {
                    currentUserDataPosInLadder = 2;
                }

                if (currentUserDataPosInLadder == 1)
                {
                    ladderPos += 1;
                }

                if (currentUserDataPosInLadder == 0)
                    currentUserDataPosInLadder = 1;
            }
        }
        catch
        {
            Debug.Log("MoveUp IndexOutOfRangeException");
        }

        //LadderSet
        SetLadder();
    }

    void GameOver()
    {
        // Only acts on a built ladder; it rolls the player back to the saved baseline.
        if (!showladder)
            return;

        try
        {
            // Fakes restart from the first one.
            fakePositionInArray = 0;

            // If the player never moved, only the score is restored and the ladder redrawn.
            if (currentUserDataPosInPointerArray == currentUserDataStartPosInPointerArray)
            {
                userData[pointer[currentUserDataPosInPointerArray]].value = currentUserData.value;
                if (currentUserDataPosInPointerArray != pointer.Count - 1)
                {
                    useFakeAtHi = false;
                }
                SetLadder();
                return;
            }

            userData[pointer[currentUserDataPosInPointerArray]].value = currentUserData.value;

            // Moves the player's pointer entry back down from the reached position to the start
            // position.
            Move(currentUserDataPosInPointerArray, currentUserDataStartPosInPointerArray);

            currentUserDataPosInPointerArray = currentUserDataStartPosInPointerArray;
            currentUserDataPosInLadder = currentUserDataStartPosInLadder;
            ladderPos = startLadderPos;
            playerScore = currentUserData.value;

            // The top fake stays in use only if the player's start position is the top.
            if (currentUserDataPosInPointerArray != pointer.Count - 1)
            {
                useFakeAtHi = false;
            }
            SetLadder();
        }
        catch
        {
            Debug.Log("Gamover IndexOutOfRangeException");
        }
    }

    void SaveValues()
    {
        Debug.Log("SaveValues");

        try
        {
            // At the top, the player's baseline takes the rank and value of the current fake
            // entry.
            if (useFakeAtHi)
            {
                currentUserData.rank = userDataFake[fakePositionInArray].rank;
                currentUserData.value = userDataFake[fakePositionInArray].value;
                // Passed fakes are dropped so the current one becomes index 0; they are kept when
                // a refetch is pending.
                if (!fetchNewDataOnNextCorutine)
                    userDataFake.RemoveRange(0, fakePositionInArray);
                fakePositionInArray = 0;
            }
            else
            {
                currentUserData.rank = userData[pointer[currentUserDataPosInPointerArray]].rank;
                currentUserData.value = userData[pointer[currentUserDataPosInPointerArray]].value;
            }

            // The reached positions become the new start that GameOver rolls back to.
            currentUserDataStartPosInPointerArray = currentUserDataPosInPointerArray;
            currentUserDataStartPosInLadder = currentUserDataPosInLadder;
            startLadderPos = ladderPos;
            playerScore = currentUserData.value;
        }
        catch
        {
            Debug.Log("Save values IndexOutOfRangeException");
        }
    }

    //Logic Event

    public void LevelCompleteEvent()
    {
        LadderDisable();
        // Reports GameManager's bestScore, not the ladder's playerScore.
        GameCenter.current.ReportHighScore(GameManager.current.bestScore);
    }

    public void LevelCompleteSaveEvent()
    {
        if (!activateLadder)
            return;
        
        SaveValues();
        // Rebuilds the whole ladder when the player passed all data.
        if (fetchNewDataOnNextCorutine)
        {
            Create();
        }

    }

    public void ContinueCountDownEvent()
    {
        LadderDisable();
    }


    public void GameOverEvent()
    {
        // The coroutine starts first and waits; GameOver's SetLadder then sets ladderSeted so it
        // can show the ladder on a later frame.
        LadderEnable();
        GameCenter.current.ReportHighScore(GameManager.current.bestScore);
        GameOver();
    }

    public void FromAnySceneEvent()
    {
        // After a scene change the ladder counts as unset and hidden, and SetLadder refills it if
        // the data is ready.
        ladderSeted = false;
        ladderIsActiveState = 0;
        SetLadder();

        // The animator is looked up again because the object it belonged to may have been
        // destroyed, and Unity compares a destroyed object equal to null.
        if (anim == null)
        {
            GameObject ladderObject = GameObject.FindGameObjectWithTag("Ladder");
            if (ladderObject != null)
            {
                anim = ladderObject.GetComponent<Animator>();
            }
        }

        if (GameManager.current != null)
        {
            // The ladder is shown again only if the game-over menu is current.
            if (GameManager.current.GetCurrentGameMenu() == GameManager.GameMenu.GameOver)
            {
                LadderEnable();
            }
        }
    }

    //Move pointer
    void Move(int oldIndex, int newIndex)
    {
        try
        {
            // RemoveAt then Insert moves one item; for adjacent indices it swaps them. Example:
            // pointer [2,3,1,0], Move(1, 2) removes 3 to give [2,1,0] and inserts it at 2 to give
            // [2,1,3,0].
            int item = pointer[oldIndex];
            pointer.RemoveAt(oldIndex);
            pointer.Insert(newIndex, item);
        }
        catch {
            Debug.Log("Move remove ex");
        }
    }

    //Check Internet Connection
    static bool InternetStatus() {
        // Any reachability other than NotReachable counts as connected.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            return true;
        }
        return false;
    }

    //Shuffle Fake
    public static void ShuffleArray<T>(T[] arr)
    {
        for (int i = arr.Length - 1; i > 0; i--)
        {
            // Random.Range with int bounds excludes the maximum, so r runs from 0 to i - 1 and
            // each element at i is swapped with an earlier one.
            int r = UnityEngine.Random.Range(0, i);
            T tmp = arr[i];
            arr[i] = arr[r];
            arr[r] = tmp;
        }
    }
}
