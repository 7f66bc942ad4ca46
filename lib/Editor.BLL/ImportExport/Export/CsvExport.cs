using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Config;

namespace Editor.BLL.ImportExport.Export
{
    /// <summary>
    /// The one export: writes the chosen items (the account: all its plans) and, as the choices
    /// say, the items under them into a new file (RowFile) in the download folder. The five
    /// exports differ only in the kind they start from.
    /// </summary>
    public abstract class CsvExport
    {
        private readonly TaskCommand _Command;
        private readonly DBKey _Key;
        private readonly List<long> _Uuids;
        private readonly ExportSelectModel _Model;

        protected CsvExport(TaskCommand aCommand, DBKey aKey, List<long> aUuids, ExportSelectModel aModel)
        {
            _Command = aCommand;
            _Key = aKey;
            _Uuids = aUuids;
            _Model = aModel ?? new ExportSelectModel();
        }

        /// <summary>The file written, once the export has succeeded.</summary>
        public string FilePath { get; private set; }

        /// <summary>Writes the file; false when the task was cancelled.</summary>
        protected bool Export(EDataType aKind)
        {
            var sections = new List<RowSection>();
            List<long> groups = null;
            if (aKind == EDataType.Account || aKind == EDataType.Plan)
            {
                List<long> plans = Read(sections, EDataType.Plan, aKind == EDataType.Account ? null : _Uuids, false, true);
                groups = Read(sections, EDataType.Group, plans, true, _Model.ExportGroup);
            }
            else if (aKind == EDataType.Group)
            {
                groups = Read(sections, EDataType.Group, _Uuids, false, true);
            }
            else
            {
                Read(sections, aKind, _Uuids, false, true);
            }
            if (groups != null && _Model.ExportKeyword)
            {
                Read(sections, EDataType.Keyword, groups, true, true);
            }
            if (groups != null && _Model.ExportIdea)
            {
                Read(sections, EDataType.Idea, groups, true, true);
            }
            if (_Command != null && _Command.IsCancel)
            {
                return false;
            }
            string name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2:yyyyMMddHHmmssfff}.csv", aKind == EDataType.Account ? "Account" : RowFile.GetTable(aKind).TableName, _Key.Key, DateTime.Now);
            string path = Path.Combine(EditorConfig.DownloadFolder, name);
            RowFile.Write(path, sections);
            FilePath = path;
            return true;
        }

        /// <summary>Reads the rows of the kind (with these UUIDs, or under these parents) and, if aWrite, puts them in a section; their UUIDs.</summary>
        private List<long> Read(List<RowSection> aSections, EDataType aKind, List<long> aUuids, bool aByParent, bool aWrite)
        {
            if (_Command != null)
            {
                _Command.ReportValue(aSections.Count, RowFile.Kinds.Length);
            }
            IRowTable table = RowFile.GetTable(aKind);
            List<string[]> rows = table.ReadRows(_Key, aUuids, aByParent);
            if (aWrite)
            {
                aSections.Add(new RowSection { Kind = aKind, Header = table.RowColumns, Rows = rows });
            }
            return rows.Select(r => long.Parse(r[0], CultureInfo.InvariantCulture)).ToList();
        }
    }

    /// <summary>The account's plans, and under them as the choices say.</summary>
    public class AccountExport : CsvExport
    {
        public AccountExport(TaskCommand aCommand, DBKey aKey, ExportSelectModel aModel) : base(aCommand, aKey, null, aModel) { }

        public bool ToAccountExport()
        {
            return Export(EDataType.Account);
        }
    }

    /// <summary>The chosen plans, and under them as the choices say.</summary>
    public class PlanExportCsv : CsvExport
    {
        public PlanExportCsv(TaskCommand aCommand, DBKey aKey, List<long> aUuids, ExportSelectModel aModel) : base(aCommand, aKey, aUuids, aModel) { }

        public bool ToPlanExport()
        {
            return Export(EDataType.Plan);
        }
    }

    /// <summary>The chosen groups, and under them as the choices say.</summary>
    public class GroupExportCsv : CsvExport
    {
        public GroupExportCsv(TaskCommand aCommand, DBKey aKey, List<long> aUuids, ExportSelectModel aModel) : base(aCommand, aKey, aUuids, aModel) { }

        public bool ToGroupExport()
        {
            return Export(EDataType.Group);
        }
    }

    public class KeywordExportCsv : CsvExport
    {
        public KeywordExportCsv(TaskCommand aCommand, DBKey aKey, List<long> aUuids, ExportSelectModel aModel) : base(aCommand, aKey, aUuids, aModel) { }

        public bool ToKeywordExport()
        {
            return Export(EDataType.Keyword);
        }
    }

    public class IdeaExportCsv : CsvExport
    {
        public IdeaExportCsv(TaskCommand aCommand, DBKey aKey, List<long> aUuids, ExportSelectModel aModel) : base(aCommand, aKey, aUuids, aModel) { }

        public bool ToIdeaExport()
        {
            return Export(EDataType.Idea);
        }
    }
}
