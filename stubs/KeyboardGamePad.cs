// Stand-in for the Xbox 360 controller, a device this machine lacks. It attaches a virtual game
// controller to SDL, the library MonoGame reads pads through, in this same process, and sets its
// buttons, sticks and triggers from the keyboard every frame, so the game's own
// GamePad.GetState(PlayerIndex.One) reads it. F12 unplugs it and plugs it back in.
// The keys leave out the arrow keys and NumPad0-3, which the game reads itself in the editor.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Androids
{
    public class KeyboardGamePad : GameComponent
    {
        const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        /// <summary>
        /// One key per button, in SDL's game controller order: A, B, X, Y, Back, Guide, Start,
        /// left stick, right stick, LB, RB, D-pad up, down, left, right.
        /// </summary>
        static readonly Keys[] buttonKeys =
        {
            Keys.Enter, Keys.Back, Keys.X, Keys.Y, Keys.Delete, Keys.None, Keys.Escape,
            Keys.C, Keys.M, Keys.Q, Keys.E, Keys.T, Keys.G, Keys.F, Keys.H
        };

        IntPtr joystick = IntPtr.Zero;
        int deviceIndex;
        bool plugKeyDown;

        public KeyboardGamePad(Game game) : base(game) { }

        public override void Initialize()
        {
            PlugIn();
            base.Initialize();
        }

        void PlugIn()
        {
            deviceIndex = SDL_JoystickAttachVirtual(1, 6, buttonKeys.Length, 0);
            joystick = SDL_JoystickOpen(deviceIndex);
        }

        void Unplug()
        {
            SDL_JoystickClose(joystick);
            SDL_JoystickDetachVirtual(deviceIndex);
            joystick = IntPtr.Zero;
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();

            if (keys.IsKeyDown(Keys.F12) && !plugKeyDown)
            {
                if (joystick == IntPtr.Zero) PlugIn(); else Unplug();
            }
            plugKeyDown = keys.IsKeyDown(Keys.F12);
            if (joystick == IntPtr.Zero) return;

            for (int i = 0; i < buttonKeys.Length; i++)
                SDL_JoystickSetVirtualButton(joystick, i, (byte)(keys.IsKeyDown(buttonKeys[i]) ? 1 : 0));

            // Axes: left X, left Y, right X, right Y (down is positive), left and right trigger.
            SDL_JoystickSetVirtualAxis(joystick, 0, Axis(keys, Keys.A, Keys.D));
            SDL_JoystickSetVirtualAxis(joystick, 1, Axis(keys, Keys.W, Keys.S));
            SDL_JoystickSetVirtualAxis(joystick, 2, Axis(keys, Keys.J, Keys.L));
            SDL_JoystickSetVirtualAxis(joystick, 3, Axis(keys, Keys.I, Keys.K));
            SDL_JoystickSetVirtualAxis(joystick, 4, Trigger(keys, Keys.Z));
            SDL_JoystickSetVirtualAxis(joystick, 5, Trigger(keys, Keys.Space));
        }

        static short Axis(KeyboardState keys, Keys negative, Keys positive)
        {
            if (keys.IsKeyDown(negative) && !keys.IsKeyDown(positive)) return short.MinValue;
            if (keys.IsKeyDown(positive) && !keys.IsKeyDown(negative)) return short.MaxValue;
            return 0;
        }

        static short Trigger(KeyboardState keys, Keys key)
        {
            return keys.IsKeyDown(key) ? short.MaxValue : short.MinValue;
        }
    }
}
