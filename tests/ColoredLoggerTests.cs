/*
 * Checks that ColoredLogger formats its message and wraps it in a <color=#RRGGBB> tag, sending
 * info and debug to standard output and warnings and errors to standard error, and that a bad
 * format is reported on standard error rather than thrown.
 */
using System;
using System.IO;
using ASETool;
using UnityEngine;
using Xunit;

namespace ASETool.Tests
{
    public class ColoredLoggerTests
    {
        /// <summary>
        /// Restores both writers in finally, so a throwing log cannot leave the console redirected;
        /// Trim drops the line ending.
        /// </summary>
        static string[] Capture(Action log)
        {
            var tOut = new StringWriter();
            var tError = new StringWriter();
            TextWriter tOldOut = Console.Out, tOldError = Console.Error;
            Console.SetOut(tOut);
            Console.SetError(tError);
            try
            {
                log();
            }
            finally
            {
                Console.SetOut(tOldOut);
                Console.SetError(tOldError);
            }
            return new[] { tOut.ToString().Trim(), tError.ToString().Trim() };
        }

        [Fact]
        public void EachLevelWritesTheMessageInItsColour()
        {
            // Green 0.5 times 255 is 127.5, which rounds away from zero to 128, so the tag reads
            // FF8000.
            var tOrange = new Color(1, 0.5f, 0);

            Assert.Equal(new[] { "<color=#FF8000>hp 7</color>", "" }, Capture(() => ColoredLogger.LogInfo(tOrange, "hp {0}", 7)));
            Assert.Equal(new[] { "<color=#FF8000>hp 8</color>", "" }, Capture(() => ColoredLogger.LogDebug(tOrange, "hp {0}", 8)));
            Assert.Equal(new[] { "", "<color=#FF8000>hp 9</color>" }, Capture(() => ColoredLogger.LogWarning(tOrange, "hp {0}", 9)));
            Assert.Equal(new[] { "", "<color=#FF8000>hp 0</color>" }, Capture(() => ColoredLogger.LogError(tOrange, "hp {0}", 0)));
        }

        [Fact]
        public void BadFormatLogsFormatError()
        {
            // {1} asks for a second argument, but only one is given.
            var tLog = Capture(() => ColoredLogger.LogInfo(new Color(0, 0, 1), "{1}", 1));

            Assert.Equal("", tLog[0]);
            Assert.StartsWith("Engine Log Format Error", tLog[1]);
        }
    }
}
