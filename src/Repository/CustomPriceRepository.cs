/*
 * Runs bulk state changes and single or list reads and writes on JAKMS_New custom prices, with a
 * scheduled-cleanup pair that disables stale or expired quotes directly in SQL without loading
 * rows first.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class CustomPriceRepository : BaseRepository, ICustomPriceRepository
    {
        public CustomPriceRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        /// <summary>
        /// 停止 超过10天未更新的报价
        /// </summary>
        /// <returns></returns>
        public async Task<int> DisableCustomPriceOverLast10Day()
        {
            // One UPDATE statement switches off enabled quotes whose UpdateTime is more than 10
            // days old and returns the count; rows already disabled are skipped by the
            // EnabledPrice filter.
            return await _valrelioMsNewDbClient.Updateable<CustomPrice>()
                .SetColumns(c => new CustomPrice()
                {
                    EnabledPrice = false
                })
                .Where(c => c.EnabledPrice == true && c.UpdateTime < DateTime.Now.AddDays(-10))
                 .ExecuteCommandAsync();
        }

        /// <summary>
        /// 停止 超过1天有截止日期的报价
        /// </summary>
        /// <returns></returns>
        public async Task<int> DisableCustomPriceOverLastDay()
        {
            // Sets both EnabledPrice false and IsExpired true on enabled quotes whose CutoffTime
            // is now or earlier; a quote exactly at its cutoff counts as expired.
            return await _valrelioMsNewDbClient.Updateable<CustomPrice>()
            .SetColumns(x => new CustomPrice()
            {
                EnabledPrice = false,
                IsExpired = true
            })
            .Where(x => x.EnabledPrice == true && x.CutoffTime <= DateTime.Now)
            .ExecuteCommandAsync();
        }

        /// <summary>
        /// 根据指定的Id集合查询定制报价集合
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public async Task<List<CustomPrice>> GetByIds(List<int> ids)
        {
            // Matches on ProductID, not the price row's own key, so one id can return several
            // rows; the list becomes an IN filter.
            return await _valrelioMsNewDbClient.Queryable<CustomPrice>().Where(c => ids.Contains(c.ProductID)).ToListAsync();
        }



        /// <summary>
        /// 根据替代型号查询
        /// </summary>
        /// <param name="partNo"></param>
        /// <param name="mfg"></param>
        public async Task<CustomPrice> GetByPartNoMFG(string partNo, string mfg)
        {
            // Both PartNo and MFG must match exactly; with several matches the first returned row
            // wins, as no order is set.
            return await _valrelioMsNewDbClient.Queryable<CustomPrice>().Where(x => x.PartNo == partNo && x.MFG == mfg).FirstAsync();
        }

        /// <summary>
        /// 插入一条CustomPrice记录
        /// </summary>
        public async Task<bool> InsertCustomPrice(CustomPrice customPrice)
        {
            // The affected count becomes a bool, true when at least one row was inserted.
            return await _valrelioMsNewDbClient.Insertable(customPrice).ExecuteCommandAsync() > 0;
        }

        /// <summary>
        /// 修改一条CustomPrice记录
        /// </summary>
        public async Task<bool> UpdateCustomPrice(CustomPrice customPrice)
        {
            // Whole-row update matched by primary key; false means no row had that key.
            return await _valrelioMsNewDbClient.Updateable<CustomPrice>(customPrice).ExecuteCommandAsync() > 0;
        }

        /// <summary>
        /// 修改多个CustomPrice记录
        /// </summary>
        public async Task<bool> UpdateCustomPrices(List<CustomPrice> customPrices)
        {
            // True when any row changed, so a list where only some keys matched still reports
            // true.
            return await _valrelioMsNewDbClient.Updateable<CustomPrice>(customPrices).ExecuteCommandAsync() > 0;
        }
    }
}
