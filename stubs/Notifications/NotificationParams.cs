/*
 * Gathers one notification's settings as public fields; sound, vibration and light default on
 * here.
 */
namespace Assets.SimpleAndroidNotifications
{
    using System;
    using UnityEngine;

    public class NotificationParams
    {
        public int Id;

        public TimeSpan Delay;

        public string Title;

        public string Message;

        public string Ticker;

        public NotificationIcon SmallIcon;

        public Color SmallIconColor;

        public string LargeIcon;

        public bool Sound = true;

        public bool Vibrate = true;

        public int[] Vibration = { 1000, 1000 };

        public bool Light = true;

        public int LightOnMs = 3000;

        public int LightOffMs = 3000;

        public Color LightColor = Color.green;

        public NotificationExecuteMode ExecuteMode;

        public string CallbackData;
    }
}
