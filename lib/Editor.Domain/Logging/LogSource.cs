namespace Editor.Domain.Logging
{
    /// <summary>
    /// What the logger entry points that are reached through an instance hand back:
    /// an object whose Print is the program's one logger.
    /// </summary>
    public sealed class LogSource
    {
        public static readonly LogSource Default = new LogSource();

        private LogSource()
        {
        }

        public LogPrinter Print
        {
            get { return EditorLog.Print; }
        }
    }
}
