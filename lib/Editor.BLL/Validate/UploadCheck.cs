/*
 * Collects, for one account, the creatives that fail their template rules before an upload. The
 * public Check makes one pass per creative kind, handing the private generic Check that kind's
 * list loader and its validator's Validate. Each pass parses every item's JSON content into the
 * template type, validates it, and appends an error item to the one shared list when the result is
 * an error. Each creative yields at most one entry, since Validate returns its first fault.
 */
using System;
using System.Collections.Generic;
using Editor.BLL.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.Domain.Common;
using Editor.Domain.Common.Upload;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.SQL.Model;
using Editor.Domain.Template.Model;

namespace Editor.BLL.Validate
{
    /// <summary>
    /// The check before an upload: every creative of the account through its template's
    /// validator; the ones that fail, with the validator's message.
    /// </summary>
    public static class UploadCheck
    {
        public static List<UploadCheckErrorItem> Check(DBKey aKey)
        {
            var errors = new List<UploadCheckErrorItem>();
            // The passes run in this fixed order, so the returned list groups failures by kind in
            // this order; a new kind is only checked once it has a line here.
            Check<MAndroid, Template_Android>(errors, aKey, BAndroid.GetList, AndroidValidate.Validate);
            Check<MIos, Template_Ios>(errors, aKey, BIos.GetList, IosValidate.Validate);
            Check<MPhone, Template_Phone>(errors, aKey, BPhone.GetList, PhoneValidate.Validate);
            Check<MHighlight, Template_Highlight>(errors, aKey, BHighlight.GetList, HighlightValidate.Validate);
            Check<MSublink, Template_Sublink>(errors, aKey, BSublink.GetList, SublinkValidate.Validate);
            Check<MSeniorCss, Template_SeniorCss>(errors, aKey, BSeniorCss.GetList, SeniorCssValidate.Validate);
            Check<MSeniorAndroid, Template_SeniorAndroid>(errors, aKey, BSeniorAndroid.GetList, SeniorAndroidValidate.Validate);
            Check<MSeniorImgLink, Template_SeniorImgLink>(errors, aKey, BSeniorImgLink.GetList, SeniorImgLinkValidate.Validate);
            Check<MSeniorGolden, Template_SeniorGolden>(errors, aKey, BSeniorGolden.GetList, SeniorGoldenValidate.Validate);
            Check<MSeniorAndroidMulti, Template_SeniorAndroidMulti>(errors, aKey, BSeniorAndroidMulti.GetList, SeniorAndroidMultiValidate.Validate);
            Check<MSeniorBooth, Template_SeniorBooth>(errors, aKey, BSeniorBooth.GetList, SeniorBoothValidate.Validate);
            Check<MSeniorBanner, Template_SeniorBanner>(errors, aKey, BSeniorBanner.GetList, SeniorBannerValidate.Validate);
            Check<MSeniorBooking, Template_SeniorBooking>(errors, aKey, BSeniorBooking.GetList, SeniorBookingValidate.Validate);
            Check<MSeniorDetail, Template_SeniorDetail>(errors, aKey, BSeniorDetail.GetList, SeniorDetailValidate.Validate);
            Check<MSeniorHunter, Template_SeniorHunter>(errors, aKey, BSeniorHunter.GetList, SeniorHunterValidate.Validate);
            Check<MSeniorIos, Template_SeniorIos>(errors, aKey, BSeniorIos.GetList, SeniorIosValidate.Validate);
            Check<MSeniorIosMulti, Template_SeniorIosMulti>(errors, aKey, BSeniorIosMulti.GetList, SeniorIosMultiValidate.Validate);
            return errors;
        }

        /// <summary>The creative's template; none when its content is not a template's JSON (the check then refuses it).</summary>
        private static TTemplate Template<TTemplate>(string aContent)
        {
            // Blank or whitespace content also gives the default, through JsonHelper.Deserialize.
            // A null template makes Validate return the TemplateEmpty result, so empty content is
            // reported rather than skipped.
            try
            {
                return JsonHelper.Deserialize<TTemplate>(aContent);
            }
            catch (System.Text.Json.JsonException)
            {
                // Only JSON parse faults are caught here; any other exception propagates out of
                // Check and ends the whole run.
                return default(TTemplate);
            }
        }

        private static void Check<TModel, TTemplate>(List<UploadCheckErrorItem> aErrors, DBKey aKey,
            Func<DBKey, List<SqlWhere>, SqlColumn[], List<TModel>> aList, Func<DBKey, TTemplate, ValidResult> aValidate)
            where TModel : MCreative
        {
            // The loader is given no conditions and no columns, so the kind's GetList decides
            // which rows come back.
            foreach (TModel item in aList(aKey, new List<SqlWhere>(), new SqlColumn[0]))
            {
                ValidResult result = aValidate(aKey, Template<TTemplate>(item.Content));
                // The null test lets a validator return nothing for an item. DataType drops the
                // first letter of the model type's name, so MSeniorIos is listed as SeniorIos.
                if (result != null && result.IsError)
                {
                    // A creative has no name of its own: it is named by its UUID.
                    aErrors.Add(new UploadCheckErrorItem { DataType = typeof(TModel).Name.Substring(1), Name = item.UUID.ToString(), Desc = result.Message });
                }
            }
        }
    }
}
