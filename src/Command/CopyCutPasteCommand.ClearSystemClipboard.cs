using Pro.Common.Tools;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        // The dispatcher step that the workers of CopyCutPasteCommand.BroadcastComponentRequest.cs
        // take before they record a copy or cut: as in the sibling workers of
        // CopyCutPasteCommand.IosMultiHunter.cs, the system clipboard is emptied, so no text of an
        // earlier plan, group, keyword or idea copy is left there.
        private static void ClearSystemClipboard() { MyClipboard.Clear(); }
    }
}
