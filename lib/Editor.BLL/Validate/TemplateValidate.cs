using System;
using System.Reflection;
using Editor.Domain.Common;
using Editor.Domain.Error;

namespace Editor.BLL.Validate
{
    /// <summary>
    /// The one rule set of the template checks: there is a template, each of the kind's required
    /// fields is filled, and each link that is filled is an http(s) address (the shown URL is a
    /// domain, not a link). A kind is a thin class that names its template and required fields.
    /// </summary>
    public abstract class TemplateValidate<TTemplate, TSelf>
        where TTemplate : class
        where TSelf : TemplateValidate<TTemplate, TSelf>, new()
    {
        private static readonly string[] _Required = new TSelf()._Fields;

        private readonly string[] _Fields;

        protected TemplateValidate(params string[] aRequired)
        {
            _Fields = aRequired;
        }

        /// <summary>The first fault of the template, or a result that is no error.</summary>
        public static ValidResult Validate(DBKey aKey, TTemplate aTemplate)
        {
            if (aTemplate == null)
            {
                return ErrorManager.GetValidationResult(ErrorManager.TemplateEmpty);
            }
            foreach (string field in _Required)
            {
                if (string.IsNullOrWhiteSpace(Text(aTemplate, field)))
                {
                    return Fault(ErrorManager.FieldRequired, field);
                }
            }
            foreach (PropertyInfo property in typeof(TTemplate).GetProperties())
            {
                string value = property.GetValue(aTemplate) as string;
                if (property.Name.Contains("url") && property.Name != "show_url" && !string.IsNullOrWhiteSpace(value) && !IsHttp(value.Trim()))
                {
                    return Fault(ErrorManager.UrlInvalid, property.Name);
                }
            }
            return new ValidResult();
        }

        private static string Text(TTemplate aTemplate, string aField)
        {
            return typeof(TTemplate).GetProperty(aField).GetValue(aTemplate) as string;
        }

        private static bool IsHttp(string aUrl)
        {
            Uri uri;
            return Uri.TryCreate(aUrl, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private static ValidResult Fault(int aCode, string aField)
        {
            ValidResult result = ErrorManager.GetValidationResult(aCode);
            result.Message += "：" + aField;
            return result;
        }
    }
}
