// Stand-in for Serilog's NSLog sink of Serilog.Sinks.Xamarin (no registry here serves it): each
// event goes to the device log, which is standard error here.
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;

namespace Serilog
{
    public static class LoggerConfigurationXamarinExtensions
    {
        private const string DefaultOutputTemplate = "[{Level}] {Message:l}{NewLine:l}{Exception:l}";

        public static LoggerConfiguration NSLog(this LoggerSinkConfiguration sinkConfiguration, LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum,
            string outputTemplate = DefaultOutputTemplate, IFormatProvider formatProvider = null)
            => sinkConfiguration.Sink(new NSLogSink(new MessageTemplateTextFormatter(outputTemplate, formatProvider)), restrictedToMinimumLevel);

        private sealed class NSLogSink : ILogEventSink
        {
            private readonly MessageTemplateTextFormatter _formatter;

            public NSLogSink(MessageTemplateTextFormatter formatter)
            {
                _formatter = formatter;
            }

            public void Emit(LogEvent logEvent)
            {
                var text = new StringWriter();
                _formatter.Format(logEvent, text);
                Console.Error.Write(text.ToString());
            }
        }
    }
}
