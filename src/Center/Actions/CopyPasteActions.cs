/*
 * Wires the copy, cut and paste actions of each centre tab to CopyCutPasteCommand by kind. AddCopy
 * reads the selected uuids and calls its launcher only after CheckManager.SelectCheck accepts
 * them. AddPaste first reads the clip buffer through GetClip and only then asks for targets, so an
 * empty buffer never opens a chooser. Kinds without a case, such as SeniorAndroidMulti,
 * SeniorBooth and SeniorBanner, get none of these actions. Text that the exports produce reaches
 * the clipboard through PutOnClipboard.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Selector;
using Editor.BLL.ImportExport.Export;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Pro.ExControls.Windows;

namespace Editor.Application.Center
{
    /// <summary>
    /// Copy, cut and paste on the centre tabs (CopyCutPasteCommand). Copy and cut act on the
    /// selected rows; paste takes what the clip buffer holds and asks for its targets: none for
    /// plans (they go under the account), a plan (PlanSelector) for groups, groups (TreeSelector)
    /// for the items under groups. A kind whose copy or cut has no paste of its own (Web, Break,
    /// the iOS requests) sits on the tab whose paste lacks a copy or cut.
    /// </summary>
    public static partial class CenterActions
    {
        static partial void AddCopyPasteActions(CenterList aList)
        {
            // The clipboard exports build their text off the UI thread; it goes on the clipboard here.
            ExportClipboard.ClipboardWriter = PutOnClipboard;
            switch (aList.Kind)
            {
                case EDataType.Plan:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyPlan);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutPlan);
                    // A plan paste needs no chooser: the clip model goes straight to PastePlan
                    // with only the tab's key.
                    aList.AddAction("粘贴", l =>
                    {
                        CopyCutPasteModel model = GetClip(l);
                        if (model != null)
                        {
                            CopyCutPasteCommand.PastePlan(l.Key, model);
                        }
                    });
                    break;
                case EDataType.Group:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyGroup);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutGroup);
                    // Groups need one plan as their parent, so ChoosePlan replaces the default
                    // group chooser.
                    AddPaste(aList, CopyCutPasteCommand.PasteGroup, ChoosePlan);
                    break;
                case EDataType.Keyword:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyKeyword);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutKeyword);
                    AddPaste(aList, CopyCutPasteCommand.PasteKeyword);
                    break;
                case EDataType.Idea:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyIdea);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutIdea);
                    AddPaste(aList, CopyCutPasteCommand.PasteIdea);
                    break;
                case EDataType.Android:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyAndroid);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutAndroid);
                    AddPaste(aList, CopyCutPasteCommand.PasteAndroid);
                    break;
                case EDataType.Ios:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyIos);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutIos);
                    AddPaste(aList, CopyCutPasteCommand.PasteIos);
                    break;
                case EDataType.Phone:
                    // The Phone tab has a cut and a paste for phones but no plain copy; its two
                    // extra captions carry the Break copy and cut.
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutPhone);
                    AddPaste(aList, CopyCutPasteCommand.PastePhone);
                    AddCopy(aList, "复制停顿", CopyCutPasteCommand.CopyBreak);
                    AddCopy(aList, "剪切停顿", CopyCutPasteCommand.CutBreak);
                    break;
                case EDataType.Sublink:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopySublink);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutSublink);
                    AddPaste(aList, CopyCutPasteCommand.PasteSublink);
                    break;
                case EDataType.Highlight:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyHighlight);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutHighlight);
                    AddPaste(aList, CopyCutPasteCommand.PasteHighlight);
                    break;
                case EDataType.SeniorCss:
                    // This tab's copy is CopyWeb and its paste is CommonPasteClick, not a pair
                    // named after SeniorCss.
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyWeb);
                    AddPaste(aList, CopyCutPasteCommand.CommonPasteClick);
                    break;
                case EDataType.SeniorAndroid:
                    AddCopy(aList, "复制", CopyCutPasteCommand.AndroidCopyClick);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.AndroidCutClick);
                    AddPaste(aList, CopyCutPasteCommand.AndroidPasteClick);
                    break;
                case EDataType.SeniorImgLink:
                    AddCopy(aList, "复制", CopyCutPasteCommand.ImgLinkCopyClick);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.ImgLinkCutClick);
                    AddPaste(aList, CopyCutPasteCommand.ImgLinkPasteClick);
                    break;
                case EDataType.SeniorGolden:
                    AddCopy(aList, "复制", CopyCutPasteCommand.GoldenCopyClick);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.GoldenCutClick);
                    AddPaste(aList, CopyCutPasteCommand.GoldenPasteClick);
                    break;
                case EDataType.SeniorBooking:
                    // SeniorBooking gets a broadcast cut and paste, with no copy.
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutBroadcast);
                    AddPaste(aList, CopyCutPasteCommand.PasteBroadcast);
                    break;
                case EDataType.SeniorDetail:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyComponent);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutComponent);
                    AddPaste(aList, CopyCutPasteCommand.PasteComponent);
                    break;
                case EDataType.SeniorIos:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyBaseRequest);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutBaseRequest);
                    AddPaste(aList, CopyCutPasteCommand.PasteBaseRequest);
                    break;
                case EDataType.SeniorIosMulti:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyIosRequest);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutIosRequest);
                    AddPaste(aList, CopyCutPasteCommand.PasteResourceForSenioris);
                    break;
                case EDataType.SeniorHunter:
                    AddCopy(aList, "复制", CopyCutPasteCommand.CopyResourceForSeniorHunters);
                    AddCopy(aList, "剪切", CopyCutPasteCommand.CutResourceForSeniorHunters);
                    AddPaste(aList, CopyCutPasteCommand.PasteResourceForSeniorHunters);
                    break;
            }
        }

        /// <summary>A copy or cut of the selected rows.</summary>
        private static void AddCopy(CenterList aList, string aCaption, Action<DBKey, List<long>, ExportSelectModel> aLauncher)
        {
            aList.AddAction(aCaption, l =>
            {
                // The selection is read at click time, not when the action is added; if
                // SelectCheck refuses it, the click ends without calling the launcher.
                List<long> uuids = l.GetSelectedUuids();
                if (CheckManager.SelectCheck(uuids))
                {
                    // Each click gets a fresh ExportSelectModel with its default settings; copy
                    // and cut show no options window.
                    aLauncher(l.Key, uuids, new ExportSelectModel());
                }
            });
        }

        /// <summary>A paste under the targets chosen (groups, unless another chooser is given).</summary>
        private static void AddPaste(CenterList aList, Action<DBKey, List<long>, CopyCutPasteModel> aLauncher, Func<DBKey, List<long>> aChooser = null)
        {
            aList.AddAction("粘贴", l =>
            {
                CopyCutPasteModel model = GetClip(l);
                // A null model has already been reported by GetClip, or the tab had no key, so the
                // click stops before any chooser opens.
                if (model == null)
                {
                    return;
                }
                // Without a given chooser the group tree is used. A null result means the chooser
                // was closed without confirming, and nothing is pasted.
                List<long> parents = (aChooser ?? ChooseGroups)(l.Key);
                if (parents != null)
                {
                    aLauncher(l.Key, parents, model);
                }
            });
        }

        /// <summary>What the clip buffer holds, or null (with a notice when it is empty).</summary>
        private static CopyCutPasteModel GetClip(CenterList aList)
        {
            // A tab with no key returns null without the notice, so the caller's single null check
            // covers both this case and an empty buffer.
            if (aList.Key == null)
            {
                return null;
            }
            CopyCutPasteModel model = CopyCutPasteHelper.GetData();
            if (model == null)
            {
                MessageDialog.Show("没有可粘贴的内容，请先复制或剪切。", "提示", MessageBoxButton.OK);
            }
            return model;
        }

        private static List<long> ChoosePlan(DBKey aKey)
        {
            var selector = new PlanSelector(aKey);
            selector.ShowDialog();
            // A confirmed choice becomes a one-element list, e.g. plan 15 gives [15]; a cancelled
            // selector gives null, which AddPaste treats as no paste.
            return selector.ReturnResult ? new List<long> { selector.ReturnPlanuuid } : null;
        }

        private static List<long> ChooseGroups(DBKey aKey)
        {
            var selector = new TreeSelector(aKey, EDataType.Group);
            selector.ShowDialog();
            // A confirmed choice returns the selector's uuid list as it stands; a cancelled one
            // gives null.
            return selector.ReturnResult ? selector.ReturnUuids : null;
        }

        private static void PutOnClipboard(string aText)
        {
            // Clipboard.SetText needs the UI (STA) thread, so the text is handed to the
            // application's dispatcher through InvokeHelper.
            InvokeHelper.Invoke(System.Windows.Application.Current, () => Clipboard.SetText(aText));
        }
    }
}
