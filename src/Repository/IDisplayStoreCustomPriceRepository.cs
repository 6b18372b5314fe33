using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    /// <summary>
    /// Display-page custom price contract; extends IBaseRepository.
    /// </summary>
    public interface IDisplayStoreCustomPriceRepository : IBaseRepository
    {
        /// <summary>
        /// 显示页自定义价格列表
        /// </summary>
        /// <returns></returns>
        Task<List<DisplayStoreCustomPrice>> GetDisplayStoreCustomPriceList();

        /// <summary>
        /// 批量修改显示页自定义价格状态
        /// </summary>
        /// <param name="guids"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        Task<bool> UpdateDisplayStoreCustomPriceState(List<Guid> guids, int state);

        /// <summary>
        /// 批量删除显示页自定义价格
        /// </summary>
        /// <param name="guids"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        Task<bool> DelDisplayStoreCustomPrices(List<Guid> guids, int state);
    }
}
