// Stand-in: MonoGame has no Microsoft.Xna.Framework.GamerServices (XNA's Xbox LIVE sign-in
// services). Game1.cs imports the namespace and calls nothing from it, so it is declared empty.
namespace Microsoft.Xna.Framework.GamerServices
{
}
