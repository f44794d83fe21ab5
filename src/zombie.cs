/*
 * Holds one zombie's position and a flag marking it as killed and waiting to respawn; other code
 * sets both directly.
 */
using Microsoft.Xna.Framework;

namespace zombie_scroller
{
    class zombie
    {
        public Vector2 zombiePos = new Vector2(0, 0);
        public bool KillState = false;
        public zombie()
        {

        }
        public zombie(Vector2 zombiepos, bool KS)
        {
            zombiePos = zombiepos;
            KillState = KS;

        }
    }
}
