/*
 * Schedules repeating Android local notifications for two reward kinds, "FreeGift" and
 * "DailyReward", after asking the player for permission through a reminder window. A singleton
 * that survives scene loads keeps, per kind, the ids of scheduled notifications and stores them in
 * PlayerPrefs as '|'-separated text so they can be cancelled after a restart. ScheduleNotification
 * starts a coroutine that waits until the player accepts; SetNotificationWithMessage then cancels
 * that kind's earlier notifications and queues 40 new ones. The reminder window buttons call
 * EnableNotification, DisableNotification or LaterNotification, which record the answer and close
 * the window. Start copies texts from LanguageManager.current, which must already exist.
 */
using System;
using UnityEngine;
using System.Collections;
using Assets.SimpleAndroidNotifications;
using System.Collections.Generic;
using System.Linq;

public class LocalPush : MonoBehaviour
{
    public static LocalPush current;
    /// <summary>
    /// In-memory ids of queued FreeGift notifications, loaded in Awake and cancelled in
    /// CancelSheduledById.
    /// </summary>
    List<int> freeGiftId;
    List<int> dailyRewardId;

    const string PlayerPrefsKeyFreeGiftId = "LocalPush.freeGiftId";
    const string PlayerPrefsKeyDailyRewardId = "LocalPush.dailyRewardId";

    public GameObject mainWin;
    public Transform content;
    /// <summary>
    /// Saved under the PlayerPrefs key "allowScheduleNotification"; the value 1 makes
    /// ScheduleNotification return at once, even after a restart.
    /// </summary>
    int allowScheduleNotification; // 0-позволить 1-запретить
    int showReminder; // 0-не было 1-было
    /// <summary>
    /// Waiting SetNotify coroutines spin until this is true; EnableNotification sets it, and Start
    /// sets it when an earlier answer is stored.
    /// </summary>
    bool reminderIsShown;
    /// <summary>
    /// Holds only the most recently started SetNotify; the button handlers use StopAllCoroutines
    /// instead.
    /// </summary>
    Coroutine coroutine;
    string notificationFreeGiftText;
    string notificationFreeGiftTextDay;
    string notificationDailyRewardText;
    string notificationDailyRewardTextDay;

    NotificationCallback _notificationCallback;


    /// <summary>
    /// Parses stored text such as "12|13" into [12, 13]; empty segments are dropped, so an empty
    /// string or a missing key gives an empty list, while a non-numeric segment makes int.Parse
    /// throw.
    /// </summary>
    private static List<int> GetScheduledNotificaions(string PlayerPrefsKey)
    {
        if (PlayerPrefs.HasKey(PlayerPrefsKey))
        {
            return PlayerPrefs.GetString(PlayerPrefsKey)
                .Split('|')
                .Where(i => i != String.Empty)
                .Select(int.Parse)
                .ToList();
        }

        return new List<int>();
    }

    /// <summary>
    /// Joins ids with '|', e.g. [12, 13] becomes "12|13", and an empty list stores an empty string;
    /// nothing reaches disk until PlayerPrefs.Save.
    /// </summary>
    private static void SetScheduledNotificaions(List<int> scheduledNotificaions, string PlayerPrefsKey)
    {
        PlayerPrefs.SetString(PlayerPrefsKey, string.Join("|", scheduledNotificaions.Select(i => i.ToString()).ToArray()));
    }

    /// <summary>
    /// Read, append and write back; an id already in the list is added again.
    /// </summary>
    public static void AddScheduledNotificaion(int notificationId, string PlayerPrefsKey)
    {
        var list = GetScheduledNotificaions(PlayerPrefsKey);
        list.Add(notificationId);
        SetScheduledNotificaions(list, PlayerPrefsKey);
    }

    /// <summary>
    /// Overwrites the key with an empty string rather than deleting it.
    /// </summary>
    public static void RemoveAllScheduledNotificaions(string PlayerPrefsKey)
    {
        SetScheduledNotificaions(new List<int>(), PlayerPrefsKey);
    }

