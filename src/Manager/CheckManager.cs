/*
 * Gates editor actions on the account's permission record and on local state. Most checks return
 * true to let the caller go on, or false after showing a modal notice over the main window. Every
 * permission check calls AccountManager.GetPermission(EProduct.TuiGuang) again on each call;
 * nothing is cached here. The per-feature checks cast the record's Details to
 * PermissionShenmaEdit, and a missing record or a failed cast counts as not permitted.
 * GeneralCheck chains the purchase, expiry and account checks, and Permission_IT hands off to a
 * private check per platform. Exceptions are logged and turned into false, except in
 * AdvEditResultCheck, which has no catch.
 */
using Editor.Application.NoticeWindow;
using Editor.Application.Res;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Privonex.MainSDK;
using Privonex.MainSDK.Models;
using Privonex.MainSDK.Models.DetailPermission;
using Pro.ExControls.Windows;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

namespace Editor.Application.Manager
{
    /// <summary>
    /// CheckManager 用于检测所需要的一些方法.
    /// </summary>
    public class CheckManager
    {
        /// <summary>
        /// 通用检测.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GeneralCheck()
        {
            // The checks run in a fixed order and stop at the first false, so at most one of their
            // notices appears per call. UnPurchasedCheck runs first so that a TryV2 account, which
            // ExpiredCheck lets through, is stopped before the expiry check.
            try
            {
                // 检查是否注册.
                if (UnPurchasedCheck() == false)
                {
                    return false;
                }
                if (ExpiredCheck() == false)
                {
                    return false;
                }

                if (AccountEmptyCheck() == false)
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                // An exception blocks the action in the same way a failed check does, so callers
                // only ever have to deal with true or false.
                ProLibrary.Log.Print.Error("GeneralCheck", ae);
                return false;
            }
        }
        /// <summary>
        /// 设置/写入 检测.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AccountEmptyCheck()
        {
            try
            {
                // The only thing tested here is whether CurrentDBKey is null. No permission lookup
                // takes place.
                if (MainManager.CurrentDBKey == null)
                {
                    // ShowDialog blocks until the notice is closed. Its result is ignored, so this
                    // path returns false however the user closes it.
                    new AccountEmpty() { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
                    return false;
                }
               
                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("AccountEmptyCheck", ae);
                return false;
            }
        }

        /// <summary>
        /// 选择检测.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SelectCheck(List<long> aSelectUuids)
        {
            try
            {
                // With no current key this fails without showing anything, unlike
                // AccountEmptyCheck, which shows its dialog in the same case.
                if (MainManager.CurrentDBKey == null)
                {
                    return false;
                }

                // A null list and an empty list are treated the same way: the "please select"
                // message is shown and the action is refused.
                if (aSelectUuids == null || aSelectUuids.Count == 0)
                {
                    
                    MessageDialog.Show(System.Windows.Application.Current.MainWindow, Editor.Application.Res.Strings.Editor_Base_PleaseSelectTheData);
                    return false;
                }
                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>SelectCheck", ae);
                return false;
            }

        }

        /// <summary>
        /// 高级编辑结果检测.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AdvEditResultCheck(AdvEditResult _Result)
        {
            // This method has no try/catch, so an exception from InvokeHelper or MessageDialog
            // reaches the caller. A null result returns false and shows no message.
            if (null == _Result)
            {
                return false;
            }

            // Only a count of exactly zero takes this branch. Any other count goes on to the
            // success message and returns true.
            if (_Result.SuccessCount == 0)
            {
                // The text is read into a local before the delegate is built, so the lambda
                // captures a ready string rather than a resource lookup.
                var message = Strings.Editor_DBSolution_NoSuccessTips;
                InvokeHelper.Invoke(null, () =>
                {
                    MessageDialog.Show(message, Strings.Editor_Base_AdvancedEdit, MessageBoxButton.OK);
                });
                return false;
            }

            // The count fills the placeholder in the resource string; with SuccessCount 5, for
            // example, the shown text carries 5.
            var successMessage = string.Format(Strings.Editor_DBSolution_SuccessTips, _Result.SuccessCount);
            InvokeHelper.Invoke(null, () =>
            {
                MessageDialog.Show(successMessage, Strings.Editor_Base_AdvancedEdit, MessageBoxButton.OK);
            });
            return true;
        }

        /// <summary>
        /// 购买检测.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UnPurchasedCheck()
        {
            try
            {
                // The flag starts false and is set by one of three cases: no permission record at
                // all, a UT of TryV2, or a UT of Purchased or Free whose CDate falls before BDate.
                // A UT of any other value never sets it.
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);

                var _IsUnPurchased = false;
                if (_ResPermissions == null)
                {
                    _IsUnPurchased = true;
                }
                else
                {
                    if (_ResPermissions.UT == EUserType.TryV2)
                    {
                        _IsUnPurchased = true;
                    }
                    else if (_ResPermissions.UT == EUserType.Purchased || _ResPermissions.UT == EUserType.Free)
                    {
                        // Only the date parts are compared, so the time of day plays no part. With
                        // BDate on the 10th and CDate on the 9th the flag is set; with CDate on
                        // the 10th at any hour it is not.
                        if (_ResPermissions.CDate.Date < _ResPermissions.BDate.Date)
                        {
                            _IsUnPurchased = true;
                        }
                    }
                }

                // Both branches refuse the action in the same way. They differ only in which
                // window is shown: MasterEdit builds get OneYearWindow, and every other
                // ProductUserType gets ExpiredNotice with UnPurchased.
                if (EditorConfig.ProductUserType == EProductUserType.MasterEdit)
                {
                    // 未付费.
                    if (_IsUnPurchased)
                    {
                        // 因为案例检测时，没有弹出框，所以强制弹出检测.
                        InvokeHelper.InvokeOnCheck(null, () =>
                        {
                            var _Win = new OneYearWindow();
                            _Win.Owner = System.Windows.Application.Current.MainWindow;
                            _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            var _Rt = _Win.ShowDialog();
                            // ShowDialog returns a nullable bool, so comparing it with true treats
                            // both false and null as "not accepted". The follow-up window opens
                            // only after an explicit true.
                            if (_Rt == true)
                            {
                                var _WinCompleted = new OneYearCompleted();
                                _WinCompleted.Owner = System.Windows.Application.Current.MainWindow;
                                _WinCompleted.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                _WinCompleted.ShowDialog();
                            }
                        });

                        // False is returned even when the user accepts in OneYearWindow. The
                        // action is still blocked for this call, and a later call reads the
                        // permission record again.
                        return false;
                    }
                }
                else
                {
                    if (_IsUnPurchased)
                    {
                        // 因为案例检测时，没有弹出框，所以强制弹出检测.
                        InvokeHelper.InvokeOnCheck(null, () =>
                        {
                            var _Win = new ExpiredNotice(ExpiredType.UnPurchased);
                            _Win.Owner = System.Windows.Application.Current.MainWindow;
                            _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            _Win.ShowDialog();
                        });

                        return false;
                    }
                }
                // This is reached when the flag stayed false, whichever ProductUserType is set.
                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>UnPurchasedCheck", ae);
                return false;
            }
        }

