using Pro.Common.Tools;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        // The dispatcher steps that the workers of CopyCutPasteCommand.4.cs take before they
        // record a copy or cut: as in the sibling workers (.5), the system clipboard is emptied,
        // so no text of an earlier plan, group, keyword or idea copy is left there.

        private static void Cu() { MyClipboard.Clear(); }

        private static void Co() { MyClipboard.Clear(); }

        private static void Ch() { MyClipboard.Clear(); }

        private static void Ca() { MyClipboard.Clear(); }

        private static void Copy() { MyClipboard.Clear(); }

        private static void Cut() { MyClipboard.Clear(); }
    }
}
