/*
 * Dialog window that lets the user pick one plan from a combo box and hands its UUID back through
 * public fields. The constructor attaches the window to the main window, wires both buttons and
 * fills the list; the caller reads ReturnResult and ReturnPlanuuid after the window closes. Plans
 * are listed only when the dialog's key matches the current database key, so any other key leaves
 * the list empty.
 */
namespace Editor.Application.Selector
{
    using Editor.Application.CustomControls.CustomTreeView;
    using Editor.Application.Manager;
    using Editor.Domain.Common;
    using Pro.ExControls.Windows;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;

    public partial class PlanSelector
    {
        /// <summary>
        /// True only when Save closed the window with a non-zero plan UUID; Cancel sets it false.
        /// </summary>
        public bool ReturnResult;

        /// <summary>
        /// UUID of the chosen plan, unboxed from the selected item's Value; 0 means no plan was
        /// chosen.
        /// </summary>
        public long ReturnPlanuuid;

        private DBKey Key { get; set; }

        public PlanSelector(DBKey aKey)
        {
            this.Key = aKey;
            this.InitializeComponent();
            base.Owner = System.Windows.Application.Current.MainWindow;
            base.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.Button_Save.Click += new RoutedEventHandler(this.Button_Save_Click);
            this.Button_Cancel.Click += new RoutedEventHandler(this.Button_Cancel_Click);
            this.Init();
        }

        /// <summary>
        /// Keys are compared by their string forms, so a null key or one differing from
        /// MainManager.CurrentDBKey yields an empty collection; on an exception, the items added so
        /// far are still returned.
        /// </summary>
        internal static ObservableCollection<CommonControlItem> GetPlanItemsBySource(DBKey key)
        {
            ObservableCollection<CommonControlItem> collection = new ObservableCollection<CommonControlItem>();
            try
            {
                if ((key != null) && (key.ToString() == MainManager.CurrentDBKey.ToString()))
                {
                    foreach (TreeViewNode node in MainManager.GetTreePlanNodes())
                    {
                        CommonControlItem item = new CommonControlItem();
                        item.Text = node.Data.Name;
                        item.Id = node.Data.ID;
                        // Value carries the UUID, which SelectedValuePath points at and
                        // Button_Save_Click casts back to long.
                        item.Value = node.Data.UUID;
                        collection.Add(item);
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error(exception);
            }
            return collection;
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.ReturnResult = false;
            base.Close();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonControlItem selectedItem = this.ComboBox_Plan.SelectedItem as CommonControlItem;
                if (selectedItem != null)
                {
                    // The unboxing cast needs Value to hold a long; any other type throws, and the
                    // catch below logs it.
                    this.ReturnPlanuuid = (long)selectedItem.Value;
                }
                // With no selection the field keeps its previous value, so while it is zero the
                // dialog stays open and asks the user to choose a plan.
                if (this.ReturnPlanuuid != 0L)
                {
                    this.ReturnResult = true;
                    base.Close();
                }
                else
                {
                    MessageDialog.Show("请选择需要的计划。", "提示", MessageBoxButton.OK);
                }
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error(exception);
            }
        }

        private void Init()
        {
            try
            {
                this.ComboBox_Plan.SelectedValuePath = "Value";
                this.ComboBox_Plan.DisplayMemberPath = "Text";
                this.ComboBox_Plan.SelectedIndex = 0;
                this.ComboBox_Plan.IsEditable = false;
                this.ComboBox_Plan.ItemsSource = GetPlanItemsBySource(this.Key);
            }
            catch (Exception exception)
            {
                LogHelper.GetLogger().Print.Error(exception);
            }
        }
    }
}
