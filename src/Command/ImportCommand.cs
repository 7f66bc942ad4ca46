/*
 * Opens the import window for the given database key as a modal dialog centred over the main
 * window, and sends any exception that reaches the catch to the error printer.
 */
using Editor.Domain.Common;
using System;
using Editor.Domain;
using System.Windows.Threading;
using Pro.Common;
using Editor.Application.ImportExport.Import;
using System.Windows;


namespace Editor.Application.Command
{
    public class ImportCommand
    {
        internal static void Import(DBKey aKey)
        {

            try
            {
                InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
                {
                    ImportWindow aImportWindow = new ImportWindow(aKey);
                    // The owner has to be set before ShowDialog so that CenterOwner can place the
                    // dialog over the main window.
                    aImportWindow.Owner = System.Windows.Application.Current.MainWindow;
                    aImportWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    aImportWindow.ShowDialog();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                MainModel.DBMeta.Print.Error(ex);
            }

        }
    }
}
