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
