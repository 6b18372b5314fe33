using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Dto;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Quote statistics contract; extends IBaseRepository.
    /// </summary>
    public interface IStatisticRepository: IBaseRepository
    {
        /// <summary>
        /// 获取统计时间设置
        /// </summary>
        /// <returns></returns>
        Task<List<StatisticSetting>> GetStatisticSetting();

        /// <summary>
        /// 添加询价统计
        /// </summary>
        /// <param name="rfqStatistic"></param>
        /// <returns></returns>
        Task<int> AddRfqStatistic(RfqStatistic rfqStatistic);
        
        /// <summary>
        /// 获取第一个询价统计
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<RfqStatistic> GetRfqStatistic(Expression<System.Func<RfqStatistic, bool>> expression = null);

        /// <summary>
        /// 获取指定时间内询价统计
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        Task<List<RfqStatistic>> GetRfqStatisticListInRangeOfDate(DateTime startTime, DateTime endTime);

        /// <summary>
        /// 获取指定时间内询价统计汇总
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        Task<RfqStatisticSummaryDto> GetRfqStatisticSummary(DateTime startTime, DateTime endTime);
    }
}
