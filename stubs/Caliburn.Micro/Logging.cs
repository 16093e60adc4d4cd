// Stand-in for Caliburn.Micro 1.x (not served here): its logging hook, silent unless replaced.
using System;

namespace Caliburn.Micro
{
    public interface ILog
    {
        void Info(string format, params object[] args);
    }

    public static class LogManager
    {
        class NullLog : ILog
        {
            public void Info(string format, params object[] args)
            {
            }
        }

        static readonly ILog Silent = new NullLog();

        /// <summary>Gives the log for a type.</summary>
        public static Func<Type, ILog> GetLog = type => Silent;
    }
}
