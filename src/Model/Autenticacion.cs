namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Entrada del archivo XML de autenticación; nada lee sus datos.
    /// </summary>
    public class Autenticacion
    {
    }
}
