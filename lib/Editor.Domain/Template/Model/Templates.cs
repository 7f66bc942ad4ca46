/*
 * Gives each creative type a plain class holding its template fields, one class for each of the
 * seventeen creative row classes, named Template_ plus the creative's name without its leading M.
 * Every field is a string, prices and links included, so checking their form falls to the code
 * that reads them. The property names are the platform's field names, lowercase and underscored,
 * so renaming one changes which JSON field it binds to and stops it reading stored Content.
 * Repeated slots are numbered, but the numbering style differs from class to class, so each slot
 * name has to be copied exactly rather than built from a pattern.
 */
namespace Editor.Domain.Template.Model
{
    // The templates of the creatives: what a creative's Content column holds as JSON, one text
    // per field of the template, under the field names the ad platform gives them.

    public class Template_Android
    {
        /// <summary>
        /// Four fields: the app name, a detail link, a download link and one picture.
        /// </summary>
        public string appname_h1 { get; set; }
        public string androiddetail_url { get; set; }
        public string androiddownload_url { get; set; }
        public string pic_img { get; set; }
    }

    public class Template_Ios
    {
        /// <summary>
        /// Unlike Template_Android it has no detail link, only the app name, the download link and
        /// one picture.
        /// </summary>
        public string appname_h1 { get; set; }
        public string iosdownload_url { get; set; }
        public string pic_img { get; set; }
    }

    public class Template_Phone
    {
        /// <summary>
        /// The only field of this template; being text, it keeps any leading zeros or separators
        /// exactly as entered.
        /// </summary>
        public string tel_phone { get; set; }
    }

    public class Template_Highlight
    {
        /// <summary>
        /// The only field of this template.
        /// </summary>
        public string logo_img { get; set; }
    }

    public class Template_SeniorAndroid
    {
        /// <summary>
        /// Every Senior template starts with title and carries show_url and target_url;
        /// Template_Sublink is the only other template with several fields and has none of these
        /// three.
        /// </summary>
        public string title { get; set; }
        public string appname_h1 { get; set; }
        public string appdesc_text { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        public string androiddownload_url { get; set; }
        public string pic_img { get; set; }
    }

    public class Template_SeniorAndroidMulti
    {
        public string title { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// Three app slots whose number sits in the middle for names and pictures (appname2_h1,
        /// pic2_img) but at the end for downloads (androiddownload_url_2); slot 2 therefore reads
        /// those three fields.
        /// </summary>
        public string appname1_h1 { get; set; }
        public string appname2_h1 { get; set; }
        public string appname3_h1 { get; set; }
        public string androiddownload_url_1 { get; set; }
        public string androiddownload_url_2 { get; set; }
        public string androiddownload_url_3 { get; set; }
        public string pic1_img { get; set; }
        public string pic2_img { get; set; }
        public string pic3_img { get; set; }
    }

    public class Template_SeniorIos
    {
        /// <summary>
        /// Same fields as Template_SeniorAndroid, with iosdownload_url in place of
        /// androiddownload_url.
        /// </summary>
        public string title { get; set; }
        public string appname_h1 { get; set; }
        public string appdesc_text { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        public string iosdownload_url { get; set; }
        public string pic_img { get; set; }
    }

    public class Template_SeniorIosMulti
    {
        public string title { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// Mirrors Template_SeniorAndroidMulti field for field; slot 3 is appname3_h1,
        /// iosdownload_url_3 and pic3_img.
        /// </summary>
        public string appname1_h1 { get; set; }
        public string appname2_h1 { get; set; }
        public string appname3_h1 { get; set; }
        public string iosdownload_url_1 { get; set; }
        public string iosdownload_url_2 { get; set; }
        public string iosdownload_url_3 { get; set; }
        public string pic1_img { get; set; }
        public string pic2_img { get; set; }
        public string pic3_img { get; set; }
    }

    public class Template_SeniorBanner
    {
        public string title { get; set; }
        public string desc_text { get; set; }
        public string pic_img { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// Three heading and link pairs with a leading underscore; the link's number has no
        /// underscore before it, so the second pair is _subpath_h2 with _subpath_url2, unlike
        /// subpath_url_2 in Template_SeniorBooking.
        /// </summary>
        public string _subpath_h1 { get; set; }
        public string _subpath_url1 { get; set; }
        public string _subpath_h2 { get; set; }
        public string _subpath_url2 { get; set; }
        public string _subpath_h3 { get; set; }
        public string _subpath_url3 { get; set; }
    }

