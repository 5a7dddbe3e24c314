/*
 * Wraps a BepInEx log source behind static Debug, Error, Fatal, Info, Message and Warning calls
 * that forward to it. The source is stored only when the debugging config option is on, so with
 * debugging off every call here does nothing.
 */
using BepInEx.Logging;
using TanksMod.Modules;

namespace TanksMod
{
    internal static class Log
    {
        internal static ManualLogSource _logSource;

        internal static void Init(ManualLogSource logSource)
        {
            // Init reads enableDebugging here, so the config has to be read before Init is called.
            if(Config.enableDebugging.Value)
            {
                _logSource = logSource;
            }
        }

        internal static void Debug(object data)
        {
            if (_logSource != null)
            _logSource.LogDebug(data);
        }

        internal static void Error(object data)
        {
            if (_logSource != null)
            _logSource.LogError(data);
        }

        internal static void Fatal(object data)
        {
            if (_logSource != null)
            _logSource.LogFatal(data);
        }

        internal static void Info(object data)
        {
            if (_logSource != null)
            _logSource.LogInfo(data);
        }

        internal static void Message(object data)
        {
            if (_logSource != null)
            _logSource.LogInfo(data);
        }

        internal static void Warning(object data)
        {
            if (_logSource != null)
            _logSource.LogWarning(data);
        }
    }
}
