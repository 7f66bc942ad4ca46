/*
 * A link field built in code: a text box with an open button docked to its right. GetUrl and
 * SetUrl read and write the box, and the button opens its trimmed text in the default browser.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>A link field of a template: the address, and a button that opens it in the browser.</summary>
    public class HttpUrlItem : UserControl
    {
        private readonly TextBox _Text = new TextBox { Margin = new Thickness(0, 0, 4, 0) };

        public HttpUrlItem()
        {
            var open = new Button { Content = "打开", Padding = new Thickness(6, 0, 6, 0) };
            open.Click += (s, e) => Open();
            var panel = new DockPanel();
            // The button is added first and docked right, so the text box, added last, fills the
            // rest of the width.
            DockPanel.SetDock(open, Dock.Right);
            panel.Children.Add(open);
            panel.Children.Add(_Text);
            Content = panel;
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

        private void Open()
        {
            Uri uri;
            // Only absolute http or https addresses open. Any other text, such as a bare host name
            // or a file path, is silently ignored.
            if (Uri.TryCreate(GetUrl(), UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            }
        }
    }
}
