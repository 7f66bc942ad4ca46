using System;
using System.Data;
using Editor.BLL.Report;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.BLL.EditorDB
{
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>
        /// The rows a centre tab lists, each with its figures of the editor report for the range.
        /// </summary>
        public static DataTable GetCenterTable(DBKey aKey, EDataType aParentType, long aParentUuid, DateTime aStart, DateTime aEnd)
        {
            DataTable table = GetCenterTable(aKey, aParentType, aParentUuid);
            BEditorReport.AddFigures(table, aKey, Table.ItemType, ColumnOf("ID"), aStart, aEnd);
            return table;
        }
    }
}
