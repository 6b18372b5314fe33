/*
 * Reads RFQ orders stored as BomMaster headers with BomDetail lines: by date range with the lines
 * attached, by detail ID, or by optional filters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Common.Extension;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class RFQOrderRepository : BaseRepository, IRfqOrderRepository
    {

        public RFQOrderRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<List<BomMaster>> GetRfqOrderWithDetailListInRangeOfDate(DateTime startTime, DateTime endTime)
        {
            // Includes fills BomDetailList for each master. Masters with Status -1 are skipped,
            // and only OrderSource 1 is kept. The range is half-open, so back-to-back calls whose
            // end equals the next start never count a row twice.
            return await _valrelioMsNewDbClient.Queryable<BomMaster>().Includes(b => b.BomDetailList).Where(b => b.Status != -1 && b.OrderSource == 1 && b.CreateTime >= startTime && b.CreateTime < endTime).ToListAsync();
        }

        public async Task<List<BomDetail>> GetRfqOrderById(Guid id)
        {
            // Returns a list even though the filter is on a single BDID.
            return await _valrelioMsNewDbClient.Queryable<BomDetail>().Where(x => x.BDID == id).ToListAsync();
        }
        public async Task<BomDetail> GetRfqOrderByParam(Guid? id, string partNo = null, string mfg = null)
        {
            // Each filter applies only when its argument is given. With all three absent, this
            // returns the first BomDetail of the whole table.
            return await _valrelioMsNewDbClient.Queryable<BomDetail>()
                    .WhereIF(id.HasValue, x => x.BDID == id)
                    .WhereIF(!string.IsNullOrEmpty(partNo), x => x.PartNo == partNo)
                    .WhereIF(!string.IsNullOrEmpty(mfg), x => x.MFG == mfg).FirstAsync();
        }
    }
}
