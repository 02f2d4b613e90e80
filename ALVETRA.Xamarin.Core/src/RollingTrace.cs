using System;
using System.Text;
using Microsoft.Extensions.Logging;

namespace ALVETRA.Xamarin.Core
{
    /// <summary>
    /// Rolling trace class and sacrificies performance to keep results in a rolling buffer
    /// 
    /// The aim here is to be able to request the buffer from anywhere and to always have 
    /// the most recent few thoughts available. Particularly useful when reporting errors :D
    /// </summary>
    public class RollingTrace : ILogger
    {
        /// <summary>
        /// Gets or sets the size of the static log buffer.
        /// How many characters it keeps in memory.
        /// </summary>
        public static int MaxLogCapacity = 4096;

        /// <summary>
        /// One buffer is shared by every RollingTrace instance, so ReadLog returns lines from all
        /// of them.
        /// </summary>
        private static readonly StringBuilder LogStringBuilder = new StringBuilder();

        public RollingTrace() { }

        /// <summary>
        /// Trace the specified level, tag and message.
        /// </summary>
        /// <param name='level'>
        /// Level.
        /// </param>
        /// <param name='tag'>
        /// Tag.
        /// </param>
        /// <param name='message'>
        /// Message.
        /// </param>
        public void Trace(LogLevel level, string tag, Func<string> message)
        {
            // The message delegate is always invoked here, even when the level would not be shown.
            Trace(level, tag, message.Invoke());
        }

        /// <summary>
        /// Writes the level and tag to the trace
        /// </summary>
        /// <param name="level"></param>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        public void Trace(LogLevel level, string tag, string message)
        {
            switch (level) {
                case LogLevel.Debug:
                    LogDebug(tag, message);
                    break;
                case LogLevel.Warning:
                    LogWarn(tag, message);
                    break;
                case LogLevel.Error:
                    LogError(tag, message);
                    break;
                // Any level other than Diagnostic, Warning or Error is written with the "I"
                // prefix.
                default:
                    LogInfo(tag, message);
                    break;
            }
        }

        private void LogInfo(string tag, string message)
        {
            WriteLine("I", tag, message);
        }

        private void LogError(string tag, string message)
        {
            WriteLine("E", tag, message);
        }

        private void LogWarn(string tag, string message)
        {
            WriteLine("W", tag, message);
        }

        private void LogDebug(string tag, string message)
        {
            WriteLine("D", tag, message);
        }

        private void WriteLine(string level, string tag, string message)
        {
            // Example: level "W", tag "Net", message "timeout" gives "[W]Net:timeout".
            var outputLine = string.Format("[{0}]{1}:{2}", level, tag, message);

            // keep a log 
            try {
                // Trimming happens before appending, so the buffer can still exceed MaxLogCapacity
                // by the line break and by anything not removed.
                if (LogStringBuilder.Length + outputLine.Length > MaxLogCapacity) {
                    // Removes as many leading characters as the new line is long, capped at the
                    // current length, so it may cut an old line in half. Example: length 4000, new
                    // line 200, capacity 4096 removes 200 characters.
                    var maxToKeep = Math.Min(outputLine.Length, LogStringBuilder.Length);
                    LogStringBuilder.Remove(0, maxToKeep);
                }
            } catch (Exception) {
                // ignore
            }
            // The line is appended even if trimming threw.
            LogStringBuilder.AppendLine(outputLine);

            // write to an internal WriteLine of TraceInternal
            TraceInternal(outputLine);
        }

        /// <summary>
        /// Trace the trace message per the String.Format rules for args 
        /// </summary>
        /// <param name="level"></param>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public void Trace(LogLevel level, string tag, string message, params object[] args)
        {
            // A message whose placeholders do not match args throws FormatException; it is caught
            // so tracing never breaks the caller.
            try {
                Trace(level, tag, string.Format(message, args));
            } catch (FormatException) {
                // The fallback message has two placeholders and two args, so it cannot throw
                // FormatException again.
                Trace(LogLevel.Error, tag, "Exception during trace of {0} {1}", level, message);
            }
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            Trace(logLevel, eventId.Name, formatter(state, exception));
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return logLevel != LogLevel.None;
        }

        public IDisposable BeginScope<TState>(TState state) where TState : notnull
        {
            return null;
        }

        /// <summary>
        /// Returns a snapshot of the shared buffer, oldest lines first.
        /// </summary>
        public static string ReadLog()
        {
            return LogStringBuilder.ToString();
        }

        // top level native .Net device logging handler...
        private void TraceInternal(string msg)
        {
            // don't do anything!
        }
    }
}