        /// <summary>
        /// 过期检测.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ExpiredCheck()
        {
            try
            {
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                // A missing record here is logged and refused without any window. GeneralCheck
                // only reaches this point after UnPurchasedCheck has already shown its notice for
                // the same case.
                if (_ResPermissions == null)
                {
                    ProLibrary.Log.Print.Error("CheckManager==>ExpiredCheck==>_ResPermissions==null");
                    return false;
                }

                var _Expired = false;
                // TryV2 accounts are never marked expired by this check. They are refused earlier
                // by UnPurchasedCheck instead.
                if (_ResPermissions.UT != EUserType.TryV2)
                {
                    // This compares dates only. With EDate on the 10th, a CDate on the 10th passes
                    // and a CDate on the 11th is expired.
                    if (_ResPermissions.CDate.Date > _ResPermissions.EDate.Date)
                    {
                        _Expired = true;
                    }
                }

                if (_Expired)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new ExpiredNotice(ExpiredType.IsExpired);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    // Refuses after showing the IsExpired notice; the dialog's result is not read.
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>ExpiredCheck", ae);
                return false;
            }
        }

        /// <summary>
        /// 临近过期检测[提示]7天以内.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Left7DaysCheck()
        {
            try
            {
                // Of all the checks, this one alone never blocks because of the dates. It returns
                // true whether or not the reminder is shown, and returns false only for a missing
                // record or an exception.
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions == null)
                {
                    ProLibrary.Log.Print.Error("CheckManager==>Left7DaysCheck==>_ResPermissions==null");
                    return false;
                }

                if (_ResPermissions.UT == EUserType.Purchased || _ResPermissions.UT == EUserType.Free)
                {
                    // The reminder applies only to Purchased or Free accounts whose CDate lies
                    // from BDate to EDate, both ends included. A date outside that range shows
                    // nothing.
                    if (_ResPermissions.CDate.Date >= _ResPermissions.BDate.Date)
                    {
                        if (_ResPermissions.CDate.Date <= _ResPermissions.EDate.Date)
                        {
                            // Adding one makes the count include the current day. CDate on the 4th
                            // and EDate on the 10th gives 6 + 1 = 7, so the notice is shown; CDate
                            // equal to EDate gives 1.
                            var _LeftDay = (_ResPermissions.EDate.Date - _ResPermissions.CDate.Date).Days + 1;

                            // Eight or more days left shows nothing. The count is passed to
                            // ExpiredNotice for display.
                            if (_LeftDay <= 7)
                            {
                                // 因为案例检测时，没有弹出框，所以强制弹出检测.
                                InvokeHelper.InvokeOnCheck(null, () =>
                                {
                                    var _Win = new ExpiredNotice(ExpiredType.Left7Days, _LeftDay);
                                    _Win.Owner = System.Windows.Application.Current.MainWindow;
                                    _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                    _Win.ShowDialog();
                                });
                            }
                        }
                    }
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Left7DaysCheck", ae);
                return false;
            }
        }

