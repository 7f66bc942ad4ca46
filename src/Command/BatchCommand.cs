/*
 * Three entry points each record a tracking click and then open the modal BatchWindow for the node
 * key they receive. They differ only in the EDataType passed to both steps: Interface, Type or
 * Table. Each window is built inside a delegate, which is handed to InvokeHelper.InvokeOnCheck
 * with the current Application and Normal dispatcher priority. Tracking runs first, so the click
 * is recorded before the window is dispatched. Any exception from either step is caught and
 * written through the BLL factory's Print.Error instead of being thrown to the caller.
 */
using Editor.Domain.CommEnum;
using Jwsem.Tracking.model;
using Pro.Common;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Editor.Domain.Common;
using Editor.BLL;
using log4net;
using Editor.Application.Common;
using Jwsem.Tracking;

namespace Editor.Application.Command
{
    /// <summary>
    /// The class has only static methods and holds no state, so the methods can be called in any
    /// order and any number of times.
    /// </summary>
    public class BatchCommand
    {
        #region [批量操作埋点 - TrackingAdd(EDataType eDataType)]
        /// <summary>
        /// 批量操作埋点
        /// @param eDataType 选中数据类型
        /// </summary>
        public static void TrackingAdd(EDataType eDataType)
        {
            // The click label is "Batch" followed by whatever GetAttachBinderData returns for the
            // data type. The module and id values are passed as the casts stand, with the default
            // depth and an empty final string.
            TrackingManager.Click((EModuleCode)201, 167L, "Batch" + eDataType.GetAttachBinderData(), default(EDepth), "");
        }
        #endregion

        #region [打开批量添加窗口 - OpenBatchAddWindow(DBKey aKey)]
        /// <summary>
        /// 打开批量添加窗口
        /// @param aKey 选中节点
        /// </summary>
        internal static void OpenBatchAddWindow(DBKey aKey)
        {
            Action action = null;
            try
            {
                // If tracking throws, control jumps straight to the outer catch and the window is
                // never dispatched.
                TrackingAdd(EDataType.Interface);
                try
                {
                    action = delegate
                    {
                        // ShowDialog makes the window modal, owned by the main window and centred
                        // over it. The selected node key and the Interface type go to the window's
                        // constructor.
                        new ImportExport.Batch.BatchWindow(aKey, EDataType.Interface)
                        {
                            //自动设置属性
                            Owner = System.Windows.Application.Current.MainWindow,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner
                        }.ShowDialog();
                    };
                    // The window is created only when this delegate runs, via the current
                    // Application at Normal dispatcher priority.
                    InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, action, System.Windows.Threading.DispatcherPriority.Normal);
                    return;
                }
                catch (Exception ex)
                {
                    // Errors raised while dispatching the window are logged here and swallowed, so
                    // the caller never sees them.
                    BLLFactory.GetInstance().Print.Error(ex);
                    return;
                }
            }
            catch (Exception ex)
            {
                // This catch handles failures the inner block does not cover, which here means a
                // failure in TrackingAdd.
                BLLFactory.GetInstance().Print.Error(ex);
            }
        }
        #endregion

        #region [打开批量更新窗口 - OpenBatchUpdateWindow(DBKey aKey)]
        /// <summary>
        /// 打开批量更新窗口
        /// @param aKey 选中节点
        /// </summary>
        internal static void OpenBatchUpdateWindow(DBKey aKey)
        {
            Action action = null;
            try
            {
                // This follows the same flow as the Interface method, but both tracking and the
                // window use EDataType.Type.
                TrackingAdd(EDataType.Type);
                try
                {
                    action = delegate
                    {
                        new ImportExport.Batch.BatchWindow(aKey, EDataType.Type)
                        {
                            //自动设置属性
                            Owner = System.Windows.Application.Current.MainWindow,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner
                        }.ShowDialog();
                    };
                    InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, action, System.Windows.Threading.DispatcherPriority.Normal);
                    return;
                }
                catch (Exception ex)
                {
                    BLLFactory.GetInstance().Print.Error(ex);
                    return;
                }
            }
            catch (Exception ex)
            {
                BLLFactory.GetInstance().Print.Error(ex);
            }
        }
        #endregion

        #region [打开批量删除窗口 - OpenBatchDelWindow(DBKey aKey)]
        /// <summary>
        /// 打开批量删除窗口
        /// @param aKey 选中节点
        /// </summary>
        internal static void OpenBatchDelWindow(DBKey aKey)
        {
            Action action = null;
            try
            {
                // This follows the same flow again, with EDataType.Table for both tracking and the
                // window.
                TrackingAdd(EDataType.Table);
                try
                {
                    action = delegate
                    {
                        new ImportExport.Batch.BatchWindow(aKey, EDataType.Table)
                        {
                            //自动设置属性
                            Owner = System.Windows.Application.Current.MainWindow,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner
                        }.ShowDialog();
                    };
                    InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, action, System.Windows.Threading.DispatcherPriority.Normal);
                    return;
                }
                catch (Exception ex)
                {
                    BLLFactory.GetInstance().Print.Error(ex);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the inner block, such as from tracking, reach this
                // handler.
                BLLFactory.GetInstance().Print.Error(ex);
            }
        }
        #endregion
    }
}
