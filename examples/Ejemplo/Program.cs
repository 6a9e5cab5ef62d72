using System;
using System.Data;
using Ophelia.Server.Domain.Model;
using Ophelia.Server.Domain.Transversales.Helper;

namespace Ejemplo
{
    /// <summary>
    /// Ejemplo de uso: cadena de conexión de un producto, error del catálogo para un alias que el
    /// archivo no tiene y menú construido desde un DataSet.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage(), new RequestMessage() { Producto = "Seven" });
            Console.WriteLine("Cadena de conexión de Seven: " + respuesta.CadenaConexion);

            respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage(), new RequestMessage() { Producto = "Hosvital" });
            Console.WriteLine("Error para el alias de Hosvital: " + respuesta.Error.CodigoError + " / " + respuesta.Error.MensajeError);

            DataTable tabla = new DataTable();
            tabla.Columns.Add("cod_menu");
            tabla.Columns.Add("cod_nodo");
            tabla.Columns.Add("nom_menu");
            tabla.Rows.Add("1", "0", "Nómina");
            tabla.Rows.Add("2", "1", "Liquidación");
            DataSet datos = new DataSet();
            datos.Tables.Add(tabla);
            foreach (Menu menu in MenuHelper.ObtenerMenu(datos))
                Console.WriteLine("Menú " + menu.IdMenu + " (padre " + menu.IdPadre + "): " + menu.Name);
        }
    }
}
