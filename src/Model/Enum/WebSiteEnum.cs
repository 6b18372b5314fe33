/*
 * Has two members: ValreLioMall is 0 and Digi is 1, by declaration order.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Enum
{
    public enum WebSiteEnum
    {
        ValreLioMall,
        Digi
    }
}
