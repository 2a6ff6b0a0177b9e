// Stand-in for XNA's GamerServices, the Xbox LIVE sign-in service, which MonoGame does not have.
// It holds only the members the game calls: no one is ever signed in (SignedInGamers is empty)
// and the component does nothing, so the game names players "Player One" and so on.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class Gamer
    {
        public static readonly ReadOnlyCollection<SignedInGamer> SignedInGamers =
            new ReadOnlyCollection<SignedInGamer>(new List<SignedInGamer>());

        public string Gamertag { get; protected set; }
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex { get; protected set; }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
