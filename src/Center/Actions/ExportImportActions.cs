/*
 * Adds an export action to plan, group, keyword and idea tabs only. The export command is chosen
 * by kind when the tab is built. On click, once CheckManager.SelectCheck accepts the selected
 * uuids, they go to that command with the options returned by ExportSelectWindow.
 */
using System;
using System.Collections.Generic;
using Editor.Application.Command;
using Editor.Application.ImportExport.Export;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;

namespace Editor.Application.Center
{
    public static partial class CenterActions
    {
        /// <summary>The export of the selected plans, groups, keywords or ideas.</summary>
        static partial void AddExportImportActions(CenterList aList)
        {
            Action<DBKey, List<long>, ExportSelectModel> export;
            switch (aList.Kind)
            {
                case EDataType.Plan: export = ExportCommand.PlanExport; break;
                case EDataType.Group: export = ExportCommand.GroupExport; break;
                case EDataType.Keyword: export = ExportCommand.KeywordExport; break;
                case EDataType.Idea: export = ExportCommand.IdeaExport; break;
                // Any other kind returns before AddAction, so its tab has no export action.
                default: return;
            }
            aList.AddAction("导出", list =>
            {
                List<long> uuids = list.GetSelectedUuids();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                ExportSelectModel model = ExportSelectWindow.Ask(list.Kind);
                // A null model from Ask ends the click without exporting.
                if (model != null)
                {
                    export(list.Key, uuids, model);
                }
            });
        }
    }
}
