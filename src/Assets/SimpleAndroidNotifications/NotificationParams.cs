using UnityEngine;


namespace Assets.SimpleAndroidNotifications
{
    // Structure containing notification parameters.
    public class NotificationParams
    {
        // Notification identifier. If show notification with the same id as opened notification has, old
        // notification will be automatically closed.
        public int Id;

        // Time delay before notification appear.
        public System.TimeSpan Delay;

        // Notification title.
        public string Title;

        // Text of message.
        public string Message;

        // Notification ticker.
        public string Ticker;

        // Notification small icon.
        public NotificationIcon SmallIcon;

        #region Android specific parameters

        // Notification small icon color.
        public Color SmallIconColor;

        // Notification large icon.
        public string LargeIcon;

        // Controls whether sound should be played when notification appear. Sound file should be located on one
        // of the Resources folder.
        // Also you can play custom sound, specify path to sound file relative to one of the Resources\ folder.
        public bool Sound = true;

        // Controls whether vibration should be enabled.
        public bool Vibrate = true;

        // Controls whether notification LED indicator should play when notification appear. LightOnMs and LightOffMs should be setted
        // in Android.plugin file.
        public bool Light = true;
        #endregion
    }
}
