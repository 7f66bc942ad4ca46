using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Logging;

namespace Editor.Application.Center
{
    /// <summary>
    /// The list control that every centre tab shares: the rows of one kind of item under the
    /// chosen tree node, and the actions on the selected rows.
    /// </summary>
    public partial class CenterList : UserControl
    {
        private readonly Func<DBKey, EDataType, long, DateTime, DateTime, DataTable> _Reader;
        private int _LoadVersion;

        public CenterList()
        {
            InitializeComponent();
        }

        protected CenterList(EDataType aKind, Func<DBKey, EDataType, long, DateTime, DateTime, DataTable> aReader) : this()
        {
            Kind = aKind;
            _Reader = aReader;
            CenterActions.AddTo(this);
        }

        /// <summary>The kind of item this tab lists.</summary>
        public EDataType Kind { get; private set; }

        /// <summary>The account whose rows are shown, or null.</summary>
        public DBKey Key { get; private set; }

        /// <summary>The level of the tree node the rows hang under (Account for all of them).</summary>
        public EDataType ParentType { get; private set; }

        public long ParentUuid { get; private set; }

        /// <summary>The range of the editor report whose figures the rows show.</summary>
        public static DateTime ReportStart { get; set; } = DateTime.Today.AddDays(-7);

        public static DateTime ReportEnd { get; set; } = DateTime.Today;

        /// <summary>
        /// Reads the rows on a worker thread and shows them; a newer load wins over an older one.
        /// </summary>
        public void ToLoad(DBKey aKey, EDataType aParentType, long aParentUuid)
        {
            int version = Interlocked.Increment(ref _LoadVersion);
            Dispatcher.Invoke(() =>
            {
                Key = aKey;
                ParentType = aParentType;
                ParentUuid = aParentUuid;
            });
            if (aKey == null)
            {
                Dispatcher.Invoke(() => Grid_Items.ItemsSource = null);
                return;
            }
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    var table = _Reader(aKey, aParentType, aParentUuid, ReportStart, ReportEnd);
                    Dispatcher.Invoke(() =>
                    {
                        if (version == _LoadVersion)
                        {
                            Grid_Items.ItemsSource = table.DefaultView;
                        }
                    });
                }
                catch (Exception ex)
                {
                    EditorLog.Print.Error(ex);
                }
            });
        }

        /// <summary>The ids (first column) of the selected rows.</summary>
        public List<long> GetSelectedUuids()
        {
            return Grid_Items.SelectedItems.OfType<DataRowView>().Select(x => Convert.ToInt64(x.Row[0])).ToList();
        }

        /// <summary>Puts an edit panel under the list; aSelected runs each time the selected rows change.</summary>
        public void SetPanel(UIElement aPanel, Action aSelected)
        {
            PanelHost.Content = aPanel;
            Grid_Items.SelectionChanged += (s, e) => aSelected();
        }

        /// <summary>Puts a button on the tab's action bar.</summary>
        public void AddAction(string aCaption, Action<CenterList> aAction)
        {
            var button = new Button { Content = aCaption, Margin = new Thickness(2), Padding = new Thickness(6, 1, 6, 1) };
            button.Click += (s, e) =>
            {
                try
                {
                    aAction(this);
                }
                catch (Exception ex)
                {
                    EditorLog.Print.Error(ex);
                }
            };
            ActionBar.Children.Add(button);
        }
    }
}
