using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

#region  EventClass

/// <summary>
/// Inspector entry for one offer: the prefab to spawn plus its two ranking keys. Its index in
/// _EvetsStorage is the event id that the handlers pass to ActivateEvent.
/// </summary>
[System.Serializable]
public class EventsStorage
{
    public GameObject eventElement;
    public int priority1;   //1st priority of creation 
    public int priority2;   // 2nd  priority of creation 
}

/// <summary>
/// Runtime record of one offer chosen for this showing. eventElement indexes _EvetsStorage, and
/// posInDestroyArray indexes InstantiatedEventList.
/// </summary>
[System.Serializable]
public class EventsList
{
    public int eventElement;
    public int priority1;   //1st priority of creation 
    public int priority2;   // 2nd  priority of creation 
    public int posInDestroyArray;   // pos in array to destoy
}

#endregion

/// <summary>
/// Builds the offer panel each time it is enabled and routes taps. Each spawned prefab's name must
/// start with its one-digit event id, because the handlers parse that digit to call back here.
/// </summary>
public class EventManager : MonoBehaviour
{
    public static EventManager current;

    public Transform content;
    public EventsStorage[] _EvetsStorage;
    public List<EventsList> eventList;
    public List<EventsList> eventListPriority2;
    public List<GameObject> InstantiatedEventList; //created delete object

    /// <summary>
    /// At most this many offers are placed. Only the priority path trims to it; the rent-hero path
    /// adds just one.
    /// </summary>
    private int onScreenEventCount = 3;     // kolichestvo eventov na ekrane
    private Vector3 onScreenPos;            // vector pozy pervogo sobitia na channel
    /// <summary>
    /// Each offer sits 250 units below the previous one, so the first three land at y = 250, 0 and
    /// -250.
    /// </summary>
    private float onScreenPosInc = (-250f); // increment po y pozy sobitia

    private void Awake()
    {
        current = this;
    }

    public void OnEnable()
    {
        // Reset on every enable because CheckEvents moves this position down while placing offers.
        onScreenPos = new Vector3(0, 250, 0);
        CheckEvents();
    }

