using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Editor.Domain.Common;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// The URL edit and the image size edit of the selected items. Both change text values picked
    /// by their names: the model's string columns (ideas and keywords: Url, ShowUrl) and, for the
    /// creatives, the keys of the template JSON in Content (URLs: show_url, target_url,
    /// subpath_url_1, _subpath_url1 ...; images: pic_img, pic1_img, logo_img ...).
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>A URL's name: a "url" word (with a number) in a JSON key, or a column ending in Url.</summary>
        private static readonly Regex UrlName = new Regex(@"(^|_)url\d*(_|$)|Url$");

        /// <summary>An image's name: an "img" word in a JSON key.</summary>
        private static readonly Regex ImageName = new Regex(@"(^|_)img(_|$)");

        /// <summary>A size suffix an image may already carry: image_WxH.ext.</summary>
        private static readonly Regex ImageSizeSuffix = new Regex(@"^(.+)_\d+x\d+\.([A-Za-z0-9]+)$");

        private static readonly Regex ImageExtension = new Regex(@"\.([A-Za-z0-9]+)$");

        /// <summary>
        /// Changes the visit and/or show URLs of the items (see URLEditModel). Result: false when
        /// nothing could be asked (no account, selection or model) or the user cancelled;
        /// SuccessCount: the items changed.
        /// </summary>
        public static AdvEditResult URLEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, URLEditModel aModel)
        {
            if (aModel == null)
            {
                return new AdvEditResult();
            }
            string replace = aModel.ReplaceText ?? string.Empty;
            return EditNamedTexts(aTask, aKey, aUuids, null, (name, value) =>
            {
                if (string.IsNullOrEmpty(value) || !UrlName.IsMatch(name))
                {
                    return value;
                }
                bool show = name.StartsWith("show", StringComparison.OrdinalIgnoreCase);
                if (show ? !aModel.EditShowUrl : !aModel.EditVisitUrl)
                {
                    return value;
                }
                return string.IsNullOrEmpty(aModel.FindText) ? replace : value.Replace(aModel.FindText, replace);
            });
        }

        /// <summary>
        /// Fixes the images of the items to the model's width and height: each image becomes
        /// image_WxH.ext (ext: the image's own, else jpg), the form image servers read a fixed size
        /// from; a size it already carries is replaced. Result and SuccessCount as URLEdit.
        /// </summary>
        public static AdvEditResult ImageEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, ImageEditModel aModel)
        {
            if (aModel == null || aModel.Width <= 0 || aModel.Height <= 0)
            {
                return new AdvEditResult();
            }
            return EditNamedTexts(aTask, aKey, aUuids, null, (name, value) =>
                string.IsNullOrEmpty(value) || !ImageName.IsMatch(name) ? value : SizedImage(value, aModel.Width, aModel.Height));
        }

        private static string SizedImage(string aImage, int aWidth, int aHeight)
        {
            string image = aImage;
            Match sized = ImageSizeSuffix.Match(aImage);
            if (sized.Success)
            {
                string own = ExtensionOf(sized.Groups[1].Value);
                if (own.Length > 0 ? own == sized.Groups[2].Value : sized.Groups[2].Value == "jpg")
                {
                    image = sized.Groups[1].Value;
                }
            }
            string extension = ExtensionOf(image);
            return image + "_" + aWidth.ToString(CultureInfo.InvariantCulture) + "x" + aHeight.ToString(CultureInfo.InvariantCulture)
                + "." + (extension.Length > 0 ? extension : "jpg");
        }

        /// <summary>The extension of the last part of a path or URL, or "".</summary>
        private static string ExtensionOf(string aImage)
        {
            Match match = ImageExtension.Match(aImage);
            return match.Success && aImage.LastIndexOfAny(new[] { '/', '\\' }) < match.Index ? match.Groups[1].Value : string.Empty;
        }
    }
}
