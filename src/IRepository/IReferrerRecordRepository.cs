using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Enum;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface IReferrerRecordRepository: IBaseRepository
    {
        /// <summary>
        /// Returns payment-source referrer records of the given type between startTime and endTime
        /// for one site, defaulting to ValreLioMall.
        /// </summary>
        Task<List<ReferrerRecord>> PaymentSourceReferrerListInDateRange(ReferrerRecordTypeEnum type, DateTime startTime, DateTime endTime, WebSiteEnum ownSite = WebSiteEnum.ValreLioMall);
    }
}
