using System;
using System.Collections.Generic;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Center
{
    /// <summary>The URL edit and the image size edit on the tabs of the kinds that have them.</summary>
    public static partial class CenterActions
    {
        /// <summary>
        /// Only kinds UrlEditOf maps get "修改URL". Plan, group, highlight and phone get null and no
        /// action.
        /// </summary>
        static partial void AddUrlActions(CenterList aList)
        {
            Action<DBKey, List<long>, URLEditModel> edit = UrlEditOf(aList.Kind);
            if (edit != null)
            {
                aList.AddAction("修改URL", list => RunOnSelected(list, "修改URL", edit));
            }
        }

        /// <summary>
        /// Image sizes apply to fewer kinds than URLs. Idea, keyword, sublink and SeniorHunter have
        /// a URL edit but no image edit.
        /// </summary>
        static partial void AddImageActions(CenterList aList)
        {
            Action<DBKey, List<long>, ImageEditModel> edit = ImageEditOf(aList.Kind);
            if (edit != null)
            {
                aList.AddAction("图片宽高", list => RunOnSelected(list, "图片宽高", edit));
            }
        }

        /// <summary>
        /// One URL command per kind. A new kind needs a case here, or its tab shows no URL action.
        /// </summary>
        private static Action<DBKey, List<long>, URLEditModel> UrlEditOf(EDataType aKind)
        {
            switch (aKind)
            {
                case EDataType.Idea: return URLEditCommand.URLEditToPCListPage;
                case EDataType.Keyword: return URLEditCommand.URLEditToPCPage;
                case EDataType.Android: return URLEditCommand.URLEditToPCStationPage;
                case EDataType.Ios: return URLEditCommand.URLEditToMStationPage;
                case EDataType.Sublink: return URLEditCommand.URLEditToSublinkPage;
                case EDataType.SeniorCss: return URLEditCommand.URLEditToSeniorCSSPage;
                case EDataType.SeniorAndroid: return URLEditCommand.URLEditToSeniorAndroidPage;
                case EDataType.SeniorImgLink: return URLEditCommand.URLEditToSeniorImgLinkPage;
                case EDataType.SeniorGolden: return URLEditCommand.URLEditToSeniorGoldenPage;
                case EDataType.SeniorAndroidMulti: return URLEditCommand.URLEditToSeniorAndroidMultiPage;
                case EDataType.SeniorBooth: return URLEditCommand.URLEditToSeniorBoothPage;
                case EDataType.SeniorBanner: return URLEditCommand.URLEditToSeniorBannerPage;
                case EDataType.SeniorBooking: return URLEditCommand.URLEditToSeniorBookingPage;
                case EDataType.SeniorDetail: return URLEditCommand.URLEditToSeniorDetailPage;
                case EDataType.SeniorIos: return URLEditCommand.URLEditToSeniorIosPage;
                case EDataType.SeniorIosMulti: return URLEditCommand.URLEditToSeniorIosMultiPage;
                case EDataType.SeniorHunter: return URLEditCommand.URLEditToSeniorHunterPage;
                default: return null;
            }
        }

        /// <summary>
        /// A null return means the kind has no image size edit, and AddImageActions adds nothing.
        /// </summary>
        private static Action<DBKey, List<long>, ImageEditModel> ImageEditOf(EDataType aKind)
        {
            switch (aKind)
            {
                case EDataType.Android: return ImageEditCommand.ExecuteAliImageWidthHeight;
                case EDataType.Ios: return ImageEditCommand.ExecuteAliImageWidthHeightIos;
                case EDataType.SeniorCss: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorCss;
                case EDataType.SeniorAndroid: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorAndroid;
                case EDataType.SeniorImgLink: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorImgLink;
                case EDataType.SeniorGolden: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorGolden;
                case EDataType.SeniorAndroidMulti: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorAndroidMulti;
                case EDataType.SeniorBooth: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorBooth;
                case EDataType.SeniorBanner: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorBanner;
                case EDataType.SeniorBooking: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorBooking;
                case EDataType.SeniorDetail: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorDetail;
                case EDataType.SeniorIos: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorDetailIos;
                case EDataType.SeniorIosMulti: return ImageEditCommand.ExecuteAliImageWidthHeightSeniorIosMulti;
                default: return null;
            }
        }
    }
}
