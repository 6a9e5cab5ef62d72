/*
 * Abstracts how database connections are created and whether the target database is Oracle.
 */
using System.Data;
using System.Data.Common;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IConnectionFactory
    {
        IDbConnection Create();

        bool IsOracle();
    }
}