        /// <summary>
        /// 检测 IFZ : 大小范围 Byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_IFZ(double aFileSize)
        {
            try
            {
                // A Details value of -1 is treated as no limit. Otherwise the file size must not
                // exceed IFZ, and a missing record or details refuses the action.
                var _Type = Editor.Application.NoticeWindow.PermissionType.IFZ;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                PermissionShenmaEdit _Details = null;
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                if (null != _Details)
                {
                    if (_Details.IFZ == -1)
                    {
                        // 无限制.
                        return true;
                    }
                }

                // Equal values pass. With IFZ 1000, a size of 1000 is allowed and 1001 is refused.
                // When details are null, PermissionNotice receives null as its details argument.
                if (_Details == null || aFileSize > _Details.IFZ)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Permission_IFZ", ae);
                return false;
            }
        }

        /// <summary>
        /// 检测 IT : 长宽乘积(W * H) Size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_IT(EPlatformType aPlatformType)
        {
            try
            {
                var _Ret = true;
                // Only the four listed platforms are checked. Every other platform value returns
                // true without reading the permission record.
                switch (aPlatformType)
                {
                    case EPlatformType.Play7723:
                        _Ret = Play7723Check();
                        break;

                    case EPlatformType.Bandia:
                        _Ret = BandiaCheck();
                        break;

                    case EPlatformType.ShujubaoZhushou:
                        _Ret = ShujubaoCheck();
                        break;

                    case EPlatformType.ShujubaoIOS:
                        _Ret = ShujubaoIOSCheck();
                        break;

                    default:
                        _Ret = true;
                        break;
                }

                return _Ret;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Permission_IT", ae);
                return false;
            }
        }

        /// <summary>
        /// 七号平台.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool Play7723Check()
        {
            try
            {
                // The same pattern is used by each flag check below: read the record, cast its
                // Details, and refuse with a PermissionNotice of the matching type when details
                // are missing or the flag is false.
                var _Type = Editor.Application.NoticeWindow.PermissionType.ITQH;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                // Only a true ITQH lets this platform through; null details give the same refusal
                // as a false flag.
                if (_Details == null || _Details.ITQH == false)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Play7723Check", ae);
                return false;
            }
        }

        /// <summary>
        /// 变蛋平台.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool BandiaCheck()
        {
            try
            {
                var _Type = Editor.Application.NoticeWindow.PermissionType.ITBD;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                // Only a true ITBD lets this platform through.
                if (_Details == null || _Details.ITBD == false)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>BandiaCheck", ae);
                return false;
            }
        }

        /// <summary>
        /// 数据宝助手.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ShujubaoCheck()
        {
            try
            {
                var _Type = Editor.Application.NoticeWindow.PermissionType.ITSG;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                // Only a true ITSG lets this platform through.
                if (_Details == null || _Details.ITSG == false)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>ShujubaoCheck", ae);
                return false;
            }
        }

