// Stand-in for Microsoft.Xna.Framework.GamerServices, the Xbox LIVE service layer of XNA 3.x,
// which MonoGame does not have. Only the members the game calls are here.
namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Stands in for the component that ran the LIVE services each frame; here it does nothing.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    /// <summary>
    /// Stands in for the system guide and the marketplace licence.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// There is no system guide overlay on this machine.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The game has not been bought from the marketplace, so it runs as the trial. Only a
        /// test's own call sets it otherwise.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;
    }
}
