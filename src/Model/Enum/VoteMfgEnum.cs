/*
 * Has one member, OnPopularMfg, with underlying value 0.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Enum
{
    public enum VoteMfgEnum
    {
        OnPopularMfg
    }
}
