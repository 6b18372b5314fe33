using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Contract for custom prices, including bulk disabling by inquiry age.
    /// </summary>
    public interface ICustomPriceRepository
    {
        /// <summary>
        /// 禁用超过10天没有询价的自定义价格
        /// </summary>
        /// <returns></returns>
        Task<int> DisableCustomPriceOverLast10Day();

        /// <summary>
        /// 禁用超过1天没有询价的自定义价格
        /// </summary>
        /// <returns></returns>
        Task<int> DisableCustomPriceOverLastDay();

        /// <summary>
        /// 根据ids列表找对应的自定义价格
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        Task<List<CustomPrice>> GetByIds(List<int> ids);

        /// <summary>
        /// 根据品牌和型号获取自定义价格
        /// </summary>
        /// <param name="partNo"></param>
        /// <param name="mfg"></param>
        /// <returns></returns>
        Task<CustomPrice> GetByPartNoMFG(string partNo, string mfg);

        /// <summary>
        /// 更新单条自定义价格
        /// </summary>
        /// <param name="customPrice"></param>
        /// <returns></returns>
        Task<bool> UpdateCustomPrice(CustomPrice customPrice);

        /// <summary>
        /// 更新多条自定义价格
        /// </summary>
        /// <param name="customPrices"></param>
        /// <returns></returns>
        Task<bool> UpdateCustomPrices(List<CustomPrice> customPrices);
        
        /// <summary>
        /// Inserts a single custom price and reports success as a flag.
        /// </summary>
        Task<bool> InsertCustomPrice(CustomPrice customPrice);
    }
}
