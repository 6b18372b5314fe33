/*
 * Reads and updates TaskJob scheduling rows. It goes through _scheduledTaskDbClient, whereas the
 * other repositories here use _valrelioMsNewDbClient.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.ScheduledTask;
using Valrelio.ScheduledTaskSystem.Model.Enum;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common.Extension;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class TaskJobRepository : BaseRepository, ITaskJobRepository
    {
        public TaskJobRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<int> UpdateTaskJobByName(TaskJob taskJob, Expression<Func<TaskJob, object>> updateColumns)
        {
            // Matches on TaskJobName instead of the primary key, so every row sharing the name
            // gets updated. Only the columns selected by updateColumns are written.
            return await _scheduledTaskDbClient.Updateable(taskJob).UpdateColumns(updateColumns).WhereColumns(t => new { TaskJobName = t.TaskJobName }).ExecuteCommandAsync();
        }

        public async Task<List<TaskJob>> GetEnabledTaskJobList()
        {
            // Any status other than Pause counts as enabled here.
            return await _scheduledTaskDbClient.Queryable<TaskJob>().Where(t => t.Status != TaskJobStatusEnum.Pause.ToInt()).ToListAsync();
        }

        public async Task<TaskJob> GetTaskJobByName(String jobName)
        {
            // Returns the first job whose TaskJobName equals jobName.
            return await _scheduledTaskDbClient.Queryable<TaskJob>().FirstAsync(t => t.TaskJobName == jobName);
        }
    }
}
