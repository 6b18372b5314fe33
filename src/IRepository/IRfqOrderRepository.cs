using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Quote request contract; extends IBaseRepository.
    /// </summary>
    public interface IRfqOrderRepository: IBaseRepository
    {

        /// <summary>
        /// 获取指定时间段的询价单列表
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        Task<List<BomMaster>> GetRfqOrderWithDetailListInRangeOfDate(DateTime startTime, DateTime endTime);

        /// <summary>
        /// 根据Id获取询价单明细
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<List<BomDetail>> GetRfqOrderById(Guid id);

        /// <summary>
        /// 根据参数获取询价单明细
        /// </summary>
        /// <param name="id"></param>
        /// <param name="partNo"></param>
        /// <param name="mfg"></param>
        /// <returns></returns>
        Task<BomDetail> GetRfqOrderByParam(Guid? id, string partNo = null, string mfg = null);
    }
}
