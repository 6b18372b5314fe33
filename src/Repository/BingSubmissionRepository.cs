/*
 * Reads and updates Bing submission rows through the entity-scoped Context, fetching pending rows
 * and then writing back their new state.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class BingSubmissionRepository : BaseRepository<BingSubmission>, IBingSubmissionRepository
    {
        public BingSubmissionRepository(ISqlSugarClient context) : base(context)
        {
        }

        /// <summary>
        /// 获取尚未上传至Bing的提交信息
        /// </summary>
        /// <returns></returns>
        public async Task<List<BingSubmission>> GetNotUploadBingSubmissions()
        {
            // State 0 marks rows not yet uploaded; Take(10000) caps one batch, so rows beyond the
            // cap stay pending for a later call once earlier rows leave State 0.
            return await Context.Queryable<BingSubmission>().Where(b => b.State == 0).Take(10000).ToListAsync();
        }

        /// <summary>
        /// 修改Bing提交记录状态
        /// </summary>
        /// <param name="bingSubmissionList"></param>
        /// <returns></returns>
        public async Task<int> UpdateBingSubmissionsState(List<BingSubmission> bingSubmissionList)
        {
            // Only State and UpdateTime are written, matched row by row on ID, so other field
            // changes on the passed objects are ignored.
            return await Context.Updateable(bingSubmissionList)
                .UpdateColumns(c => new { c.State, c.UpdateTime })
                .WhereColumns(c => new { c.ID }).ExecuteCommandAsync();
        }
    }
}
