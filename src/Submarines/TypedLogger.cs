/*
 * Wraps Unity's default logger with a fixed tag. Each tagged call passes the tag from the
 * constructor, while the context-taking LogFormat and both LogException overloads forward without
 * it.
 */
using System;
using Submarines;
using UnityEngine;

namespace Submarines
{
    //Simplified version of the Unity Logger class which does not hook deeply into Unity internals
    public class TypedLogger<T>
    {
        readonly string _tag;
        readonly ILogger _logger;

        public TypedLogger()
        {
            // Type.ToString gives the full name, so TypedLogger<TutorialStarter> tags its messages
            // Submarines.TutorialStarter.
            _tag = typeof(T).ToString();
            _logger = Debug.unityLogger;
        }

        public TypedLogger(string tag)
        {
            _tag = tag;
            _logger = Debug.unityLogger;
        }

        public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args)
        {
            Debug.unityLogger.LogFormat(logType, context, format, args);
        }

        public void LogException(Exception exception, UnityEngine.Object context)
        {
            Debug.unityLogger.LogException(exception, context);
        }

        public bool IsLogTypeAllowed(LogType logType)
        {
            // Reflects the shared logger's filter, so the answer is the same for every
            // TypedLogger.
            return _logger.IsLogTypeAllowed(logType);
        }

        public void Log(LogType logType, object message)
        {
            _logger.Log(logType, _tag, message);
        }

        public void Log(LogType logType, object message, UnityEngine.Object context)
        {
            _logger.Log(logType, _tag, message, context);
        }

        public void Log(object message)
        {
            // The tag-and-message overload logs at LogType.Log.
            _logger.Log (_tag, message);
        }

        public void LogWarning(object message)
        {
            _logger.Log(LogType.Warning, _tag, message);
        }

        public void LogError(object message)
        {
            _logger.Log(LogType.Error, _tag, message);
        }

        public void LogFormat(LogType logType, string format, params object[] args)
        {
            // Formats only when both format and args are non-null, and otherwise logs format
            // unchanged; for example, format "{0} hp" with args 5 logs "5 hp".
            _logger.Log(logType, _tag, format == null || args == null ? format : string.Format(format, args));
        }

        public void LogException(Exception exception)
        {
            _logger.LogException(exception);
        }
    }
}
