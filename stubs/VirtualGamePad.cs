// Stand-in for the Xbox 360 controller, which these machines lack. It attaches an SDL virtual game
// controller to the SDL that MonoGame runs on, so that MonoGame reports it as a connected pad, and
// each frame presses its buttons and moves its sticks from the keyboard, or from a state that a
// test hands it.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AstroWarz
{
    public class VirtualGamePad : GameComponent
    {
        const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(Sdl)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        IntPtr Joystick;

        /// <summary>
        /// When set, the pad shows this state instead of the keyboard's.
        /// </summary>
        public GamePadState? State;

        public VirtualGamePad(Game game) : base(game)
        {
            // 1 is SDL_JOYSTICK_TYPE_GAMECONTROLLER: 6 axes, 15 buttons, no hats.
            Joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
        }

        public override void Update(GameTime gameTime)
        {
            GamePadState pad = State ?? FromKeyboard(Keyboard.GetState());

            // SDL's button order: A, B, X, Y, Back, Guide, Start, LeftStick, RightStick,
            // LeftShoulder, RightShoulder, DPadUp, DPadDown, DPadLeft, DPadRight.
            ButtonState[] buttons =
            {
                pad.Buttons.A, pad.Buttons.B, pad.Buttons.X, pad.Buttons.Y, pad.Buttons.Back, pad.Buttons.BigButton,
                pad.Buttons.Start, pad.Buttons.LeftStick, pad.Buttons.RightStick, pad.Buttons.LeftShoulder,
                pad.Buttons.RightShoulder, pad.DPad.Up, pad.DPad.Down, pad.DPad.Left, pad.DPad.Right
            };

            for (int i = 0; i < buttons.Length; i++)
            {
                SDL_JoystickSetVirtualButton(Joystick, i, (byte)(buttons[i] == ButtonState.Pressed ? 1 : 0));
            }

            // SDL's axis order: LeftX, LeftY, RightX, RightY, TriggerLeft, TriggerRight. Its Y axes
            // point down.
            float[] axes =
            {
                pad.ThumbSticks.Left.X, -pad.ThumbSticks.Left.Y, pad.ThumbSticks.Right.X, -pad.ThumbSticks.Right.Y,
                pad.Triggers.Left, pad.Triggers.Right
            };

            for (int i = 0; i < axes.Length; i++)
            {
                SDL_JoystickSetVirtualAxis(Joystick, i, (short)(axes[i] < 0 ? axes[i] * 32768 : axes[i] * 32767));
            }
        }

        /// <summary>
        /// Arrows: left stick. I, J, K, L: right stick. Enter: Start. G: Guide. Space: A.
        /// Backspace: B. Tab: right shoulder. Q, E: left and right trigger. R, F: right and left
        /// stick click.
        /// </summary>
        static GamePadState FromKeyboard(KeyboardState keys)
        {
            Vector2 left = new Vector2(Axis(keys, Keys.Left, Keys.Right), Axis(keys, Keys.Down, Keys.Up));
            Vector2 right = new Vector2(Axis(keys, Keys.J, Keys.L), Axis(keys, Keys.K, Keys.I));
            Buttons held = 0;

            foreach (var (key, button) in new[]
            {
                (Keys.Enter, Buttons.Start), (Keys.G, Buttons.BigButton), (Keys.Space, Buttons.A),
                (Keys.Back, Buttons.B), (Keys.Tab, Buttons.RightShoulder), (Keys.R, Buttons.RightStick),
                (Keys.F, Buttons.LeftStick)
            })
            {
                if (keys.IsKeyDown(key) == true)
                {
                    held |= button;
                }
            }

            return new GamePadState(left, right, keys.IsKeyDown(Keys.Q) ? 1 : 0, keys.IsKeyDown(Keys.E) ? 1 : 0, held);
        }

        static float Axis(KeyboardState keys, Keys negative, Keys positive)
        {
            return (keys.IsKeyDown(positive) ? 1 : 0) - (keys.IsKeyDown(negative) ? 1 : 0);
        }
    }
}
