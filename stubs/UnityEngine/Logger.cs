// Stand-in for the engine's Logger behind Debug.unityLogger: tagged lines at Debug's levels, every type allowed.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public interface ILogger
    {
        bool IsLogTypeAllowed(LogType logType);
        void Log(LogType logType, string tag, object message);
        void Log(LogType logType, string tag, object message, Object context);
        void Log(string tag, object message);
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception);
        void LogException(Exception exception, Object context);
    }

    public class Logger : ILogger
    {
        public bool IsLogTypeAllowed(LogType logType)
        {
            return true;
        }

        public void Log(LogType logType, string tag, object message)
        {
            Write(logType, tag + ": " + Text(message));
        }

        public void Log(LogType logType, string tag, object message, Object context)
        {
            // The context is dropped here; Unity's Logger passes it on with the line so the log
            // can point at that object.
            Log(logType, tag, message);
        }

        public void Log(string tag, object message)
        {
            Log(LogType.Log, tag, message);
        }

        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            Write(logType, string.Format(format, args));
        }

        public void LogException(Exception exception)
        {
            Debug.LogException(exception);
        }

        public void LogException(Exception exception, Object context)
        {
            Debug.LogException(exception);
        }

        private static string Text(object message)
        {
            if (message == null)
            {
                return "Null";
            }
            return message is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
        }

        private static void Write(LogType logType, string text)
        {
            switch (logType)
            {
                // Assert and Exception lines go out as plain errors here, where Unity's Logger
                // keeps their own log type.
                case LogType.Error:
                case LogType.Assert:
                case LogType.Exception:
                    Debug.LogError(text);
                    break;
                case LogType.Warning:
                    Debug.LogWarning(text);
                    break;
                default:
                    Debug.Log(text);
                    break;
            }
        }
    }
}
