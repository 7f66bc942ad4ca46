/*
 * Looks up an iOS app by a typed numeric ID and shows its name, logo and download URL in boxes the
 * user cannot edit. InitControl stores the key, locks the name and download boxes and wires the
 * refresh button. The click handler disables the button and runs the lookup on the thread pool. A
 * successful lookup stores the ID and the app, and puts the app on screen through Update_UI.
 * GetDataModel later packs these two fields into an MIosAuto. Failures show a dialog when a
 * message exists, exceptions are logged, and the button is always restored afterwards.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Editor.Domain.Common;
using Editor.BLL.Factory;
using Jwsem.shenmaapi;
using Jwsem.shenmaapi.Model;
using Pro.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// IosAuto.xaml 的交互逻辑
    /// </summary>
    public partial class IosAuto : UserControl
    {
        #region 变量
        /// <summary>
        /// Key passed to every lookup; set by InitControl and needed before the first refresh.
        /// </summary>
        public DBKey mKey;
        /// <summary>
        /// Last app returned by a successful lookup; null until then, which GetDataModel tests.
        /// </summary>
        IosAppLibItem mData;
        /// <summary>
        /// The ID that mData was looked up by.
        /// </summary>
        long mAppSourceID;
        #endregion

        #region 构造函数
        public IosAuto()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey)   
        {
            try
            {
                mKey = aKey;
                TextBox_App.IsEnabled = false;
                TextBox_Download.IsEnabled = false;
                // The handler is added on each call, so one InitControl call per control gives one
                // lookup per click.
                Button_Refresh.Click += Click_RefreshToLoadData;
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("IosAuto    InitControl  失败", ex);
            }
        }
        #endregion


        #region 事件
        void Click_RefreshToLoadData(object sender, RoutedEventArgs e)
        {
            try
            {
                string appIdText = TextBox_AppID.Text.Trim();
                // Blank or whitespace-only input returns early, leaving the button enabled and
                // nothing changed.
                if (string.IsNullOrEmpty(appIdText)) return;

                long appId = MyConvert.ToLong(appIdText);
                // The button stays disabled until the finally block re-enables it, so this button
                // starts only one lookup at a time.
                Button_Refresh.IsEnabled = false;
                Button_Refresh.Content = "执行中..";
                // The lookup runs off the UI thread, so every control change inside it goes
                // through InvokeHelper.
                ThreadPool.QueueUserWorkItem((o) =>
                {
                    try
                    {
                        var result = LibRelationFactory.GetIosApp(mKey, appId);
                        if (result.status == ResultStatus.Success)
                        {
                            // The ID is kept only on success, so a failed lookup leaves the
                            // previous ID and app pair intact.
                            mAppSourceID = appId;
                            Update_UI(result.body.iosApp);
                        }
                        else
                        {
                            string errorMessage = APIFailureHelper.GetFailureMessage(result.header);
                            // With no failure message the failed lookup passes without any dialog.
                            if (!string.IsNullOrEmpty(errorMessage))
                            {
                                InvokeHelper.Invoke(Button_Refresh, () =>
                                {
                                    Pro.ExControls.Windows.MessageDialog.Show(errorMessage);
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        HttpCommon.Instance.Print.Error(ex);
                    }
                    finally
                    {
                        // Runs after success, failure or exception alike, so the button never
                        // stays stuck on the busy text.
                        InvokeHelper.Invoke(Button_Refresh, () =>
                        {
                            Button_Refresh.IsEnabled = true;
                            Button_Refresh.Content = "刷新";
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("Click_RefreshToLoadData     刷新失败", ex);
            }
        }
        #endregion

        #region 事件处理函数
        void Update_UI(IosAppLibItem aData)
        {
            // Called from the pool thread, so mData is set there before the screen update is
            // marshalled.
            mData = aData;

            // Button_Refresh serves only as the element whose dispatcher runs the update.
            InvokeHelper.Invoke(Button_Refresh, () =>
            {
                TextBox_App.Text = aData.appName;
                // An appLogo that is not an absolute URI shows no logo.
                Image_Logo.Source = Uri.TryCreate(aData.appLogo, UriKind.Absolute, out Uri aLogo) ? new BitmapImage(aLogo) : null;
                TextBox_Download.Text = aData.downloadUrl;
            });
        }
        #endregion

        #region 公共函数
        internal MIosAuto GetDataModel()
        {
            try
            {
                if (mData != null)
                {
                    // The ID the app was looked up by, not the ID box as it is now.
                    return new MIosAuto() { App = mData, AppSourceID = mAppSourceID };
                }
                else
                {
                    // An empty app with ID -1 tells callers that no lookup has succeeded yet.
                    return new MIosAuto() { App = new IosAppLibItem(), AppSourceID = -1 };
                }
            }
            catch (Exception ex)
            {
                HttpCommon.Instance.Print.Error("IosAuto     GetDataModel   失败", ex);
                // Callers get null, not a partial model, when building the model throws.
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// AppSourceID is the ID the app was looked up by, or -1 when no app was loaded.
    /// </summary>
    public class MIosAuto
    {
        public long AppSourceID { get; set; }

        public IosAppLibItem App { get; set; }
    }
}
