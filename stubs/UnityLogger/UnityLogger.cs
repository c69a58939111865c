// Stand-in for UnityLogger (the studio's shared logger): LogManager, ILog, LogLevel, Log; writes through UnityEngine.Debug.
using System.Collections.Generic;
using UnityEngine;

namespace UnityLogger
{
    /// <summary>Lowest level a logger still writes; errors are always written.</summary>
    public enum LogLevel { ALL, Trace, Info }

    public interface ILog
    {
        Color Color { set; }
        LogLevel Level { set; }
        void Info(string message);
        void InfoF(string format, params object[] args);
        void Err(string message);
        void ErrF(string format, params object[] args);
    }

    public static class LogManager
    {
        static readonly Dictionary<string, ILog> Loggers = new Dictionary<string, ILog>();

        public static ILog GetLogger(string name)
        {
            lock (Loggers)
            {
                if (!Loggers.TryGetValue(name ?? "", out var log))
                    Loggers[name ?? ""] = log = new Logger(name ?? "");
                return log;
            }
        }

        class Logger : ILog
        {
            readonly string _prefix;
            LogLevel _level = LogLevel.ALL;

            public Logger(string name) { _prefix = "[" + name + "] "; }

            // Tints the logger's lines in Unity's console; a plain console shows them untinted.
            public Color Color { set { } }

            public LogLevel Level { set { _level = value; } }

            public void Info(string message) { if (_level <= LogLevel.Info) Debug.Log(_prefix + message); }
            public void InfoF(string format, params object[] args) { Info(Log.Format(format, args)); }
            public void Err(string message) { Debug.LogError(_prefix + message); }
            public void ErrF(string format, params object[] args) { Err(Log.Format(format, args)); }
        }
    }

    /// <summary>Nameless static logger.</summary>
    public static class Log
    {
        public static void Err(string message) { Debug.LogError(message); }
        public static void ErrF(string format, params object[] args) { Debug.LogError(Format(format, args)); }
        public static void InfoF(string format, params object[] args) { Debug.Log(Format(format, args)); }

        internal static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
