// Stands in for the TV server: only the types and members that the plug-in calls, with a log that
// writes each line to the console.
using System;
using System.Windows.Forms;

namespace TvControl
{
    public interface IController
    {
    }
}

namespace TvLibrary.Interfaces
{
    public interface ITvServerPlugin
    {
        string Name { get; }
        string Version { get; }
        void Start(TvControl.IController controller);
        void Stop();
        SetupTv.SectionSettings Setup { get; }
    }

    public enum CardType
    {
        Analog,
        DvbS,
        DvbT,
        DvbC,
        Atsc,
        DvbIP,
        Unknown
    }
}

namespace TvLibrary.Channels
{
    public enum DisEqcType
    {
        None
    }

    public enum BandType
    {
        Universal,
        NaCustom1,
        NaCustom2
    }
}

namespace TvLibrary.Log
{
    public enum LogLevel
    {
        ERROR,
        DEBUG,
        INFO
    }

    public static class Log
    {
        public static void WriteFile(string format, params object[] arg)
        {
            Write("INFO", format, arg);
        }

        public static void Info(string format, params object[] arg)
        {
            Write("INFO", format, arg);
        }

        public static void Debug(string format, params object[] arg)
        {
            Write("DEBUG", format, arg);
        }

        public static void Error(string format, params object[] arg)
        {
            Write("ERROR", format, arg);
        }

        private static void Write(string level, string format, object[] arg)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, level, string.Format(format, arg));
        }
    }
}

namespace SetupTv
{
    /// <summary>
    /// A section of the setup program; the program shows it in its window.
    /// </summary>
    public class SectionSettings : UserControl
    {
    }
}
