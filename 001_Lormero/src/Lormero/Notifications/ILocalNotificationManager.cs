/*
 * App-level notification control: permission query and request, setup, scheduling, cancelling, and
 * an on/off switch.
 */
namespace Lormero.Notifications
{
    public interface ILocalNotificationManager
    {
        bool HasPermissions { get; }

        void AskForPermission();
        void CancelAll();
        void Initialize();
        void ScheduleAll();
        void SetNotificationActive(bool active);
    }
}
