/*
 * Lists notification kinds; only TriggerUpdate exists, numbered 1.
 */
namespace Beldevia.Mercury.Common.Notifications
{
    public enum NotificationType
    {
        TriggerUpdate = 1,
    }
}
