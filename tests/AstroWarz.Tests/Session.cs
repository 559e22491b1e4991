using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AstroWarz.Tests
{
    /// <summary>
    /// Runs a real Game1 as Program.Main joins it, with the controller stand-in among its
    /// components, and a test script on its own thread that takes turns with the game loop: the
    /// game waits while the script runs, and the script waits while the game plays frames.
    /// </summary>
    class Session : DrawableGameComponent
    {
        public new readonly Game1 Game;
        public readonly VirtualGamePad Pad;
        public readonly dynamic Peek;
        public int Frame;
        public bool Ended;
        readonly SemaphoreSlim ToScript = new SemaphoreSlim(0), ToGame = new SemaphoreSlim(0);
        int Remaining;
        bool Done;
        bool CaptureNext;
        Color[] Captured;

        Session(Game1 game, VirtualGamePad pad) : base(game)
        {
            Game = game;
            Pad = pad;
            Peek = new Fields(game);
        }

        static readonly List<Game1> Games = new List<Game1>();

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickDetachVirtual(int deviceIndex);

        public static Session Play(Action<Session> script)
        {
            Session session;
            Exception failure = null;
            // Unlike Program.Main, the Game is not disposed: disposing it quits SDL, and Mesa's GLX
            // crashes when the next Game's GL context is deleted after SDL has started again. Nor is
            // it finalized: it is kept to the end of the process.
            Game1 game = new Game1();
            Games.Add(game);
            VirtualGamePad pad = new VirtualGamePad(game);
            game.Components.Add(pad);
            session = new Session(game, pad);
            game.Components.Add(session);
            // Frames follow one another at once, each one Update then one Draw.
            game.IsFixedTimeStep = false;
            Thread thread = new Thread(() =>
            {
                session.ToScript.Wait();
                try
                {
                    script(session);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                session.Done = true;
                session.ToGame.Release();
            });
            thread.Start();
            game.Run();
            if (session.Done == false)
            {
                session.Ended = true;
                session.ToScript.Release();
            }
            thread.Join();
            // The stand-in's controller would outlive its Game and take the next one's first pad.
            SDL_JoystickDetachVirtual(0);
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return session;
        }

        public override void Update(GameTime gameTime)
        {
            Frame++;
            if (--Remaining > 0 || Done == true)
            {
                return;
            }
            ToScript.Release();
            ToGame.Wait();
            if (Done == true)
            {
                Game.Exit();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (CaptureNext == true)
            {
                CaptureNext = false;
                Captured = new Color[GraphicsDevice.PresentationParameters.BackBufferWidth * GraphicsDevice.PresentationParameters.BackBufferHeight];
                GraphicsDevice.GetBackBufferData(Captured);
            }
        }

        /// <summary>Lets the game play this many frames.</summary>
        public void Wait(int frames = 1)
        {
            if (Ended == true)
            {
                return;
            }
            Remaining = frames;
            ToGame.Release();
            ToScript.Wait();
        }

        /// <summary>Plays frames until the condition holds, failing after the given number.</summary>
        public void WaitUntil(Func<bool> condition, int frames, string what)
        {
            for (int i = 0; condition() == false; i++)
            {
                Assert.True(i < frames, "not within " + frames + " frames: " + what);
                Wait();
            }
        }

        /// <summary>The game's state, by the name of its GameState value.</summary>
        public string State
        {
            get { return Peek.currentGameState; }
        }

        /// <summary>Holds the pad in a state long enough for the game to read it.</summary>
        public void Hold(GamePadState state, int frames = 4)
        {
            Pad.State = state;
            Wait(frames);
        }

        public void Release()
        {
            Hold(new GamePadState());
        }

        public void Press(params Buttons[] buttons)
        {
            Hold(new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons));
            Release();
        }

        public static GamePadState Sticks(Vector2 left, Vector2 right, float leftTrigger = 0, float rightTrigger = 0)
        {
            return new GamePadState(left, right, leftTrigger, rightTrigger, new Buttons[0]);
        }

        /// <summary>The frame as drawn, as colours row by row.</summary>
        public Color[] Capture()
        {
            CaptureNext = true;
            Wait();
            return Captured;
        }

        public static int Bright(Color[] frame, Rectangle area)
        {
            int count = 0;
            for (int y = area.Top; y < area.Bottom; y++)
            {
                for (int x = area.Left; x < area.Right; x++)
                {
                    Color c = frame[y * 1280 + x];
                    count += (c.R > 200 && c.G > 200 && c.B > 200) ? 1 : 0;
                }
            }
            return count;
        }

        /// <summary>Skips the splash screens and presses Start on the press-start screen.</summary>
        public void ToMenu()
        {
            WaitUntil(() => State == "GSIntro", 5, "the intro");
            Game.Timer = 559;
            WaitUntil(() => State == "GSPressStart", 5, "the press-start screen");
            Press(Buttons.Start);
            Assert.Equal("GSMenu", State);
        }

        /// <summary>From the main menu, Play, after choosing the options when any are given.</summary>
        public void StartRun(int modes = 0, int difficulties = 0)
        {
            ToMenu();
            if (modes + difficulties > 0)
            {
                Choose(modes, difficulties);
            }
            Press(Buttons.A);
            Assert.Equal("GSPlay", State);
        }

        /// <summary>From the main menu: Options, A on the game mode and on the difficulty so many times, back.</summary>
        public void Choose(int modes, int difficulties)
        {
            Press(Buttons.DPadDown);
            Press(Buttons.A);
            Assert.Equal("GSOptions", State);
            for (int i = 0; i < modes; i++)
            {
                Press(Buttons.A);
            }
            Press(Buttons.DPadDown);
            for (int i = 0; i < difficulties; i++)
            {
                Press(Buttons.A);
            }
            Press(Buttons.B);
            Assert.Equal("GSMenu", State);
        }

        /// <summary>A random source that always draws the lowest value, so nothing comes by chance.</summary>
        public void Steady()
        {
            Peek.RandNum = new Lowest();
        }

        class Lowest : Random
        {
            public override int Next(int maxValue)
            {
                return 0;
            }

            public override int Next(int minValue, int maxValue)
            {
                return minValue;
            }

            public override double NextDouble()
            {
                return 0.5;
            }
        }
    }

    /// <summary>
    /// Reads and writes an object's fields, public or not, by name; objects of the game's
    /// internal types come back wrapped the same way.
    /// </summary>
    class Fields : DynamicObject
    {
        readonly object Target;

        public Fields(object target)
        {
            Target = target;
        }

        FieldInfo Field(string name)
        {
            for (Type type = Target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    return field;
                }
            }
            throw new MissingFieldException(Target.GetType().Name, name);
        }

        static object Wrap(object value)
        {
            if (value is Array array && array.GetType().GetElementType().IsPublic == false)
            {
                return array.Cast<object>().Select(Wrap).ToArray();
            }
            if (value == null || value.GetType().IsPublic == true)
            {
                return value;
            }
            if (value.GetType().IsEnum == true)
            {
                return value.ToString();
            }
            return new Fields(value);
        }

        public object Get(string name)
        {
            return Wrap(Field(name).GetValue(Target));
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = Wrap(Field(binder.Name).GetValue(Target));
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            Field(binder.Name).SetValue(Target, value);
            return true;
        }
    }
}
