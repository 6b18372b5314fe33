/*
 * Declares two BingSubmission operations, a read of rows not yet uploaded and a batch state
 * update, on top of the inherited single-entity client.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using SqlSugar;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface IBingSubmissionRepository : IBaseRepository<BingSubmission>
    {
        Task<List<BingSubmission>> GetNotUploadBingSubmissions();
        Task<int> UpdateBingSubmissionsState(List<BingSubmission> bingSubmissionList);
    }
}
