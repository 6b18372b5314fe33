using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Custom product contract; extends IBaseRepository.
    /// </summary>
    public interface ICustomProductRepository: IBaseRepository
    {
        /// <summary>
        /// 根据ids列表和isFeatured状态获取自定义产品
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="isFeatured"></param>
        /// <returns></returns>
        Task<List<CustomProduct>> GetListByIdsAndFeature(List<int?> ids, bool isFeatured = true);

        /// <summary>
        /// 更新自定义产品的IsFeatured
        /// </summary>
        /// <param name="customProducts"></param>
        /// <returns></returns>
        Task<int> UpdateIsFeatured(List<CustomProduct> customProducts);

        /// <summary>
        /// 更新isHot为0
        /// </summary>
        /// <returns></returns>
        Task<int> UpdateIsNotHot();

        /// <summary>
        /// 批量添加自定义产品
        /// </summary>
        /// <param name="customProducts"></param>
        /// <returns></returns>
        Task<int> AddList(List<CustomProduct> customProducts);

        /// <summary>
        /// 同时更新和新增自定义产品
        /// </summary>
        /// <param name="customProducts"></param>
        /// <returns></returns>
        Task<int> AddOrUpdateList(List<CustomProduct> customProducts);
        
        /// <summary>
        /// 根据条件表达式获取对应的自定义产品
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        Task<List<CustomProduct>> GetList(Expression<System.Func<CustomProduct, bool>> expression = null, int? count = null);
    }
}