    /// <summary>
    /// Offers are rebuilt on every enable, so the old instances under content are removed here.
    /// </summary>
    void OnDisable()
    {
        foreach (Transform item in content)
        {
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// state is the event id read from the prefab name's first digit. parametrs is not read by any
    /// branch.
    /// </summary>
    public void ActivateEvent(int state, int parametrs)
    {
        switch (state)
        {
            case 0:
                // The ad offer is removed right after the video is requested so it cannot be
                // tapped twice.
                AdsManager.current.RewardedVideoShow(AdsManager.VideoRewardPoint.Gift);
                DestroyEvent(0);
                break;
            case 1:
                GuiManager.current.LoadShop(1);
                break;
            case 2:
                GuiManager.current.LoadGift(0);//freegift
                break;
            case 3:
                GuiManager.current.LoadGift(1);//dailegift
                break;
            case 4:
                GuiManager.current.RestartGame();
                break;
            case 5:
                // Coins are taken first; the level is skipped only if TakeMoney succeeds, and
                // otherwise the shop opens.
                if (Storage.TakeMoney(GlobalVariable.SkipLevelAndSavePayValue))
                {
                    GameManager.current.SkipLevel();
                }
                else
                {
                    GuiManager.current.LoadShop(3);
                }
                break;
            case 6:
                GameManager.current.LoadGift(0);//freegift
                break;
            case 7:
                GameManager.current.LoadGift(1);//dailegift
                break;
            case 8:
                GuiManager.current.LoadShop(5);
                break;
        }
    }

    /// <summary>
    /// Chooses which offers to show and spawns them. The rent offers (8 or 4) take over the panel
    /// alone; otherwise SetSecondsyEvents ranks the rest.
    /// </summary>
    void CheckEvents()
    {
        eventList = null;
        eventList = new List<EventsList>();
        eventListPriority2 = null;
        eventListPriority2 = new List<EventsList>();
        InstantiatedEventList = null;
        InstantiatedEventList = new List<GameObject>();

        if (Characters.current.GetCharacterForRentAvalibleInList())
        {

            if (Characters.current.GetIfrentedCharacterEventExist())         //rentHero
            {
                EventsList n = new EventsList();
                n.eventElement = 8;
                n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
                n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
                eventList.Add(n);
                // Both names now refer to the same list object, so the spawn loop draws from this
                // one-item list.
                eventListPriority2 = eventList;
                // The slot above is left empty. This shift means the single offer is placed at y =
                // 0 instead of 250.
                onScreenPos.y += onScreenPosInc;
            }
            else if (GameManager.current.freePlayerStartEventCounter >= GlobalVariable.FreePlayerGamoverCount)
            {
                if (CheckTimer.current.Check(GameManager.current.lastPlayerGift, GlobalVariable.PlayerGiftWaitTimer))
                {
                    EventsList n = new EventsList();
                    n.eventElement = 4;
                    n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
                    n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
                    eventList.Add(n);

                    eventListPriority2 = eventList;
                    onScreenPos.y += onScreenPosInc;
                }
                else
                {
                    SetSecondsyEvents();
                }
            }
            else
            {
                SetSecondsyEvents();
            }
        }
        else
        {
            SetSecondsyEvents();
        }

        for (int i = 0; i < eventListPriority2.Count; i++)
        {
            GameObject go = Instantiate(_EvetsStorage[eventListPriority2[i].eventElement].eventElement);
            go.transform.SetParent(content, false);
            go.transform.localPosition = onScreenPos;
            onScreenPos.y += onScreenPosInc;
            // Stores the instance index so DestroyEvent can find this object later by event id.
            eventListPriority2[i].posInDestroyArray = i; //destoy massive
            InstantiatedEventList.Add(go);               //nado esli udalenie v skripte a indificatora net - prosto for udalit zaidenii obieckt

        }

    }

    /// <summary>
    /// Collects the offers that currently apply and orders them by priority1, then by priority2
    /// among ties. It keeps the first onScreenEventCount into eventListPriority2.
    /// </summary>
    void SetSecondsyEvents()
    {
        //2
        if (AdsManager.current.EventRewardedVideoAvalible())
        {
            EventsList n = new EventsList();
            n.eventElement = 0;
            n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
            n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
            eventList.Add(n);
        }

        //3 
        if (GlobalVariable.PrizeMachineCost - Storage.GetMoneyBalance() <= 0)
        {
            EventsList n = new EventsList();
            n.eventElement = 1;
            n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
            n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
            eventList.Add(n);
        }
        //4
        if (CheckTimer.current.Check(GameManager.current.lastFreeGift, GlobalVariable.GetFreeGiftWaitTimer()))
        {
            EventsList n = new EventsList();
            n.eventElement = 2;
            n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
            n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
            eventList.Add(n);
        }
        //5          
        else
        {
            EventsList n = new EventsList();
            n.eventElement = 6;
            n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
            n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
            eventList.Add(n);
        }
        //6
        if (CheckTimer.current.Check(GameManager.current.lastDailyGift, GlobalVariable.DailyRewardWaitTimer))
        {
            EventsList n = new EventsList();
            n.eventElement = 3;
            n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
            n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
            eventList.Add(n);

        }
        //7
        else
        {
            EventsList n = new EventsList();
            n.eventElement = 7;
            n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
            n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
            eventList.Add(n);
        }
        //8
        if (GameManager.current.currentStartLevel < GameManager.current.maxLevels)
        {
            EventsList n = new EventsList();
            n.eventElement = 5;
            n.priority1 = _EvetsStorage[n.eventElement].priority1;             //1st priority of creation 
            n.priority2 = _EvetsStorage[n.eventElement].priority2;             // 2nd  priority of creation 
            eventList.Add(n);

        }


        //sort 

        eventList = eventList.OrderBy((w) => w.priority1).ToList();

        if (eventList.Count > onScreenEventCount)
        {
            // j walks over runs of equal priority1. After a run is appended, j is set to the last
            // filled index, and the loop's j++ moves it to the next unconsumed entry.
            for (int j = 0; j < onScreenEventCount; j++)
            {
                List<EventsList> ep2 = new List<EventsList>();
                ep2.Add(eventList[j]);
                for (int i = j + 1; i < eventList.Count; i++)
                {
                    if (ep2[0].priority1 == eventList[i].priority1) ep2.Add(eventList[i]);
                }

                ep2 = ep2.OrderBy((w) => w.priority2).ToList();

                for (int i = 0; i < ep2.Count; i++)
                {
                    eventListPriority2.Add(ep2[i]); //dobavit na obsej chanel                     
                    j = eventListPriority2.Count - 1; //prirovnat
                }
                ep2 = null;
            }
            // A tie run can push past the limit; for example, if 4 entries share the top
            // priority1, all 4 are added and this cuts back to 3.
            eventListPriority2.RemoveRange(onScreenEventCount, eventListPriority2.Count - onScreenEventCount); //ubrat lishnee
        }


        else
        {
            // Three or fewer: all are shown in priority1 order and priority2 is not used.
            eventListPriority2 = eventList;
        }

    }

    /// <summary>
    /// Destroys the spawned instance for eventId if it is on screen. If it is absent, nothing
    /// is destroyed, but UI selection is still reset.
    /// </summary>
    void DestroyEvent(int eventId)
    {
        int objectNumToDestroy = -1;
        for (int i = 0; i < eventListPriority2.Count; i++)
        {
            if (eventListPriority2[i].eventElement == eventId)
            {
                objectNumToDestroy = eventListPriority2[i].posInDestroyArray;
            }
        }
        if (objectNumToDestroy >= 0)
        {
            Destroy(InstantiatedEventList[objectNumToDestroy]);
        }

        GuiManager.current.SetSelectedGOPlayElement();
    }
}
