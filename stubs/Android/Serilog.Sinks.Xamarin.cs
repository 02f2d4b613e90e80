// Stand-in for Serilog's Android log sink (Serilog.Sinks.Xamarin), which no registry here serves for
// this platform: WriteTo.AndroidLog writes each event, formatted by the output template, to the
// Android log of this stand-in at the event's priority.
using Android.Util;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;
using Serilog.Formatting.Display;

namespace Serilog
{
    public static class LoggerConfigurationXamarinExtensions
    {
        private const string DefaultAndroidLogOutputTemplate = "[{Level:u3}] {Message:lj}{NewLine}{Exception}";

        public static LoggerConfiguration AndroidLog(this LoggerSinkConfiguration sinkConfiguration,
            LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum,
            string outputTemplate = DefaultAndroidLogOutputTemplate,
            IFormatProvider formatProvider = null)
            => sinkConfiguration.Sink(new AndroidLogSink(new MessageTemplateTextFormatter(outputTemplate, formatProvider)), restrictedToMinimumLevel);
    }

    internal sealed class AndroidLogSink : ILogEventSink
    {
        private const string Tag = "Serilog";
        private readonly ITextFormatter _formatter;

        public AndroidLogSink(ITextFormatter formatter)
        {
            _formatter = formatter;
        }

        public void Emit(LogEvent logEvent)
        {
            using var writer = new StringWriter();
            _formatter.Format(logEvent, writer);
            var priority = logEvent.Level switch
            {
                LogEventLevel.Verbose => LogPriority.Verbose,
                LogEventLevel.Debug => LogPriority.Debug,
                LogEventLevel.Information => LogPriority.Info,
                LogEventLevel.Warning => LogPriority.Warn,
                LogEventLevel.Error => LogPriority.Error,
                _ => LogPriority.Assert,
            };
            global::Android.Util.Log.WriteLine(priority, Tag, writer.ToString().TrimEnd());
        }
    }
}
