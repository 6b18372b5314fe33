using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.ScheduledTask;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Contract for scheduled job settings, keyed by job name.
    /// </summary>
    public interface ITaskJobRepository
    {
        /// <summary>
        /// 根据名称更新定时作业
        /// </summary>
        /// <param name="taskJob"></param>
        /// <param name="updateColumns"></param>
        /// <returns></returns>
        Task<int> UpdateTaskJobByName(TaskJob taskJob, Expression<System.Func<TaskJob, object>> updateColumns);
        
        /// <summary>
        /// 获取生效中的定时作业列表
        /// </summary>
        /// <returns></returns>
        Task<List<TaskJob>> GetEnabledTaskJobList();
        
        /// <summary>
        /// 根据名称获取定时作业任务
        /// </summary>
        /// <param name="jobName"></param>
        /// <returns></returns>
        Task<TaskJob> GetTaskJobByName(string jobName);
    }
}
