/*
 * Wraps TvLibrary's Log so that each message gets the LOG_START prefix and is written only if
 * Constants.LOG_LEVEL allows it. Info needs INFO. Debug needs DEBUG or INFO. Error needs ERROR,
 * DEBUG or INFO. The overloads that take a level pass the message through PadLeft first.
 */
using System;
using TvLibrary.Log;
using Enigma2Settings;

namespace Enigma2Settings
{
    internal class Log4E2Sets
    {
        public static void Info(string message, params Object[] arg)
        {
            if (Constants.LOG_LEVEL == LogLevel.INFO) Log.Info(Constants.LOG_START + message, arg);
        }
        public static void Debug(string message, params Object[] arg)
        {
            if (Constants.LOG_LEVEL == LogLevel.DEBUG || Constants.LOG_LEVEL == LogLevel.INFO) Log.Debug(Constants.LOG_START + message, arg);
        }
        public static void Error(string message, params Object[] arg)
        {
            if (Constants.LOG_LEVEL == LogLevel.ERROR || Constants.LOG_LEVEL == LogLevel.DEBUG || Constants.LOG_LEVEL == LogLevel.INFO) Log.Error(Constants.LOG_START + message, arg);
        }

        public static void Info(int level, string message, params Object[] arg)
        {
            // PadLeft pads the message with tabs to a total length of level, so it does not add
            // level tabs. With level 3, "ab" gets one tab and "abc" or anything longer gets none.
            if (Constants.LOG_LEVEL == LogLevel.INFO) Log.Info(Constants.LOG_START + message.PadLeft(level,'\t'), arg);
        }
        public static void Debug(int level, string message, params Object[] arg)
        {
            if (Constants.LOG_LEVEL == LogLevel.DEBUG || Constants.LOG_LEVEL == LogLevel.INFO) Log.Debug(Constants.LOG_START + message.PadLeft(level, '\t'), arg);
        }
        public static void Error(int level, string message, params Object[] arg)
        {
            if (Constants.LOG_LEVEL == LogLevel.ERROR || Constants.LOG_LEVEL == LogLevel.DEBUG || Constants.LOG_LEVEL == LogLevel.INFO) Log.Error(Constants.LOG_START + message.PadLeft(level, '\t'), arg);
        }
    }
}
