/*
 * Each creative template gets one validator here, a subclass that passes itself as TSelf so that
 * the shared base keeps a separate static required-field list for each kind. Only the constructor
 * differs: it hands the base the property names that must hold non-blank text, in the order they
 * are checked. Validate stops at the first blank one, so this order decides which field a message
 * names. Links are not listed here: the base checks every filled property whose name contains
 * "url", except show_url.
 */
using Editor.BLL.Validate;
using Editor.Domain.Template.Model;

// The template checks the add and edit windows call, each naming its required fields; the
// rules are TemplateValidate's.

namespace Editor.Bll.Validate.Template
{
    /// <summary>
    /// The public parameterless constructor is required by the base's new() constraint; the base
    /// creates one instance in its static initializer to read the field list.
    /// </summary>
    public class AndroidValidate : TemplateValidate<Template_Android, AndroidValidate>
    {
        /// <summary>
        /// Each name must match a public property of Template_Android exactly, case included,
        /// because the base looks it up with GetProperty. Once androiddownload_url is found filled,
        /// it is also checked for an http or https scheme.
        /// </summary>
        public AndroidValidate() : base("appname_h1", "androiddownload_url", "pic_img") { }
    }

    public class IosValidate : TemplateValidate<Template_Ios, IosValidate>
    {
        public IosValidate() : base("appname_h1", "iosdownload_url", "pic_img") { }
    }

    public class PhoneValidate : TemplateValidate<Template_Phone, PhoneValidate>
    {
        public PhoneValidate() : base("tel_phone") { }
    }

    public class HighlightValidate : TemplateValidate<Template_Highlight, HighlightValidate>
    {
        public HighlightValidate() : base("logo_img") { }
    }

    public class SeniorAndroidValidate : TemplateValidate<Template_SeniorAndroid, SeniorAndroidValidate>
    {
        /// <summary>
        /// show_url is excluded from the link check, so it only has to be non-blank; target_url and
        /// androiddownload_url must also parse as absolute http(s) addresses.
        /// </summary>
        public SeniorAndroidValidate() : base("title", "appname_h1", "show_url", "target_url", "androiddownload_url", "pic_img") { }
    }

    public class SeniorIosValidate : TemplateValidate<Template_SeniorIos, SeniorIosValidate>
    {
        public SeniorIosValidate() : base("title", "appname_h1", "show_url", "target_url", "iosdownload_url", "pic_img") { }
    }

    public class SeniorIosMultiValidate : TemplateValidate<Template_SeniorIosMulti, SeniorIosMultiValidate>
    {
        /// <summary>
        /// There are twelve fields: title, show_url and target_url, then three for each app slot.
        /// If the first three are filled but appname1_h1 is blank, the result is FieldRequired with
        /// "：appname1_h1" appended.
        /// </summary>
        public SeniorIosMultiValidate() : base("title", "show_url", "target_url", "appname1_h1", "iosdownload_url_1", "pic1_img", "appname2_h1", "iosdownload_url_2", "pic2_img", "appname3_h1", "iosdownload_url_3", "pic3_img") { }
    }

    public class SeniorBannerValidate : TemplateValidate<Template_SeniorBanner, SeniorBannerValidate>
    {
        public SeniorBannerValidate() : base("title", "desc_text", "pic_img", "show_url", "target_url") { }
    }

    public class SeniorBookingValidate : TemplateValidate<Template_SeniorBooking, SeniorBookingValidate>
    {
        public SeniorBookingValidate() : base("title", "desc_text", "pic_img", "show_url", "target_url") { }
    }

    public class SeniorBoothValidate : TemplateValidate<Template_SeniorBooth, SeniorBoothValidate>
    {
        public SeniorBoothValidate() : base("title", "show_url", "target_url") { }
    }

    public class SeniorCssValidate : TemplateValidate<Template_SeniorCss, SeniorCssValidate>
    {
        public SeniorCssValidate() : base("title", "pic_img", "show_url", "target_url", "desc1_text") { }
    }

    public class SeniorDetailValidate : TemplateValidate<Template_SeniorDetail, SeniorDetailValidate>
    {
        public SeniorDetailValidate() : base("title", "desc_text", "pic_img", "show_url", "target_url") { }
    }

    public class SeniorGoldenValidate : TemplateValidate<Template_SeniorGolden, SeniorGoldenValidate>
    {
        public SeniorGoldenValidate() : base("title", "desc_text", "pic_img", "show_url", "target_url") { }
    }

    public class SeniorImgLinkValidate : TemplateValidate<Template_SeniorImgLink, SeniorImgLinkValidate>
    {
        public SeniorImgLinkValidate() : base("title", "desc_text", "pic_img", "show_url", "target_url") { }
    }

    public class SublinkValidate : TemplateValidate<Template_Sublink, SublinkValidate>
    {
        /// <summary>
        /// Both sub-links need their text and their link; subpath_url_1 and subpath_url_2 contain
        /// "url", so they must also be http(s) addresses.
        /// </summary>
        public SublinkValidate() : base("subpath_text_1", "subpath_url_1", "subpath_text_2", "subpath_url_2") { }
    }

    public class SeniorAndroidMultiValidate : TemplateValidate<Template_SeniorAndroidMulti, SeniorAndroidMultiValidate>
    {
        public SeniorAndroidMultiValidate() : base("title", "show_url", "target_url", "appname1_h1", "androiddownload_url_1", "pic1_img", "appname2_h1", "androiddownload_url_2", "pic2_img", "appname3_h1", "androiddownload_url_3", "pic3_img") { }
    }

    public class SeniorHunterValidate : TemplateValidate<Template_SeniorHunter, SeniorHunterValidate>
    {
        public SeniorHunterValidate() : base("title", "desc_text", "show_url", "target_url") { }
    }
}
