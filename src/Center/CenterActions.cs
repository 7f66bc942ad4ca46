using System;
using System.Collections.Generic;
using Editor.Application.Center.Dialogs;
using Editor.Application.Manager;
using Editor.Domain.Common;

namespace Editor.Application.Center
{
    /// <summary>
    /// Puts the commands of each kind of item on its centre tab. Each command family adds its
    /// buttons in its own part of this class.
    /// </summary>
    public static partial class CenterActions
    {
        public static void AddTo(CenterList aList)
        {
            AddEditActions(aList);
            AddAddActions(aList);
            AddWordActions(aList);
            AddUrlActions(aList);
            AddImageActions(aList);
            AddPriceLogoPhoneActions(aList);
            AddCopyPasteActions(aList);
            AddRestoreActions(aList);
            AddExportImportActions(aList);
        }

        /// <summary>
        /// With rows selected, asks for the model in its plain dialog and runs the command on them.
        /// </summary>
        private static void RunOnSelected<T>(CenterList aList, string aTitle, Action<DBKey, List<long>, T> aCommand) where T : class, new()
        {
            List<long> uuids = aList.GetSelectedUuids();
            if (aList.Key == null || !CheckManager.SelectCheck(uuids))
            {
                return;
            }
            T model = ModelDialog<T>.Ask(aTitle);
            if (model != null)
            {
                aCommand(aList.Key, uuids, model);
            }
        }

        static partial void AddEditActions(CenterList aList);

        static partial void AddAddActions(CenterList aList);

        static partial void AddWordActions(CenterList aList);

        static partial void AddUrlActions(CenterList aList);

        static partial void AddImageActions(CenterList aList);

        static partial void AddPriceLogoPhoneActions(CenterList aList);

        static partial void AddCopyPasteActions(CenterList aList);

        static partial void AddRestoreActions(CenterList aList);

        static partial void AddExportImportActions(CenterList aList);
    }
}
