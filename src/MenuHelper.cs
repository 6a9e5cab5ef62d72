/*
 * Turns the first table of a DataSet into a flat list of Menu objects, each holding an id, a
 * parent id and a name.
 */
using System.Collections.Generic;
using System.Data;

using Ophelia.Server.Domain.Model;
using Ophelia.Server.Domain.Logging;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public class MenuHelper
    {
        public static List<Menu> ObtenerMenu(DataSet dataSet)
        {
            List<Menu> menus = new List<Menu>();

            // When there are no tables or the first table has no rows, the result is an empty
            // list, not null. Tables after the first are ignored.
            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow r in dataSet.Tables[0].Rows)
                {
                    Menu m = new Menu();

                    // Empty cells come back as DBNull, whose ToString gives an empty string. If a
                    // column is missing from the table, the indexer throws.
                    m.IdMenu = r["cod_menu"] != null ? r["cod_menu"].ToString() : "";
                    // The parent link is only copied from cod_nodo here. No tree is built, so
                    // callers must rebuild the hierarchy from IdPadre.
                    m.IdPadre = r["cod_nodo"] != null ? r["cod_nodo"].ToString() : "";
                    m.Name = r["nom_menu"] != null ? r["nom_menu"].ToString() : "";

                    menus.Add(m);
                }
            }

            return menus;
        }


    }
}
