using System;
using System.Collections.Generic;
using System.Globalization;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.BLL.ImportExport.Batch
{
    /// <summary>The batch add, update and delete of rows typed or pasted in the export's cells.</summary>
    public static class BatchRows
    {
        /// <summary>
        /// Writes the rows of the kind: aAction Interface adds them as new rows, Type changes the
        /// rows with their UUIDs, Table moves the rows with their UUIDs into the recycle bin. A
        /// first line of cell names (as the export writes it) names the cells; without one the
        /// cells are in the export's order. The result holds how many rows were written.
        /// </summary>
        public static AdvEditResult Run(TaskCommand aTask, DBKey aKey, EDataType aKind, EDataType aAction, string aText)
        {
            IRowTable table = RowFile.GetTable(aKind);
            if (table == null)
            {
                throw new ArgumentException("No batch rows for " + aKind, "aKind");
            }
            List<string[]> rows = RowFile.ParseText(aText);
            string[] header = null;
            if (rows.Count > 0 && string.Equals(rows[0][0].Trim(), table.RowColumns[0], StringComparison.OrdinalIgnoreCase))
            {
                header = rows[0];
                rows.RemoveAt(0);
            }
            int count;
            switch (aAction)
            {
                case EDataType.Interface:
                    count = table.WriteRows(aKey, header, rows, ERowWrite.Add, null, null, aTask);
                    break;
                case EDataType.Type:
                    count = table.WriteRows(aKey, header, rows, ERowWrite.Update, null, null, aTask);
                    break;
                case EDataType.Table:
                    var uuids = new List<long>();
                    foreach (string[] row in rows)
                    {
                        long uuid;
                        if (long.TryParse(row[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out uuid))
                        {
                            uuids.Add(uuid);
                        }
                    }
                    count = table.DeleteRows(aKey, uuids);
                    break;
                default:
                    throw new ArgumentException("No batch action " + aAction, "aAction");
            }
            return new AdvEditResult { Result = aTask == null || !aTask.IsCancel, SuccessCount = count };
        }
    }
}
