using System;
using System.Collections.Generic;
using System.Data;
using Editor.Application.Center.Dialogs;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Center
{
    /// <summary>The recycle bin of each centre tab: the kind's deleted rows and the restore of the selected ones.</summary>
    public static partial class CenterActions
    {
        static partial void AddRestoreActions(CenterList aList)
        {
            Func<DBKey, DataTable> reader;
            Action<DBKey, List<long>> restore;
            // Each kind pairs the deleted-table reader and the restore command of that same kind.
            // Mixing them would restore rows by uuids read from another table. Kinds not listed
            // get no recycle bin.
            switch (aList.Kind)
            {
                case EDataType.Plan: reader = BPlan.GetDeletedTable; restore = RestoreCommand.RestorePlan; break;
                case EDataType.Group: reader = BGroup.GetDeletedTable; restore = RestoreCommand.RestoreGroup; break;
                case EDataType.Keyword: reader = BKeyword.GetDeletedTable; restore = RestoreCommand.RestoreKeyword; break;
                case EDataType.Idea: reader = BIdea.GetDeletedTable; restore = RestoreCommand.RestoreIdea; break;
                case EDataType.Android: reader = BAndroid.GetDeletedTable; restore = RestoreCommand.RestoreAndroid; break;
                case EDataType.Ios: reader = BIos.GetDeletedTable; restore = RestoreCommand.RestoreIos; break;
                case EDataType.Phone: reader = BPhone.GetDeletedTable; restore = RestoreCommand.RestorePhone; break;
                case EDataType.Sublink: reader = BSublink.GetDeletedTable; restore = RestoreCommand.RestoreSublink; break;
                case EDataType.Highlight: reader = BHighlight.GetDeletedTable; restore = RestoreCommand.RestoreHighlight; break;
                case EDataType.SeniorCss: reader = BSeniorCss.GetDeletedTable; restore = RestoreCommand.RestoreSeniorCss; break;
                case EDataType.SeniorAndroid: reader = BSeniorAndroid.GetDeletedTable; restore = RestoreCommand.RestoreSeniorAndroid; break;
                case EDataType.SeniorImgLink: reader = BSeniorImgLink.GetDeletedTable; restore = RestoreCommand.RestoreSeniorImgLink; break;
                case EDataType.SeniorGolden: reader = BSeniorGolden.GetDeletedTable; restore = RestoreCommand.RestoreSeniorGolden; break;
                case EDataType.SeniorAndroidMulti: reader = BSeniorAndroidMulti.GetDeletedTable; restore = RestoreCommand.RestoreSeniorAndroidMulti; break;
                case EDataType.SeniorBooth: reader = BSeniorBooth.GetDeletedTable; restore = RestoreCommand.RestoreSeniorBooth; break;
                case EDataType.SeniorBanner: reader = BSeniorBanner.GetDeletedTable; restore = RestoreCommand.RestoreSeniorBanner; break;
                case EDataType.SeniorBooking: reader = BSeniorBooking.GetDeletedTable; restore = RestoreCommand.RestoreSeniorBooking; break;
                case EDataType.SeniorDetail: reader = BSeniorDetail.GetDeletedTable; restore = RestoreCommand.RestoreSeniorDetail; break;
                case EDataType.SeniorHunter: reader = BSeniorHunter.GetDeletedTable; restore = RestoreCommand.RestoreSeniorHunter; break;
                case EDataType.SeniorIos: reader = BSeniorIos.GetDeletedTable; restore = RestoreCommand.RestoreSeniorIos; break;
                case EDataType.SeniorIosMulti: reader = BSeniorIosMulti.GetDeletedTable; restore = RestoreCommand.RestoreSeniorIosMulti; break;
                default: return;
            }
            aList.AddAction("回收站", list =>
            {
                // The key is read once per click. The reader and restore both use it for as long
                // as the window stays open, even if the list's key changes meanwhile.
                DBKey key = list.Key;
                // The account check runs first. A null key also ends the action before any table
                // is read.
                if (!CheckManager.AccountEmptyCheck() || key == null)
                {
                    return;
                }
                // The window calls the reader and the restore itself. It gets delegates, not a
                // table.
                new RecycleBinWindow("回收站", () => reader(key), uuids => restore(key, uuids)).ShowDialog();
            });
        }
    }
}
