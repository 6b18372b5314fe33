/*
 * Declares a read of category attribute rows not updated for over a month and a batch update,
 * exposing only the base tenant handle rather than an entity client.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface ICategoryAttributeDataRepository : IBaseRepository
    {
        Task<List<CategoryAttributeData>> GetOverMonthNotUpdatedList();
        Task<int> UpdateByList(List<CategoryAttributeData> categoryAttributeDataList);
    }
}