    void Awake()
    {
        // The first instance becomes the singleton and persists across scenes; any later copy
        // destroys its own GameObject and loads nothing.
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(this);
            // The callback of a tapped notification is only logged here.
            _notificationCallback = NotificationManager.GetNotificationCallback();
            if (_notificationCallback != null)
            {
                Debug.Log("Awake GetNotificationCallback " + _notificationCallback.Id + " " + _notificationCallback.Data);
            }
            freeGiftId = new List<int>(GetScheduledNotificaions(PlayerPrefsKeyFreeGiftId));
            dailyRewardId = new List<int>(GetScheduledNotificaions(PlayerPrefsKeyDailyRewardId));
        }
        else
            Destroy(gameObject);
    }
    void Start()
    {
        // On first launch both values default to 0: scheduling allowed and the player not yet
        // asked.
        if (PlayerPrefs.HasKey("allowScheduleNotification"))
            allowScheduleNotification = PlayerPrefs.GetInt("allowScheduleNotification");
        else 
            allowScheduleNotification = 0;
        if (PlayerPrefs.HasKey("showReminder"))
            showReminder = PlayerPrefs.GetInt("showReminder");
        else
            showReminder = 0;

        // An answer from an earlier session means new coroutines do not wait for the window.
        if (showReminder != 0)
            reminderIsShown = true;

        // Texts are copied once, so a later language change does not reach them.
        notificationFreeGiftText = LanguageManager.current.notificationFreeGiftText;
        notificationFreeGiftTextDay = LanguageManager.current.notificationFreeGiftTextDay;
        notificationDailyRewardText = LanguageManager.current.notificationDailyRewardText;
        notificationDailyRewardTextDay = LanguageManager.current.notificationDailyRewardTextDay;
    }

    public void ScheduleNotification(string id)
    {
        // The player declined earlier, so no request is queued or remembered.
        if (allowScheduleNotification != 0)
        {
            Debug.Log("ScheduleNotification Dont Allow ");
            return;
        }
        // Before the player answers, the first call opens the prompt, and each scheduling coroutine
        // waits until the player accepts.
        if(showReminder == 0 && mainWin == null)
            ShowReminderWindow();

        // Disable and Later stop every waiting coroutine.
        coroutine = StartCoroutine(SetNotify(id));
    }

    IEnumerator SetNotify(string id)
    {
        // Checks once per frame; LaterNotification and DisableNotification stop these coroutines,
        // so their requests are dropped.
        while(!reminderIsShown)
            yield return null;

        // An unknown id only logs and schedules nothing.
        switch (id)
        {
            case "FreeGift": 
                // Both wait timers are read as minutes by TimeSpan.FromMinutes below.
                current.SetNotificationWithMessage(notificationFreeGiftText, notificationFreeGiftTextDay, "FreeGift", GlobalVariable.GetFreeGiftWaitTimer());
                break;
            case "DailyReward":
                current.SetNotificationWithMessage(notificationDailyRewardText, notificationDailyRewardTextDay, "DailyReward", GlobalVariable.DailyRewardWaitTimer);
                break;
            default:
                Debug.Log("Wrong keyword");
                break;
        }
    }

    private void SetNotificationWithMessage(string text, string textDay, string id, int tm)
    {
        if(DeltaDNAManager.current!=null)
            DeltaDNAManager.notificationOpened();
        
        // Old notifications of this kind are cancelled first, so rescheduling replaces them
        // instead of stacking them.
        CancelSheduledById(id);
        TimeSpan timeToNotify = TimeSpan.FromMinutes(tm);

        // Delays for tm = 60: notification 0 after 1 hour, notification 1 after 1 day 1 hour, then
        // every 7 days, so notification 39 comes after 267 days 1 hour.
        for (int i = 0; i < 40; i++)
        {

            // Callback data is the target local time as text plus the loop index.
            var callbackId = String.Empty + "" + (DateTime.Now.Add(timeToNotify)) + " " + i;

            // The parameters take the current delay and text before both are advanced below.
            var notificationParams = new NotificationParams
            {
                Id = NotificationIdHandler.GetNotificationId(),
                Delay = timeToNotify,
                Title = id,
                Message = text,
                Ticker = "Ticker",
                Sound = true,
                Vibrate = true,
                Vibration = new int[] { 500, 500, 500, 500, 500,500 },
                Light = true,
                LightOnMs = 1000,
                LightOffMs = 1000,
                LightColor = Color.red,
                SmallIcon = NotificationIcon.Bell,
                SmallIconColor = new Color(0, 0.5f, 0),
                LargeIcon = "app_icon",
                ExecuteMode = NotificationExecuteMode.ExactAndAllowWhileIdle,
                CallbackData = callbackId
            };

            //Timing of next notification: first day, next 7 days

            if (i < 1)
            {
                timeToNotify = timeToNotify.Add(TimeSpan.FromDays(1));
            }
            else
            {
                timeToNotify = timeToNotify.Add(TimeSpan.FromDays(7));
                // Notifications 0 and 1 carry the first message; notifications 2 to 39 carry
                // textDay.
                text = textDay;
            }
            if (id == "FreeGift")
            {
                // The in-memory list stores the value returned by SendCustom, while PlayerPrefs
                // stores notificationParams.Id.
                freeGiftId.Add(NotificationManager.SendCustom(notificationParams));
                AddScheduledNotificaion(notificationParams.Id, PlayerPrefsKeyFreeGiftId);
            }
            if (id == "DailyReward")
            {
                dailyRewardId.Add(NotificationManager.SendCustom(notificationParams));
                AddScheduledNotificaion(notificationParams.Id, PlayerPrefsKeyDailyRewardId);
            }
        }

        // Logs NotificationIdHandler's list, not the per-kind lists.
        DebugFromList(NotificationIdHandler.GetScheduledNotificaions(), "Set");
        // Writes the appended ids and the cancellation from CancelSheduledById to disk together.
        PlayerPrefs.Save();
    }
    private void DebugFromList(List<int> lst, string from)
    {
        string s = from + ": ";
        for (int i = 0; i < lst.Count; i++)
        {
            s += lst[i].ToString() + "\n";
        }
        s += "count " + lst.Count;
        Debug.Log(s);
    }
    private void ResetAppBadgeIcon()
    {
    }

    private void Cancel()
    {
    }
    /// <summary>
    /// Cancels every stored id of the given kind and empties both its list and its PlayerPrefs
    /// entry; an empty list or unknown id changes nothing.
    /// </summary>
    private void CancelSheduledById(string id)
    {

        if (id == "FreeGift")
        {
            if (freeGiftId.Count > 0)
            {
                foreach (int f in freeGiftId)
                {
                    NotificationManager.Cancel(f);
                }
                freeGiftId.Clear();
                RemoveAllScheduledNotificaions(PlayerPrefsKeyFreeGiftId);
            }
        }
        if (id == "DailyReward")
        {
            if (dailyRewardId.Count > 0)
            {
                foreach (int f in dailyRewardId)
                {
                    NotificationManager.Cancel(f);
                }
                dailyRewardId.Clear();
                RemoveAllScheduledNotificaions(PlayerPrefsKeyDailyRewardId);
            }
        }
        DebugFromList(NotificationIdHandler.GetScheduledNotificaions(), "delete");
    }
    private void CancelRecivedById(string id)
    {
    }
    private void ClearRecivedById(string id)
    {
    }
    private void ClearAllMessages()
    {
    }
    /// <summary>
    /// On regaining focus, the notification callback is read again and only logged.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            _notificationCallback = NotificationManager.GetNotificationCallback();
            if (_notificationCallback != null)
            {
                Debug.Log("GetNotificationCallback " + _notificationCallback.Id + " " + _notificationCallback.Data);
            }
        }
        else
        {
            
        }
    }

    /// <summary>
    /// Accepting releases every waiting coroutine and stores both values, so later sessions skip
    /// the prompt.
    /// </summary>
    public void EnableNotification()
    {
        reminderIsShown = true;
        allowScheduleNotification = 0;
        showReminder = 1;
        PlayerPrefs.SetInt("allowScheduleNotification", allowScheduleNotification);
        PlayerPrefs.SetInt("showReminder", showReminder);
        PlayerPrefs.Save();
        DestroyMainWin();
    }
    public void DisableNotification()
    {
        // Stopping the waiting coroutines means these notifications are never scheduled.
        StopAllCoroutines();
        // Together with showReminder = 1, this blocks all scheduling in later sessions without
        // asking again.
        allowScheduleNotification = 1;
        showReminder = 1;
        PlayerPrefs.SetInt("allowScheduleNotification", allowScheduleNotification);
        PlayerPrefs.SetInt("showReminder", showReminder);
        PlayerPrefs.Save();
        DestroyMainWin();
    }
    public void LaterNotification()
    {
        // Drops the waiting requests but leaves showReminder at 0, so the next request shows the
        // prompt again.
        StopAllCoroutines();
        DestroyMainWin();
    }
    void ShowReminderWindow()
    {
        // Loads the "windows/Reminder" prefab and parents it under content, which SetCanvas sets,
        // keeping its local layout.
        mainWin = (GameObject)Instantiate(Resources.Load("windows/Reminder"));
        mainWin.transform.SetParent(content, false);
    }
    void DestroyMainWin()
    {
        if (mainWin != null)
        {
            Destroy(mainWin);
            mainWin = null;
            Resources.UnloadAsset(mainWin);
        }
    }
    /// <summary>
    /// Sets the parent used for the next reminder window.
    /// </summary>
    public void SetCanvas(Transform t)
    {
        content = t;
    }
    /// <summary>
    /// Clears only the in-memory answer; PlayerPrefs keep the stored answer, which Start reads
    /// again on the next launch.
    /// </summary>
    public void Reset()
    {
        reminderIsShown = false;
        allowScheduleNotification = 0;
        showReminder = 0;
    }
}
