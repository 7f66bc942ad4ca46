/*
 * A plain text box for a template's shown URL. GetUrl returns its trimmed text, and SetUrl writes
 * it, with null giving an empty box.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>The shown URL of a template: the domain the ad shows.</summary>
    public class ShowUrlItem : UserControl
    {
        private readonly TextBox _Text = new TextBox();

        public ShowUrlItem()
        {
            Content = _Text;
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
        }

        public string GetUrl()
        {
            return _Text.Text.Trim();
        }

        public void SetUrl(string aUrl)
        {
            _Text.Text = aUrl ?? string.Empty;
        }
    }
}
