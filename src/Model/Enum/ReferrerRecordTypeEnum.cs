/*
 * Has one member, PaymentSource, whose underlying value is 0, which is what ToInt yields.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Enum
{
    public enum ReferrerRecordTypeEnum
    {
        PaymentSource
    }
}
