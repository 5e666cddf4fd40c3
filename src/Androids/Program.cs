namespace Androids
{
    static class Program
    {
        /// <summary>
        /// Starts the game. The argument --pc starts the PC build (Game1.isWindows): keyboard,
        /// level editor and levels kept in the player's storage container.
        /// </summary>
        static void Main(string[] args)
        {
            Game1.isWindows = args.Length > 0 && args[0] == "--pc";

            using (Game1 game = new Game1())
            {
                game.Components.Add(new KeyboardGamePad(game));
                // The menus read the controller in Draw. Where drawing is slower than the 30 Hz
                // step (a software renderer), MonoGame would run several updates per draw and
                // the menus would miss D-pad presses, so the game slows down instead.
                game.MaxElapsedTime = game.TargetElapsedTime;
                game.Run();
            }
        }
    }
}