        /// <summary>
        /// 数据宝助手IOS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ShujubaoIOSCheck()
        {
            try
            {
                var _Type = Editor.Application.NoticeWindow.PermissionType.ITSM;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                // Only a true ITSM lets this platform through.
                if (_Details == null || _Details.ITSM == false)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>ShujubaoIOSCheck", ae);
                return false;
            }
        }

        /// <summary>
        /// 检测 BT : 高级编辑 : High Level Edit : 后期过滤 Filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_BT()
        {
            try
            {
                var _Type = Editor.Application.NoticeWindow.PermissionType.BT;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                // Only a true BT passes. It is not tied to any platform and reads the same record
                // as the other checks.
                if (_Details == null || _Details.BT == false)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Permission_BT", ae);
                return false;
            }
        }

        /// <summary>
        /// 检测 CC : 一次提取数量.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_CC(int aCount)
        {
            try
            {
                var _Type = Editor.Application.NoticeWindow.PermissionType.CC;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                // -1 means no limit and returns before any comparison, so a count of any size
                // passes.
                if (_Details != null)
                {
                    if (_Details.CC == -1)
                    {
                        // 无限制.
                        return true;
                    }
                }

                // Refuses only when the requested count exceeds CC. With CC 50, a count of 50
                // passes and 51 is refused; a count of 0 passes whenever CC is 0 or more.
                if (_Details == null || _Details.CC < aCount)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Permission_CC", ae);
                return false;
            }
        }

        /// <summary>
        /// 检测 CC : 一次提取数量.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_CC(ref List<long> aUuidList)
        {
            try
            {
                // An empty or null list passes before the permission record is read, so no notice
                // can appear and the list is left as it is.
                if (aUuidList == null || aUuidList.Count == 0)
                {
                    return true;
                }
                var _Type = Editor.Application.NoticeWindow.PermissionType.CC;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                if (_Details != null)
                {
                    if (_Details.CC == -1)
                    {
                        // 无限制.
                        return true;
                    }
                }

                // The rule is the same as in the int overload, applied to the list length. The -1
                // case returns before this point, so the list is never trimmed then.
                if (_Details == null || _Details.CC < aUuidList.Count)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });

                    // The list is trimmed to its first CC ids before the caller gets it back, so
                    // it can go on with the allowed part; with CC 50 and 80 ids, ids 0 to 49
                    // remain. With no details there is no count to trim to. The false return still
                    // tells the caller the limit was hit.
                    if (_Details != null)
                    {
                        aUuidList = aUuidList.GetRange(0, _Details.CC);
                    }
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Permission_CC", ae);
                return false;
            }
        }

        /// <summary>
        /// 检测 DA : 下载暗雷.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_DA()
        {
            try
            {
                // Only a true DA passes; missing details or a false flag shows the DA notice and
                // refuses.
                var _Type = Editor.Application.NoticeWindow.PermissionType.DA;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                if (_Details == null || _Details.DA == false)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Permission_DA", ae);
                return false;
            }
        }

        /// <summary>
        /// 检测 TB : 生成站外链接.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Permission_TB()
        {
            try
            {
                // Only a true TB passes; missing details or a false flag shows the TB notice and
                // refuses.
                var _Type = Editor.Application.NoticeWindow.PermissionType.TB;
                PermissionShenmaEdit _Details = null;
                var _ResPermissions = Editor.BLL.Factory.AccountManager.GetPermission(EProduct.TuiGuang);
                if (_ResPermissions != null)
                {
                    _Details = _ResPermissions.Details as PermissionShenmaEdit;
                }

                if (_Details == null || _Details.TB == false)
                {
                    // 因为案例检测时，没有弹出框，所以强制弹出检测.
                    InvokeHelper.InvokeOnCheck(null, () =>
                    {
                        var _Win = new PermissionNotice(_Type, _Details);
                        _Win.Owner = System.Windows.Application.Current.MainWindow;
                        _Win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        _Win.ShowDialog();
                    });
                    return false;
                }

                return true;
            }
            catch (System.Exception ae)
            {
                ProLibrary.Log.Print.Error("CheckManager==>Permission_TB", ae);
                return false;
            }
        }
    }
}
