/*
 * Supplies the message texts as static properties. Each property returns its own identifier
 * through nameof, so the text is fixed when the code is compiled and no lookup happens at run
 * time. Callers receive the same string for a property every time.
 */
namespace Editor.Application.Entities
{
    /// <summary>
    /// The message texts of the word edit commands. No text table is here, so each returns its
    /// own name.
    /// </summary>
    public static class Msg
    {
        /// <summary>
        /// Because nameof yields the identifier, renaming any property here also changes the text
        /// its callers receive. Anything that compares or stores these texts depends on the exact
        /// spelling, casing included.
        /// </summary>
        public static string AccountRecord { get { return nameof(AccountRecord); } }
        public static string Anne4Ry0 { get { return nameof(Anne4Ry0); } }
        public static string BU4byUeX { get { return nameof(BU4byUeX); } }
        /// <summary>
        /// Identifiers with underscores and upper case come back exactly as written, and those with
        /// mixed letters and digits keep every character.
        /// </summary>
        public static string BW_BATCH_REPLACE { get { return nameof(BW_BATCH_REPLACE); } }
        public static string BW_OPERATION_FAIL { get { return nameof(BW_OPERATION_FAIL); } }
        public static string BandNotFoundSymbolpNlFrH { get { return nameof(BandNotFoundSymbolpNlFrH); } }
        public static string CCprfTe4 { get { return nameof(CCprfTe4); } }
        public static string CircularDependency { get { return nameof(CircularDependency); } }
        public static string CopyRsMw97Vg { get { return nameof(CopyRsMw97Vg); } }
        public static string CostPerForm { get { return nameof(CostPerForm); } }
        public static string DescriptionTable { get { return nameof(DescriptionTable); } }
        public static string ExecutionStatusTable { get { return nameof(ExecutionStatusTable); } }
        public static string Glory { get { return nameof(Glory); } }
        public static string IllegalDeleteRulesFjhluiqz { get { return nameof(IllegalDeleteRulesFjhluiqz); } }
        public static string IllegalReferenceIjpbQi3V { get { return nameof(IllegalReferenceIjpbQi3V); } }
        public static string InternalServerErrorDGuwPti5 { get { return nameof(InternalServerErrorDGuwPti5); } }
        public static string InterprocessEventWithMore0CallbacksP7f { get { return nameof(InterprocessEventWithMore0CallbacksP7f); } }
        public static string IntgGO6 { get { return nameof(IntgGO6); } }
        public static string ItemsODIgoy { get { return nameof(ItemsODIgoy); } }
        public static string KeyboardNavigationPnvvE { get { return nameof(KeyboardNavigationPnvvE); } }
        public static string ListAppExc3def7eg4 { get { return nameof(ListAppExc3def7eg4); } }
        public static string ListAppPc0EWd { get { return nameof(ListAppPc0EWd); } }
        public static string LogPerformanceTree8ZpK { get { return nameof(LogPerformanceTree8ZpK); } }
        public static string MTiuexcb { get { return nameof(MTiuexcb); } }
        public static string MessagesAndroidXJssK { get { return nameof(MessagesAndroidXJssK); } }
        public static string MtildeoF { get { return nameof(MtildeoF); } }
        public static string PreExistedDgEHZpI { get { return nameof(PreExistedDgEHZpI); } }
        public static string QcN2DRq3 { get { return nameof(QcN2DRq3); } }
        public static string SizeOutOfRangeDiArafaG { get { return nameof(SizeOutOfRangeDiArafaG); } }
        public static string ThreadLocalHomeO3Pv { get { return nameof(ThreadLocalHomeO3Pv); } }
        public static string TopApiKxYo { get { return nameof(TopApiKxYo); } }
        public static string TransactionMultilinkedAppJoined { get { return nameof(TransactionMultilinkedAppJoined); } }
        public static string ULxkS4sU { get { return nameof(ULxkS4sU); } }
        public static string UnderlineColorLengthQweyUyVez { get { return nameof(UnderlineColorLengthQweyUyVez); } }
        public static string UpperCaseTaskType6gSzYQc { get { return nameof(UpperCaseTaskType6gSzYQc); } }
        /// <summary>
        /// Adding a message means adding one more property in the same form. No other table has to
        /// change for it to return its name.
        /// </summary>
        public static string WORD_QUICK_DELETE { get { return nameof(WORD_QUICK_DELETE); } }
    }
}
