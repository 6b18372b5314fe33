/*
 * Has one member, Pause, whose underlying value is 0 when converted to int.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Enum
{
    public enum TaskJobStatusEnum
    {
        Pause
    }
}
