// Stand-in for the Simple Android Notifications plug-in's icon enum; the game uses none of its members.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { }
}
