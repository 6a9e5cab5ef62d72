/*
 * Unit-of-work contract that exposes committing through SaveChanges and cleanup through Dispose.
 */
namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IUnitOfWork
    {
        void Dispose();

        void SaveChanges();
    }
}
