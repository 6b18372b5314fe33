/*
 * Reads pending display-store custom price rows from JAKMS_New and then, by lists of Guid ids,
 * sets their state or deletes them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using Valrelio.ScheduledTaskSystem.Model.Entity;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class DisplayStoreCustomPriceRepository : BaseRepository, IDisplayStoreCustomPriceRepository
    {
        public DisplayStoreCustomPriceRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        /// <summary>
        /// 查询被展示店铺中上架商品的定时报价集合
        /// </summary>
        /// <returns></returns>
        public async Task<List<DisplayStoreCustomPrice>> GetDisplayStoreCustomPriceList()
        {
            // State 0 selects the rows still waiting to be handled.
            return await _valrelioMsNewDbClient.Queryable<DisplayStoreCustomPrice>().Where(x => x.State == 0).ToListAsync();
        }


        /// <summary>
        /// 修改定制报价状态
        /// </summary>
        /// <param name="guids"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public async Task<bool> UpdateDisplayStoreCustomPriceState(List<Guid> guids, int state)
        {
            // Sets State and UpdateTime on every row whose Id is in guids; true when at least one
            // row changed.
            return await _valrelioMsNewDbClient.Updateable<DisplayStoreCustomPrice>().SetColumns(x => new DisplayStoreCustomPrice()
            {
                State = state,
                UpdateTime = DateTime.Now
            }).Where(x => guids.Contains(x.Id)).ExecuteCommandAsync() > 0;
        }

        /// <summary>
        /// 修改定制报价的价格
        /// </summary>
        /// <param name="guids"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public async Task<bool> UpdateCustomPricePrice(List<Guid> guids, int state)
        {
            // Writes the same columns as UpdateDisplayStoreCustomPriceState, State and UpdateTime,
            // and no price column.
            return await _valrelioMsNewDbClient.Updateable<DisplayStoreCustomPrice>().SetColumns(x => new DisplayStoreCustomPrice()
            {
                State = state,
                UpdateTime = DateTime.Now
            }).Where(x => guids.Contains(x.Id)).ExecuteCommandAsync() > 0;
        }

        /// <summary>
        /// 删除定制报价修改状态失败的定制报价
        /// </summary>
        /// <param name="guids"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public async Task<bool> DelDisplayStoreCustomPrices(List<Guid> guids, int state)
        {
            // Deletes rows by Id alone, without reading the state argument; true when any row was
            // removed.
            return await _valrelioMsNewDbClient.Deleteable<DisplayStoreCustomPrice>().Where(x => guids.Contains(x.Id)).ExecuteCommandAsync() > 0;
        }
    }
}
