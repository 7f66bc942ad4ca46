using System;
using log4net;

namespace Editor.Domain.Logging
{
    /// <summary>
    /// The program's one logger. Every logging entry point that the code names hands on to
    /// <see cref="Print"/>, which writes through log4net.
    /// </summary>
    public static class EditorLog
    {
        private static readonly LogPrinter _Print = new LogPrinter(LogManager.GetLogger(typeof(EditorLog)));

        static EditorLog()
        {
            if (!LogManager.GetRepository(typeof(EditorLog).Assembly).Configured)
            {
                log4net.Config.BasicConfigurator.Configure(LogManager.GetRepository(typeof(EditorLog).Assembly));
            }
        }

        public static LogPrinter Print
        {
            get { return _Print; }
        }
    }

    /// <summary>
    /// The writing half of the logger, in the forms the code calls.
    /// </summary>
    public class LogPrinter
    {
        private readonly ILog _Log;

        public LogPrinter(ILog aLog)
        {
            _Log = aLog;
        }

        public void Error(Exception aException)
        {
            _Log.Error(aException?.Message, aException);
        }

        public void Error(string aMessage, Exception aException)
        {
            _Log.Error(aMessage, aException);
        }

        public void Error(string aMessage)
        {
            _Log.Error(aMessage);
        }

        public void ErrorFormat(string aFormat, params object[] aArgs)
        {
            _Log.ErrorFormat(aFormat, aArgs);
        }

        public void Info(string aMessage)
        {
            _Log.Info(aMessage);
        }
    }
}
