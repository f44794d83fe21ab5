/*
 * Entry point: creates the game, runs its loop until it exits, then disposes it.
 */
using System;

namespace zombie_scroller
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var game = new Game1())
                game.Run();
        }
    }
}
