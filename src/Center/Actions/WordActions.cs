using System;
using System.Collections.Generic;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Center
{
    /// <summary>
    /// Word replace, insert and delete on the tabs of the 19 kinds with texts: each asks for its
    /// model and hands the selected rows to the kind's launcher in WordEditCommand.
    /// </summary>
    public static partial class CenterActions
    {
        /// <summary>
        /// Kinds with no launchers get none of the three actions. Highlight and phone are among
        /// them.
        /// </summary>
        static partial void AddWordActions(CenterList aList)
        {
            var launchers = WordLaunchers(aList.Kind);
            if (launchers == null)
            {
                return;
            }
            // The tuple order is replace, insert, delete. Every case in WordLaunchers must keep
            // that order, or a caption would run the wrong edit.
            var (replace, insert, delete) = launchers.Value;
            aList.AddAction("词语替换", x => RunOnSelected(x, "词语替换", replace));
            aList.AddAction("词语插入", x => RunOnSelected(x, "词语插入", insert));
            aList.AddAction("词语删除", x => RunOnSelected(x, "词语删除", delete));
        }

        /// <summary>
        /// The nullable tuple lets one null stand for "no word edits" instead of three null
        /// delegates. The cases cover 19 kinds.
        /// </summary>
        private static (Action<DBKey, List<long>, WordReplaceEditModel>, Action<DBKey, List<long>, WordInsertEditModel>, Action<DBKey, List<long>, WordDeleteEditModel>)? WordLaunchers(EDataType aKind)
        {
            switch (aKind)
            {
                case EDataType.Plan: return (WordEditCommand.WordReplacePlan, WordEditCommand.WordInsertPlan, WordEditCommand.WordDeletePlan);
                case EDataType.Group: return (WordEditCommand.WordReplaceGroup, WordEditCommand.WordInsertGroup, WordEditCommand.WordDeleteGroup);
                case EDataType.Keyword: return (WordEditCommand.WordReplaceKeyword, WordEditCommand.WordInsertKeyword, WordEditCommand.WordDeleteKeyword);
                case EDataType.Idea: return (WordEditCommand.IdeaWordReplace, WordEditCommand.IdeaWordInsert, WordEditCommand.IdeaWordDelete);
                case EDataType.Android: return (WordEditCommand.AndroidWordReplace, WordEditCommand.AndroidWordInsert, WordEditCommand.AndroidWordDelete);
                case EDataType.Ios: return (WordEditCommand.IosWordReplace, WordEditCommand.IosWordInsert, WordEditCommand.IosWordDelete);
                case EDataType.Sublink: return (WordEditCommand.AdvSublinkWordReplace, WordEditCommand.AdvSublinkWordInsert, WordEditCommand.AdvSublinkWordDelete);
                case EDataType.SeniorCss: return (WordEditCommand.AdvCssWordReplace, WordEditCommand.AdvCssWordInsert, WordEditCommand.AdvCssWordDelete);
                case EDataType.SeniorAndroid: return (WordEditCommand.AdvAndroidWordReplace, WordEditCommand.AdvAndroidWordInsert, WordEditCommand.AdvAndroidWordDelete);
                case EDataType.SeniorImgLink: return (WordEditCommand.ImgLinkWordReplace, WordEditCommand.ImgLinkWordInsert, WordEditCommand.ImgLinkWordDelete);
                case EDataType.SeniorGolden: return (WordEditCommand.GoldenWordReplace, WordEditCommand.GoldenWordInsert, WordEditCommand.GoldenWordDelete);
                case EDataType.SeniorAndroidMulti: return (WordEditCommand.AndroidMultiWordReplace, WordEditCommand.AndroidMultiWordInsert, WordEditCommand.AndroidMultiWordDelete);
                case EDataType.SeniorBooth: return (WordEditCommand.BoothWordReplace, WordEditCommand.BoothWordInsert, WordEditCommand.BoothWordDelete);
                case EDataType.SeniorBanner: return (WordEditCommand.BannerWordReplace, WordEditCommand.BannerWordInsert, WordEditCommand.BannerWordDelete);
                case EDataType.SeniorBooking: return (WordEditCommand.BookingWordReplace, WordEditCommand.BookingWordInsert, WordEditCommand.BookingWordDelete);
                case EDataType.SeniorDetail: return (WordEditCommand.DetailWordReplace, WordEditCommand.DetailWordInsert, WordEditCommand.DetailWordDelete);
                case EDataType.SeniorIos: return (WordEditCommand.SeniorIosWordReplace, WordEditCommand.SeniorIosWordInsert, WordEditCommand.SeniorIosWordDelete);
                case EDataType.SeniorIosMulti: return (WordEditCommand.IosMultiWordReplace, WordEditCommand.IosMultiWordInsert, WordEditCommand.IosMultiWordDelete);
                case EDataType.SeniorHunter: return (WordEditCommand.HunterWordReplace, WordEditCommand.HunterWordInsert, WordEditCommand.HunterWordDelete);
                default: return null;
            }
        }
    }
}
