using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.BLL.ImportExport.Import
{
    /// <summary>Brings the rows of an export file into an account.</summary>
    public static class CsvImport
    {
        /// <summary>
        /// Writes the file's rows, parents first: in a file exported from this account (its name,
        /// &lt;kind&gt;_&lt;account&gt;_&lt;time&gt;.csv, says so) a row changes the account's row with its UUID,
        /// or else is a new row; in any other file every row is new, since UUIDs are only unique
        /// within one account. A new row's children in the file go under it; in another account's
        /// file a row whose parent is not a row of the file that this import wrote fails. The rows
        /// the import adds get UUIDs above all the account ever had, so no later row of the file
        /// meets them.
        /// The result holds how many rows were written; Result is false when the task was cancelled.
        /// </summary>
        public static AdvEditResult Import(TaskCommand aTask, DBKey aKey, string aPath)
        {
            string[] name = Path.GetFileNameWithoutExtension(aPath).Split('_');
            ERowWrite mode = name.Length == 3 && name[1] == aKey.Key ? ERowWrite.Import : ERowWrite.Add;
            var maps = new Dictionary<EDataType, Dictionary<long, long>>();
            var result = new AdvEditResult { Result = true };
            foreach (RowSection section in RowFile.Read(aPath).OrderBy(s => Array.IndexOf(RowFile.Kinds, s.Kind)))
            {
                IRowTable table = RowFile.GetTable(section.Kind);
                Dictionary<long, long> parentMap, uuidMap;
                if (!maps.TryGetValue(table.ParentType, out parentMap) && mode == ERowWrite.Add)
                {
                    parentMap = new Dictionary<long, long>();
                }
                if (!maps.TryGetValue(section.Kind, out uuidMap))
                {
                    maps[section.Kind] = uuidMap = new Dictionary<long, long>();
                }
                result.SuccessCount += table.WriteRows(aKey, section.Header, section.Rows, mode, parentMap, uuidMap, aTask);
                if (aTask != null && aTask.IsCancel)
                {
                    result.Result = false;
                    break;
                }
            }
            return result;
        }
    }
}
