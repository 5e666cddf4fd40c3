// Stand-in for Microsoft.Xna.Framework.GamerServices, the Xbox sign-in and marketplace service,
// which MonoGame does not have. Only the members the game calls are here: a sign-in signs a
// local, non-guest profile in at once, the Guide is never shown, and the marketplace answers
// that the game is not bought (trial mode). Only a test's own call may set IsTrialMode.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        public static bool IsVisible { get { return false; } }
        public static bool SimulateTrialMode { get; set; }
        public static bool IsTrialMode { get; set; } = true;

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (Gamer.SignedInGamers.Count == 0) Gamer.SignedInGamers.Add(new SignedInGamer(PlayerIndex.One, false));
        }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public SignedInGamer(PlayerIndex playerIndex, bool isGuest)
        {
            PlayerIndex = playerIndex;
            IsGuest = isGuest;
        }

        public PlayerIndex PlayerIndex { get; }
        public bool IsGuest { get; }
    }

    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public int Count { get { return gamers.Count; } }
        public SignedInGamer this[int index] { get { return gamers[index]; } }
        internal void Add(SignedInGamer gamer) { gamers.Add(gamer); }

        public IEnumerator<SignedInGamer> GetEnumerator() { return gamers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return gamers.GetEnumerator(); }
    }
}
