/*
 * Finds the referrer records of one type and site inside a time window whose referrer looks like a
 * paid or Digipart source.
 */
using Common.Extension;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Enum;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class ReferrerRecordRepository : BaseRepository, IReferrerRecordRepository
    {
        public ReferrerRecordRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<List<ReferrerRecord>> PaymentSourceReferrerListInDateRange(ReferrerRecordTypeEnum type, DateTime startTime, DateTime endTime,
            WebSiteEnum ownSite = WebSiteEnum.Digi)
        {
            // Enums are turned into ints with ToInt for comparison with the integer columns. The
            // time window is half-open. A referrer passes if it ends with "--CPC" or contains
            // "digipart.com" in any letter case. Distinct drops identical rows.
            return await _valrelioMsNewDbClient.Queryable<ReferrerRecord>().Where(r =>
                r.OwnSite == ownSite.ToInt()
                && r.Type == type.ToInt()
                && r.CreateTime >= startTime
                && r.CreateTime < endTime
                && (r.Referrer.EndsWith("--CPC") || r.Referrer.ToLower().Contains("digipart.com"))).Distinct().ToListAsync();
        }
    }
}
