/*
 * Holds no state, and its constructor does nothing.
 */
using Microsoft.Xna.Framework;

namespace XNAseries2
{
    class ClassUdp
    {
        public ClassUdp()
        {
        }
    }
}
