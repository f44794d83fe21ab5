/*
 * Starts the built game as its own process, finds its visible window with xdotool, checks the 800
 * by 480 size, then presses Escape and expects a clean exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace zombie_scroller.Tests
{
    /// <summary>
    /// Runs the built program as its own process, as a player starts it.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void ProgramOpensItsWindowAndEscapeExits()
        {
            using var program = Process.Start(Path.Combine(AppContext.BaseDirectory, "zombie_scroller"));
            // The search waits until a visible window of this process exists; Xdo's timeout fails
            // the test if none appears.
            string window = GameTests.Xdo($"search --sync --onlyvisible --pid {program.Id}").Trim();
            string geometry = GameTests.Xdo($"getwindowgeometry --shell {window}");
            Assert.Contains("WIDTH=800", geometry);
            Assert.Contains("HEIGHT=480", geometry);
            GameTests.Xdo($"mousemove --window {window} 400 240 keydown Escape sleep 0.3 keyup Escape");
            // WaitForExit returns false if the process is still running after 20 seconds.
            Assert.True(program.WaitForExit(20000));
            Assert.Equal(0, program.ExitCode);
        }
    }
}
