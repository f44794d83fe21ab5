using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

// The tests share one X pointer and one sound device, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace zombie_scroller.Tests
{
    /// <summary>
    /// Plays the real Game1 in game.Run() with xdotool input under X: each frame, after Game1's own
    /// Update, the current step runs until it returns true; its asserts read Game1's own fields.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Every game stays referenced: a finalized one would close SDL's display under the next.
        /// </summary>
        static readonly List<Game1> games = new List<Game1>();
        readonly Game1 game = new Game1();
        readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();

        class Player : GameComponent
        {
            readonly Queue<Func<bool>> steps;
            int frames;
            public Exception Failure;
            public Player(Game game, Queue<Func<bool>> steps) : base(game) { this.steps = steps; }
            public override void Update(GameTime gameTime)
            {
                if (steps.Count == 0 || ++frames > 1200)
                    Game.Exit();
                else
                {
                    // A failed assert ends the run cleanly, so the next test's game can start.
                    try
                    {
                        if (steps.Peek()())
                            steps.Dequeue();
                    }
                    catch (Exception failure)
                    {
                        Failure = failure;
                        Game.Exit();
                    }
                }
            }
        }

        void Play()
        {
            games.Add(game);
            game.IsFixedTimeStep = false;
            var player = new Player(game, steps);
            game.Components.Add(player);
            game.Run();
            // A failed step may leave a button down; release it before the next test's game.
            Xdo("mouseup 1 mouseup 3");
            if (player.Failure != null)
                throw player.Failure;
            Assert.Empty(steps);
        }

        /// <summary>
        /// Runs xdotool, cut off after 20 seconds so that a window that never opens fails the test.
        /// </summary>
        internal static string Xdo(string args)
        {
            using var xdotool = Process.Start(new ProcessStartInfo("timeout", "20 xdotool " + args) { RedirectStandardOutput = true });
            string output = xdotool.StandardOutput.ReadToEnd();
            xdotool.WaitForExit();
            return output;
        }

        static bool Down(int button)
        {
            MouseState state = Mouse.GetState();
            return (button == 1 ? state.LeftButton : state.RightButton) == ButtonState.Pressed;
        }

        /// <summary>
        /// Presses xdotool's button (1 left, 3 right) at a point of the client area and releases
        /// it after heldFrames more frames; then runs in the frame Game1 first saw the press.
        /// </summary>
        void Click(int x, int y, int button, Action then, int heldFrames = 0)
        {
            int held = 0;
            steps.Enqueue(() =>
            {
                Rectangle bounds = game.Window.ClientBounds;
                Xdo($"mousemove {bounds.X + x} {bounds.Y + y} mousedown {button}");
                return true;
            });
            steps.Enqueue(() =>
            {
                if (!Down(button))
                    return false;
                then?.Invoke();
                return true;
            });
            steps.Enqueue(() =>
            {
                if (held++ < heldFrames)
                    return false;
                Xdo($"mouseup {button}");
                return true;
            });
            steps.Enqueue(() => !Down(button));
        }

        void Start() => Click(400, 210, 1, () => Assert.True(Get<bool>("start")));

        void Then(Action action) => steps.Enqueue(() => { action(); return true; });

        T Get<T>(string name) => (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);

        void Set(string name, object value) => typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, value);

        Vector2 Pos(int n)
        {
            object creature = Get<object>("zombie" + n);
            return (Vector2)creature.GetType().GetField("zombiePos").GetValue(creature);
        }

        void Place(int n, float x, float y)
        {
            object creature = Get<object>("zombie" + n);
            creature.GetType().GetField("zombiePos").SetValue(creature, new Vector2(x, y));
        }

        /// <summary>
        /// Checks that creature n moves left by the given pixels in one frame.
        /// </summary>
        void Moves(int n, float by)
        {
            float x = 0;
            Then(() => x = Pos(n).X);
            Then(() => Assert.Equal(x - by, Pos(n).X));
        }

        /// <summary>
        /// How many instances of Game1's sound field MonoGame is playing now.
        /// </summary>
        int Playing(string sound)
        {
            Type pool = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool");
            var playing = (List<SoundEffectInstance>)pool.GetField("_playingInstances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo effect = typeof(SoundEffectInstance).GetField("_effect", BindingFlags.NonPublic | BindingFlags.Instance);
            return playing.Count(instance => effect.GetValue(instance) == Get<SoundEffect>(sound));
        }

        [Fact]
        public void OnlyAClickNearTheStartButtonBeginsPlay()
        {
            Click(400, 420, 1, () => Assert.False(Get<bool>("start")));
            Click(420, 300, 1, () =>
            {
                Assert.True(Get<bool>("start"));
                Assert.False(game.IsMouseVisible);
                Assert.Equal(0, Get<int>("bulletCount"));
            });
            Play();
        }

        [Fact]
        public void AShotUsesOneRoundAndKillsOnlyWhatIsUnderTheCrosshair()
        {
            Start();
            Then(() => Place(1, 300, 200));
            Click(310, 200, 1, () =>
            {
                Assert.Equal(4, Get<int>("bullets"));
                Assert.Equal(1, Get<int>("bulletCount"));
                Assert.Equal(1, Get<int>("score"));
                Assert.Equal(800 - 1, Pos(1).X);
            });
            Click(100, 450, 1, null, heldFrames: 5);
            Then(() =>
            {
                Assert.Equal(3, Get<int>("bullets"));
                Assert.Equal(2, Get<int>("bulletCount"));
                Assert.Equal(1, Get<int>("score"));
            });
            Play();
        }

        [Fact]
        public void AnEmptyGunClicksAndKillsNothingUntilARightClickReloads()
        {
            Start();
            Then(() => Set("bullets", 1));
            Click(100, 450, 1, null);
            Then(() => Place(1, 300, 200));
            Click(300, 200, 1, () =>
            {
                Assert.Equal(1, Playing("emptyGunshot"));
                Assert.Equal(0, Get<int>("score"));
                Assert.Equal(2, Get<int>("bulletCount"));
                Assert.True(Pos(1).X < 300);
            });
            Click(300, 400, 3, () => Assert.Equal(5, Get<int>("bullets")));
            Play();
        }

        [Fact]
        public void CreaturesSpeedUpAndJoinAsTheScoreReaches20And50()
        {
            Start();
            Moves(1, 1);
            Moves(4, 0);
            Then(() =>
            {
                Set("score", 19);
                Place(1, 300, 200);
                Place(4, 300, 200);
            });
            // One click kills creatures 1 and 4 and steps the score over 20.
            Click(300, 200, 1, () =>
            {
                Assert.Equal(21, Get<int>("score"));
                Assert.Equal(2, Get<int>("difficulty"));
            });
            Moves(4, 2);
            Moves(5, 0);
            Then(() =>
            {
                Set("score", 49);
                Place(1, 300, 200);
                Place(4, 300, 200);
            });
            // Creatures 1 and 4, both in play now, die on one click that steps over 50.
            Click(300, 200, 1, () =>
            {
                Assert.Equal(51, Get<int>("score"));
                Assert.Equal(3, Get<int>("difficulty"));
            });
            Moves(5, 3);
            Play();
        }

        [Fact]
        public void ACreatureReachingTheLeftEdgeLosesAndFreezesPlay()
        {
            Start();
            Then(() => Place(1, 3, 200));
            steps.Enqueue(() => Get<bool>("loss"));
            Click(300, 300, 1, () => Assert.Equal(0, Get<int>("bulletCount")));
            Play();
        }

        [Fact]
        public void AKillThatStepsOverScore100WinsAndFreezesPlay()
        {
            Start();
            Then(() =>
            {
                Set("score", 99);
                Place(1, 300, 200);
                Place(4, 300, 200);
            });
            Click(300, 200, 1, () => Assert.True(Get<bool>("win")));
            Click(300, 300, 1, () => Assert.Equal(1, Get<int>("bulletCount")));
            Play();
        }
    }
}
