using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using System.Linq;

namespace common_cs
{
    public class UltraGridHelper
    {
        /// <summary>
        /// Markiert alle Zeilen (auch in dem entsprechenden Grid) deren Inhalt (in der Spalte sCellId) in der
        /// Liste von selectedIDS enthalten ist 
        /// </summary>
        /// <param name="grid">Das UltraGrid</param>
        /// <param name="selectedIDS">Liste von Document.ID's</param>
        /// <param name="sCellId">Spalte in der die ID's im Grid enthalten sind</param>
        public static void SetSelectedRows(UltraGrid grid, List<string> selectedIDS, string sCellId)
        {
            IEnumerable<UltraGridRow> query = grid.Rows.Where(c => selectedIDS.Find(delegate (string i)
            {
                return i == c.Cells[sCellId].Text;
            }) != null);

            if (query != null)
            {
                UltraGridRow[] entries = query.ToArray().Where(c => c.Activation != Activation.Disabled).ToArray();

                grid.Selected.Rows.AddRange(entries);
            }
        }

        /// <summary>
        /// Gibt die Objekte der selektierten Rows als Liste zurück
        /// </summary>
        /// <param name="grid">Das UltraGrid</param>
        /// <param name="sCellId">Spalte in der die Objekte im Grid enthalten sind</param>
        public static List<string> GetSelectedRowsFromGrid(UltraGrid grid, string sCellId)
        {
            List<string> selectedIDs = new List<string>();

            for (int n = 0, len = grid.Selected.Rows.Count; n < len; n++)
            {
                if (grid.Selected.Rows[n].VisibleIndex != -1 && grid.Selected.Rows[n].Activation != Activation.Disabled)
                {
                    selectedIDs.Add(grid.Selected.Rows[n].Cells[sCellId].Text);
                }
            }

            return selectedIDs;
        }

        /// <summary>
        /// Gibt die Indizes der selektierten Rows zurück
        /// </summary>
        /// <param name="grid">Das UltraGrid</param>
        public static int[] GetSelectedRowIndizes(UltraGrid grid)
        {
            int[] indizes = new int[grid.Selected.Rows.Count];

            for (int n = 0, len = grid.Selected.Rows.Count; n < len; n++)
            {
                if(grid.Selected.Rows[n].Band.Index == 0)
                    indizes[n] = grid.Selected.Rows[n].Index;
                else
                    indizes[n] = grid.Selected.Rows[n].ParentRow.Index;
            }

            return indizes;
        }

        /// <summary>
        /// Markiert die Rows mit den angegebenen Indizes auf dem Grid
        /// </summary>
        /// <param name="grid">Das UltraGrid</param>
        public static void SetSelectedRowIndizes(UltraGrid grid, int[] indizes)
        {
            for (int n = 0, len = indizes.Length; n < len; n++)
            {
                if(grid.Rows.Count > 0 && indizes[n] <= grid.Rows.Count - 1)
                {
                    if (grid.Rows[indizes[n]].Activation != Activation.Disabled)
                        grid.Selected.Rows.Add(grid.Rows[indizes[n]]);

                    //Active Row auf die Erste der Selektierten setzen

                    if (n == 0 && grid.Selected.Rows.Count > 0 && grid.Selected.Rows[0].Activation != Activation.Disabled)
                    {
                        grid.ActiveRow = grid.Selected.Rows[0];
                    }
                }
            }
        }

        /// <summary>
        /// Setzt die Aktivierung der child bands auf die der Parentrow
        /// </summary>
        /// <param name="row">Die Parentrow</param>
        public static void SetChildBands2ParentActivationState(UltraGridRow row)
        {
            if(row.ChildBands.Count > 0)
            {
                foreach (UltraGridChildBand childBand in row.ChildBands)
                {
                    foreach (UltraGridRow childBandRow in childBand.Rows)
                    {
                        childBandRow.Activation = row.Activation;
                    }
                }
            }
        }
    }
}
