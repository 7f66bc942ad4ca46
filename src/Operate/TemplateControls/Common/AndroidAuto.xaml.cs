/*
 * Lets the user pick an Android app and one of its channel packages, both taken from
 * LibRelationFactory for the stored DBKey, and shows the pick's name, logo, download URL and
 * detail in disabled text boxes. InitControl waits until the control is loaded, then wires the
 * handlers and calls FillData, which fills the app list and selects its first entry. That
 * selection cascades: the app handler fills the channel list and selects its first channel, and
 * the channel handler fills the text boxes and logo. Refresh reloads the data on a thread-pool
 * thread and refills both lists, and GetSelectedInfo reads the current pair for callers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Jwsem.shenmaapi.Model;
using Privonex.shenmaapi.Model;

using Editor.BLL.Factory;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// AndroidAuto.xaml 的交互逻辑
    /// </summary>
    public partial class AndroidAuto : UserControl
    {
        /// <summary>
        /// Key passed to LibRelationFactory by FillData and RefreshThread; it is unset until
        /// InitControl runs on a loaded control.
        /// </summary>
        public DBKey mKey;

        public AndroidAuto()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey)
        {
            // The windows call this from their constructors, before the control is loaded: the
            // work then waits for the first Loaded (a tab's content is loaded when it is shown).
            if (!this.IsLoaded)
            {
                // The handler is declared first and assigned after so the lambda can refer to
                // itself; it removes itself before retrying, so the deferred call runs on the
                // first Loaded only.
                RoutedEventHandler onLoaded = null;
                onLoaded = (s, e) =>
                {
                    this.Loaded -= onLoaded;
                    // By the time Loaded fires, IsLoaded is true, so this call takes the else
                    // branch.
                    this.InitControl(aKey);
                };
                this.Loaded += onLoaded;
            }
            else
            {
                try
                {
                    this.mKey = aKey;
                    // The three boxes are disabled because only the channel selection handler
                    // writes to them.
                    this.TextBox_App.IsEnabled = false;
                    this.TextBox_Download.IsEnabled = false;
                    this.TextBox_Detail.IsEnabled = false;
                    this.Button_Refresh.Click += this.Button_Refresh_Click;
                    // List items are CommonControlItem wrappers, so the lists show Text and
                    // SelectedValue yields the wrapped Value.
                    this.ComboBox_Channel.SelectedValuePath = "Value";
                    this.ComboBox_Channel.DisplayMemberPath = "Text";
                    this.ComboBox_App.SelectedValuePath = "Value";
                    this.ComboBox_App.DisplayMemberPath = "Text";
                    // Handlers are attached before FillData so that its selection of the first app
                    // already triggers the channel fill.
                    this.ComboBox_App.SelectionChanged += this.ComboBox_App_SelectionChanged;
                    this.ComboBox_Channel.SelectionChanged += ComboBox_Channel_SelectionChanged;
                    this.FillData();
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("AndroidAuto.InitControl", ex);
                }
            }
        }


        private void FillData()
        {
            // FillData also runs on a thread-pool thread from RefreshThread, so all of its control
            // work is handed to InvokeHelper.Invoke with ComboBox_App and Normal priority.
            Editor.Domain.Common.InvokeHelper.Invoke(ComboBox_App, () =>
            {
                // A refresh that finishes after the control is unloaded leaves the lists as they
                // are.
                if (!this.IsLoaded)
                {
                    return;
                }

                try
                {
                    List<AndroidAppLibItem> apps = LibRelationFactory.GetAndroidAppRelation(this.mKey);

                    // Both lists are cleared before rebuilding; the handlers see nothing selected
                    // and change nothing, so the text boxes keep their last values until a new
                    // channel is selected.
                    this.ComboBox_App.ItemsSource = null;
                    this.ComboBox_App.SelectedIndex = -1;
                    this.ComboBox_Channel.ItemsSource = null;
                    this.ComboBox_Channel.SelectedIndex = -1;

                    // A null app list leaves both lists empty.
                    if (apps != null)
                    {
                        var items = new ObservableCollection<CommonControlItem>();
                        foreach (var app in apps)
                        {
                            var item = new CommonControlItem();
                            item.Text = app.appName;
                            item.Value = app;
                            items.Add(item);
                        }
                        this.ComboBox_App.ItemsSource = items;
                        // Selecting index 0 starts the cascade: with apps A (channels c1, c2) and
                        // B, A is selected, the app handler lists c1 and c2 and selects c1, and
                        // the channel handler shows A's name and logo with c1's URL and detail.
                        this.ComboBox_App.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("AndroidAuto.FillData", ex);
                }
            }, DispatcherPriority.Normal);
        }

        public TuiguangAppChannleInfo GetSelectedInfo()
        {
            try
            {
                // app and package start as new empty objects, so with nothing selected the result
                // carries empty objects rather than nulls.
                TuiguangAppChannleInfo info = new TuiguangAppChannleInfo();
                AndroidAppLibItem app = new AndroidAppLibItem();
                ChannelPackage package = new ChannelPackage();

                // The selections are read through InvokeHelper, as in FillData, and info is filled
                // from the two locals after Invoke returns.
                Editor.Domain.Common.InvokeHelper.Invoke(ComboBox_App, () =>
                {
                    if (this.ComboBox_App.SelectedItem != null)
                    {
                        var selected = this.ComboBox_App.SelectedItem as CommonControlItem;
                        // A selected item that is not an AndroidAppLibItem leaves app null.
                        app = selected.Value as AndroidAppLibItem;
                    }
                    if (this.ComboBox_Channel.SelectedItem != null)
                    {
                        var selected = this.ComboBox_Channel.SelectedItem as CommonControlItem;
                        package = selected.Value as ChannelPackage;
                    }
                }, DispatcherPriority.Normal);

                info.AppChannelInfo = package;
                info.AppInfo = app;
                return info;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reaches the caller as a null result.
                LogHelper.Log.Print.Error("AndroidAuto.GetSelectedInfo", ex);
                return null;
            }
        }

        private void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both lists and the button stay disabled while the reload runs, so the user
                // cannot change the selection mid-refresh; RefreshThread re-enables them.
                this.ComboBox_App.IsEnabled = false;
                this.ComboBox_Channel.IsEnabled = false;
                this.Button_Refresh.IsEnabled = false;
                this.Button_Refresh.Content = "刷新中";
                // LibRelationFactory.Load then runs off the UI thread.
                System.Threading.ThreadPool.QueueUserWorkItem(this.RefreshThread);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("AndroidAuto.Button_Refresh_Click", ex);
            }
        }
        private void ComboBox_Channel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Events raised before the control is loaded are ignored.
            if (this.IsLoaded)
            {
                try
                {
                    // Both selections are needed because the boxes combine the app's name and logo
                    // with the channel's URL and detail.
                    if (this.ComboBox_Channel.SelectedItem != null && this.ComboBox_App.SelectedItem != null)
                    {
                        var app = (this.ComboBox_App.SelectedItem as CommonControlItem).Value as AndroidAppLibItem;
                        var package = (this.ComboBox_Channel.SelectedItem as CommonControlItem).Value as ChannelPackage;

                        this.TextBox_App.Text = app.appName;
                        // An empty or relative appLogo shows no logo.
                        this.Image_Logo.Source = Uri.TryCreate(app.appLogo, UriKind.Absolute, out Uri aLogo) ? new BitmapImage(aLogo) : null;
                        this.TextBox_Download.Text = package.channelDownUrl;
                        this.TextBox_Detail.Text = package.channelDetail;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("AndroidAuto.ComboBox_Channel_SelectionChanged", ex);
                }
            }
        }

        private void ComboBox_App_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            try
            {
                // A null selection, as when FillData clears the list, does nothing.
                if (this.ComboBox_App.SelectedItem != null)
                {
                    var selected = this.ComboBox_App.SelectedItem as Editor.Domain.Common.CommonControlItem;
                    var app = selected.Value as Privonex.shenmaapi.Model.AndroidAppLibItem;
                    var packages = app.channelPackages;
                    // An app whose channelPackages is null leaves the channel list as it was.
                    if (packages != null)
                    {
                        var items = new ObservableCollection<Editor.Domain.Common.CommonControlItem>();
                        foreach (var channel in packages)
                        {
                            var item = new Editor.Domain.Common.CommonControlItem();
                            item.Text = channel.channelName;
                            item.Value = channel;
                            items.Add(item);
                        }
                        this.ComboBox_Channel.ItemsSource = items;
                        // Selecting the first channel raises the channel handler, which fills the
                        // boxes.
                        this.ComboBox_Channel.SelectedIndex = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("AndroidAuto.ComboBox_App_SelectionChanged", ex);
            }
        }

        private void RefreshThread(object state)
        {
            try
            {
                // Load reloads the data for the key, then FillData rebuilds both lists from it,
                // dispatching its own control work through InvokeHelper.
                LibRelationFactory.Load(this.mKey);
                this.FillData();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // The finally block re-enables the controls and restores the button label even
                // when Load or FillData throws; from this thread-pool thread the controls are
                // reached only through InvokeHelper.
                Editor.Domain.Common.InvokeHelper.Invoke(this.Button_Refresh, () =>
                {
                    this.ComboBox_App.IsEnabled = true;
                    this.ComboBox_Channel.IsEnabled = true;
                    this.Button_Refresh.IsEnabled = true;
                    this.Button_Refresh.Content = "预加载";
                }, DispatcherPriority.Normal);
            }
        }

    }
}
