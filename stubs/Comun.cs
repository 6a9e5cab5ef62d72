// Stand-in for the product library that unpacks stored passwords, which cannot be had here. It
// decodes nothing: it returns the stored value as it is.
namespace Ophelia.Kactus
{
    /// <summary>
    /// Funciones comunes del producto; solo el método que usa ObtenerCadenaConexion.
    /// </summary>
    public class Comun
    {
        /// <summary>
        /// Devuelve la clave almacenada sin cambios.
        /// </summary>
        public string DesempaquetarClaveProgramasKactus(string pClave, bool pDesempaquetar, string pMotor)
        {
            return pClave;
        }
    }
}
