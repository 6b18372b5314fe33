/*
 * Typed unit of work that builds repositories bound to its own client and reports commit success
 * as a bool.
 */
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository.UnitOfWorks
{
    public class UnitOfWork<T> : UnitOfWork, ISugarUnitOfWorkClear
    {
        public UnitOfWork(ISqlSugarClient db) : base(db)
        {

        }

        /// <summary>
        /// Creates the repository through its parameterless constructor and, when it is an
        /// ISugarRepository, points its Context at this Db.
        /// </summary>
        public RepositoryType GetMyRepository<RepositoryType>() where RepositoryType : new()
        {
            var repository = new RepositoryType();
            if (repository is ISugarRepository sugarRepository)
            {
                sugarRepository.Context = Db;
            }
            return repository;
        }

        /// <summary>
        /// Hides the base void Commit; a failed commit rethrows after rollback, so false is never
        /// returned.
        /// </summary>
        public bool Commit()
        {
            base.Commit();
            return true;
        }
    }
}
