using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.ImportExport.Export
{
    /// <summary>
    /// The copy of items to the system clipboard as text: a tab-separated table, a header line of
    /// the model's fields and one line per item. This layer has no clipboard; it builds the text
    /// and hands it to <see cref="ClipboardWriter"/>, which the program sets to put it on the clipboard.
    /// </summary>
    public abstract class ExportClipboard
    {
        /// <summary>Puts the text on the system clipboard (set by the program at its start).</summary>
        public static Action<string> ClipboardWriter { get; set; }
    }

    /// <summary>The clipboard export of one kind of item.</summary>
    public abstract class ExportClipboard<TModel, TKind> : ExportClipboard
        where TModel : class, new()
        where TKind : EditorBusiness<TModel, TKind>, new()
    {
        private readonly TaskCommand _Task;
        private readonly DBKey _Key;
        private readonly List<long> _Uuids;

        protected ExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aOption)
        {
            _Task = aTask;
            _Key = aKey;
            _Uuids = aUuids;
        }

        /// <summary>The items' text, or null when none of them is found.</summary>
        public string GetText()
        {
            if (_Key == null || _Uuids == null || _Uuids.Count == 0)
            {
                return null;
            }
            var wheres = new List<SqlWhere> { EditorBusiness<TModel, TKind>.Table.GetWhereContain(ESqlConnectionSign.NONE, EditorBusiness<TModel, TKind>.Table.UuidColumn, _Uuids) };
            List<TModel> rows = EditorBusiness<TModel, TKind>.GetList(_Key, wheres);
            if (rows.Count == 0)
            {
                return null;
            }
            PropertyInfo[] fields = typeof(TModel).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite).ToArray();
            var text = new StringBuilder();
            text.Append(string.Join("\t", fields.Select(f => f.Name))).Append("\r\n");
            int done = 0;
            foreach (TModel row in rows)
            {
                text.Append(string.Join("\t", fields.Select(f => Cell(f.GetValue(row))))).Append("\r\n");
                if (_Task != null)
                {
                    _Task.ReportValue(++done, rows.Count);
                }
            }
            return text.ToString();
        }

        /// <summary>Builds the text and puts it on the clipboard; false when there is nothing to copy.</summary>
        public bool ExportToClipboard()
        {
            string text = GetText();
            if (text == null)
            {
                return false;
            }
            ClipboardWriter?.Invoke(text);
            return true;
        }

        private static string Cell(object aValue)
        {
            string text = Convert.ToString(aValue, CultureInfo.InvariantCulture) ?? string.Empty;
            return text.Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");
        }
    }

    public class PlanExportClipboard : ExportClipboard<MPlan, BPlan>
    {
        public PlanExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aOption) : base(aTask, aKey, aUuids, aOption) { }
    }

    public class GroupExportClipboard : ExportClipboard<MGroup, BGroup>
    {
        public GroupExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aOption) : base(aTask, aKey, aUuids, aOption) { }
    }

    public class KeywordExportClipboard : ExportClipboard<MKeyword, BKeyword>
    {
        public KeywordExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aOption) : base(aTask, aKey, aUuids, aOption) { }
    }

    public class IdeaExportClipboard : ExportClipboard<MIdea, BIdea>
    {
        public IdeaExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aOption) : base(aTask, aKey, aUuids, aOption) { }
    }
}