    public class Template_SeniorBooking
    {
        public string title { get; set; }
        public string desc_text { get; set; }
        public string pic_img { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// Three rows of heading, price and link, numbered at the end; the price is stored as text
        /// like every field.
        /// </summary>
        public string subpath_h1_1 { get; set; }
        public string subpath_price_1 { get; set; }
        public string subpath_url_1 { get; set; }
        public string subpath_h1_2 { get; set; }
        public string subpath_price_2 { get; set; }
        public string subpath_url_2 { get; set; }
        public string subpath_h1_3 { get; set; }
        public string subpath_price_3 { get; set; }
        public string subpath_url_3 { get; set; }
    }

    public class Template_SeniorBooth
    {
        public string title { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// Three blocks of heading, text, picture and link; block 3 is _subpath_h3, subpath_text_3,
        /// pic3_img and subpath_url_3, mixing the underscored heading form with end-numbered text
        /// and links.
        /// </summary>
        public string _subpath_h1 { get; set; }
        public string subpath_text_1 { get; set; }
        public string pic1_img { get; set; }
        public string subpath_url_1 { get; set; }
        public string _subpath_h2 { get; set; }
        public string subpath_text_2 { get; set; }
        public string pic2_img { get; set; }
        public string subpath_url_2 { get; set; }
        public string _subpath_h3 { get; set; }
        public string subpath_text_3 { get; set; }
        public string pic3_img { get; set; }
        public string subpath_url_3 { get; set; }
    }

    public class Template_SeniorCss
    {
        public string title { get; set; }
        public string pic_img { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// Three description lines numbered in the middle of the name: desc1_text, desc2_text,
        /// desc3_text.
        /// </summary>
        public string desc1_text { get; set; }
        public string desc2_text { get; set; }
        public string desc3_text { get; set; }
    }

    public class Template_SeniorDetail
    {
        public string title { get; set; }
        public string desc_text { get; set; }
        public string pic_img { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// A single link shared by the block, then three heading and description pairs, e.g.
        /// subpath_h1_2 with subpath_h1_des_2.
        /// </summary>
        public string subpath_url { get; set; }
        public string subpath_h1_1 { get; set; }
        public string subpath_h1_des_1 { get; set; }
        public string subpath_h1_2 { get; set; }
        public string subpath_h1_des_2 { get; set; }
        public string subpath_h1_3 { get; set; }
        public string subpath_h1_des_3 { get; set; }
    }

    public class Template_SeniorGolden
    {
        public string title { get; set; }
        public string desc_text { get; set; }
        public string pic_img { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// A three-by-three grid: h1_N heads group N, and subpath_text_N_M with subpath_url_N_M is
        /// link M of that group, so the second link of the third group is subpath_text_3_2 and
        /// subpath_url_3_2.
        /// </summary>
        public string h1_1 { get; set; }
        public string subpath_text_1_1 { get; set; }
        public string subpath_url_1_1 { get; set; }
        public string subpath_text_1_2 { get; set; }
        public string subpath_url_1_2 { get; set; }
        public string subpath_text_1_3 { get; set; }
        public string subpath_url_1_3 { get; set; }
        public string h1_2 { get; set; }
        public string subpath_text_2_1 { get; set; }
        public string subpath_url_2_1 { get; set; }
        public string subpath_text_2_2 { get; set; }
        public string subpath_url_2_2 { get; set; }
        public string subpath_text_2_3 { get; set; }
        public string subpath_url_2_3 { get; set; }
        public string h1_3 { get; set; }
        public string subpath_text_3_1 { get; set; }
        public string subpath_url_3_1 { get; set; }
        public string subpath_text_3_2 { get; set; }
        public string subpath_url_3_2 { get; set; }
        public string subpath_text_3_3 { get; set; }
        public string subpath_url_3_3 { get; set; }
    }

    public class Template_SeniorHunter
    {
        public string title { get; set; }
        public string desc_text { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// A single heading slot, numbered 1 though no second one exists; this template has no
        /// picture field.
        /// </summary>
        public string h1_1 { get; set; }
    }

    public class Template_SeniorImgLink
    {
        public string title { get; set; }
        public string desc_text { get; set; }
        public string pic_img { get; set; }
        public string show_url { get; set; }
        public string target_url { get; set; }
        /// <summary>
        /// Two text and link pairs numbered at the end, after the picture.
        /// </summary>
        public string subpath_text_1 { get; set; }
        public string subpath_url_1 { get; set; }
        public string subpath_text_2 { get; set; }
        public string subpath_url_2 { get; set; }
    }

    public class Template_Sublink
    {
        /// <summary>
        /// Four text and link pairs and nothing else.
        /// </summary>
        public string subpath_text_1 { get; set; }
        public string subpath_url_1 { get; set; }
        public string subpath_text_2 { get; set; }
        public string subpath_url_2 { get; set; }
        public string subpath_text_3 { get; set; }
        public string subpath_url_3 { get; set; }
        public string subpath_text_4 { get; set; }
        public string subpath_url_4 { get; set; }
    }
}
