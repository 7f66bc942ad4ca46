/*
 * Adds the edit actions of each centre tab according to its kind. Plans and groups get a single
 * "修改" action: ColumnDialog asks for a column and a value from a fixed list, and these go to
 * EditCommand together with the selected uuids. Keyword, Idea, Highlight and Android tabs instead
 * get an edit panel placed under the list. The other template kinds go through ContentAction,
 * which pairs each kind's model, reader, edit window, result getter and EditCommand. Both dialog
 * paths read the selection on click and stop when the tab has no key or CheckManager.SelectCheck
 * refuses it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.Center.Dialogs;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Operate.EditPanel;
using Editor.Application.Operate.TemplateControls.EditWindows;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.Application.Center
{
    /// <summary>
    /// The edits of the centre tabs: the edit panels under the Android, idea and keyword lists,
    /// a content edit (the template's edit window) and a pause edit on the other template tabs,
    /// and one column dialog for plans and groups.
    /// </summary>
    public static partial class CenterActions
    {
        static partial void AddEditActions(CenterList aList)
        {
            // Kinds without a case get no edit action.
            switch (aList.Kind)
            {
                case EDataType.Plan:
                    // PlanColumns is called inside the lambda, so each click builds a fresh choice
                    // list.
                    aList.AddAction("修改", x => ColumnEdit(x, PlanColumns(), EditCommand.Plan_Edit));
                    break;
                case EDataType.Group:
                    aList.AddAction("修改", x => ColumnEdit(x, GroupColumns(), EditCommand.Group_Edit));
                    break;
                case EDataType.Keyword:
                    // Each panel is created once per tab and kept by the closures, so the same
                    // instance serves every later selection and load.
                    var keyword = new KeywordEdit();
                    Place(aList, keyword.EditHelper.ToLoadData, f => keyword.EditHelper.GetSelectedUuid = f, keyword);
                    break;
                case EDataType.Idea:
                    var idea = new IdeaEdit();
                    Place(aList, idea.EditHelper.ToLoadData, f => idea.EditHelper.GetSelectedUuid = f, idea);
                    break;
                case EDataType.Highlight:
                    var highlight = new HighlightEdit();
                    Place(aList, highlight.EditHelper.ToLoadData, f => highlight.EditHelper.GetSelectedUuid = f, highlight);
                    break;
                case EDataType.Android:
                    var android = new AndroidEdit();
                    Place(aList, android.EditHelper.ToLoadData, f => android.EditHelper.GetSelectedUuid = f, android);
                    break;
                case EDataType.Phone:
                    // Each call names the model's read method, the window's constructor, how that
                    // window reports a saved result (its own flag and data property, which differ
                    // between windows) and the edit command that writes it.
                    ContentAction<MPhone, PhoneEditWindow>(aList, BPhone.GetByIndex, (k, m) => new PhoneEditWindow(k, m), w => w.IsOK ? w.ReturnData : null, EditCommand.Phone_Edit);
                    break;
                case EDataType.Ios:
                    ContentAction<MIos, IosEditWindow>(aList, BIos.GetByIndex, (k, m) => new IosEditWindow(k, m), w => w.IsOK ? w.ReturnData : null, EditCommand.Ios_Edit);
                    break;
                case EDataType.Sublink:
                    ContentAction<MSublink, SublinkEditWindow>(aList, BSublink.GetByIndex, (k, m) => new SublinkEditWindow(k, m), w => w.IsOk ? w.OutData : null, EditCommand.Sublink_Edit);
                    break;
                case EDataType.SeniorCss:
                    ContentAction<MSeniorCss, SeniorCssEditWindow>(aList, BSeniorCss.GetByIndex, (k, m) => new SeniorCssEditWindow(k, m), w => w.IsSure ? w.Data : null, EditCommand.SeniorCss_Edit);
                    break;
                case EDataType.SeniorAndroid:
                    ContentAction<MSeniorAndroid, SeniorAndroidEditWindow>(aList, BSeniorAndroid.GetByIndex, (k, m) => new SeniorAndroidEditWindow(k, m), w => w.IsOK ? w.ReturnData : null, EditCommand.SeniorAndroid_Edit);
                    break;
                case EDataType.SeniorImgLink:
                    ContentAction<MSeniorImgLink, SeniorImgLinkEditWindow>(aList, BSeniorImgLink.GetByIndex, (k, m) => new SeniorImgLinkEditWindow(k, m), w => w.IsSave ? w.DataModel : null, EditCommand.SeniorImgLink_Edit);
                    break;
                case EDataType.SeniorGolden:
                    ContentAction<MSeniorGolden, SeniorGoldenEditWindow>(aList, BSeniorGolden.GetByIndex, (k, m) => new SeniorGoldenEditWindow(k, m), w => w.IsSave ? w.DataModel : null, EditCommand.SeniorGolden_Edit);
                    break;
                case EDataType.SeniorAndroidMulti:
                    ContentAction<MSeniorAndroidMulti, SeniorAndroidMultiEditWindow>(aList, BSeniorAndroidMulti.GetByIndex, (k, m) => new SeniorAndroidMultiEditWindow(k, m), w => w.IsSure ? w.Data : null, EditCommand.SeniorAndroidMulti_Edit);
                    break;
                case EDataType.SeniorBooth:
                    ContentAction<MSeniorBooth, SeniorBoothEditWindow>(aList, BSeniorBooth.GetByIndex, (k, m) => new SeniorBoothEditWindow(k, m), w => w.IsSure ? w.Data : null, EditCommand.SeniorBooth_Edit);
                    break;
                case EDataType.SeniorBanner:
                    ContentAction<MSeniorBanner, SeniorBannerEditWindow>(aList, BSeniorBanner.GetByIndex, (k, m) => new SeniorBannerEditWindow(k, m), w => w.IsSure ? w.Data : null, EditCommand.SeniorBanner_Edit);
                    break;
                case EDataType.SeniorBooking:
                    ContentAction<MSeniorBooking, SeniorBookingEditWindow>(aList, BSeniorBooking.GetByIndex, (k, m) => new SeniorBookingEditWindow(k, m), w => w.IsSure ? w.Data : null, EditCommand.SeniorBooking_Edit);
                    break;
                case EDataType.SeniorDetail:
                    ContentAction<MSeniorDetail, SeniorDetailEditWindow>(aList, BSeniorDetail.GetByIndex, (k, m) => new SeniorDetailEditWindow(k, m), w => w.IsSave ? w.DataModel : null, EditCommand.SeniorDetail_Edit);
                    break;
                case EDataType.SeniorHunter:
                    ContentAction<MSeniorHunter, SeniorHunterEditWindow>(aList, BSeniorHunter.GetByIndex, (k, m) => new SeniorHunterEditWindow(k, m), w => w.IsSave ? w.DataModel : null, EditCommand.SeniorHunter_Edit);
                    break;
                case EDataType.SeniorIos:
                    ContentAction<MSeniorIos, SeniorIosEditWindow>(aList, BSeniorIos.GetByIndex, (k, m) => new SeniorIosEditWindow(k, m), w => w.IsSave ? w.DataModel : null, EditCommand.SeniorIos_Edit);
                    break;
                case EDataType.SeniorIosMulti:
                    ContentAction<MSeniorIosMulti, SeniorIosMultiEditWindow>(aList, BSeniorIosMulti.GetByIndex, (k, m) => new SeniorIosMultiEditWindow(k, m), w => w.IsOk ? w.OutData : null, EditCommand.SeniorIosMulti_Edit);
                    break;
            }
        }

        /// <summary>Puts the panel under the list, fed with the selected rows each time they change.</summary>
        private static void Place(CenterList aList, Action<DBKey> aLoad, Action<Func<List<long>>> aSetSelected, UIElement aPanel)
        {
            // The panel helpers ask for the selection on their timer thread.
            aSetSelected(() => aList.Dispatcher.Invoke(() => aList.GetSelectedUuids()));
            // The loader reads aList.Key when it runs, not when the panel is placed, so the key
            // loaded is whatever the list holds at that moment.
            aList.SetPanel(aPanel, () => aLoad(aList.Key));
        }

        /// <summary>
        /// "编辑内容": opens the template's edit window on the first selected row and saves what it
        /// returns (null: cancelled) as that row's content. "暂停": sets the pause state of every
        /// selected row through the same edit.
        /// </summary>
        private static void ContentAction<TModel, TWindow>(CenterList aList, Func<DBKey, long, SqlColumn[], TModel> aRead,
            Func<DBKey, TModel, TWindow> aWindow, Func<TWindow, TModel> aResult, Action<DBKey, List<long>, string, object> aSave)
            where TModel : class where TWindow : Window
        {
            aList.AddAction("编辑内容", x =>
            {
                List<long> uuids = x.GetSelectedUuids();
                if (x.Key == null || !CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                // Only the first selected uuid is read and edited, and the read gets a null column
                // array. A null model ends the click without opening a window.
                TModel model = aRead(x.Key, uuids[0], null);
                if (model == null)
                {
                    return;
                }
                TWindow window = aWindow(x.Key, model);
                window.Owner = System.Windows.Application.Current.MainWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // The window opens centred over the main window and blocks until it closes; its
                // result is read only afterwards.
                window.ShowDialog();
                // aResult gives null for a window closed without saving (for example IsOK false),
                // so nothing is written.
                TModel result = aResult(window);
                if (result != null)
                {
                    // The whole returned model is saved as the Content column of that one row,
                    // e.g. a selection of [4, 9] edits only 4.
                    aSave(x.Key, new List<long> { uuids[0] }, DBColumnName.Content, result);
                }
            });
            // The pause edit covers every selected row. Its value comes from the EPause choice and
            // is written to the group item pause column through the same save command that the
            // content edit uses.
            aList.AddAction("暂停", x => ColumnEdit(x, new List<ColumnChoice> { new ColumnChoice("暂停", DBColumnName.GroupItem.Pause, typeof(EPause)) }, aSave));
        }

        private static void ColumnEdit(CenterList aList, List<ColumnChoice> aChoices, Action<DBKey, List<long>, string, object> aEdit)
        {
            List<long> uuids = aList.GetSelectedUuids();
            string column;
            object value;
            // The conditions short-circuit in order: a missing key skips the selection check, a
            // refused selection skips the dialog, and a cancelled dialog (Ask returning false)
            // skips the edit.
            if (aList.Key != null && CheckManager.SelectCheck(uuids) && ColumnDialog.Ask("修改", aChoices, out column, out value))
            {
                aEdit(aList.Key, uuids, column, value);
            }
        }

        /// <summary>
        /// Each entry pairs a caption with a plan column and either a converter for the typed text
        /// or an enum type; t =&gt; t passes the text on unchanged.
        /// </summary>
        private static List<ColumnChoice> PlanColumns()
        {
            // The two negative-word choices fill different fields of NegativeWordModel, each
            // leaving the other field at its default.
            return new List<ColumnChoice>
            {
                new ColumnChoice("预算", DBColumnName.MPlan.Budget, ColumnChoice.Number),
                new ColumnChoice("名称", DBColumnName.MPlan.Name, t => t),
                new ColumnChoice("否定关键词", DBColumnName.MPlan.NegativeWord, t => new NegativeWordModel { NegativeWord = t }),
                new ColumnChoice("精确否定关键词", DBColumnName.MPlan.ExactNegativeWord, t => new NegativeWordModel { ExactNegativeWord = t }),
                new ColumnChoice("暂停", DBColumnName.MPlan.Pause, typeof(EPause)),
                new ColumnChoice("展现方式", DBColumnName.MPlan.ShowProb, typeof(EShowProb)),
                new ColumnChoice("推广地域", DBColumnName.MPlan.ProvinceId, t => t),
                new ColumnChoice("排除IP", DBColumnName.MPlan.ExcludeIp, t => t),
                new ColumnChoice("推广时段", DBColumnName.MPlan.Schedule, t => t),
            };
        }

        private static List<ColumnChoice> GroupColumns()
        {
            // The ratio choice parses the text with ColumnChoice.Number, casts the result to
            // double and wraps it in a PriceRatioEditModel, whereas the price choice passes Number
            // itself as its converter.
            return new List<ColumnChoice>
            {
                new ColumnChoice("出价", DBColumnName.MGroup.Price, ColumnChoice.Number),
                new ColumnChoice("名称", DBColumnName.MGroup.Name, t => t),
                new ColumnChoice("否定关键词", DBColumnName.MGroup.NegativeWord, t => new NegativeWordModel { NegativeWord = t }),
                new ColumnChoice("精确否定关键词", DBColumnName.MGroup.ExactNegativeWord, t => new NegativeWordModel { ExactNegativeWord = t }),
                new ColumnChoice("暂停", DBColumnName.MGroup.Pause, typeof(EPause)),
                new ColumnChoice("设备系统", DBColumnName.MGroup.AdPlatformOs, typeof(EAdPlatformOS)),
                new ColumnChoice("出价比例", DBColumnName.MGroup.Ratio, t => new PriceRatioEditModel { Ratio = (double)ColumnChoice.Number(t) }),
            };
        }
    }
}
