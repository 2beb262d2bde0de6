/*
 * Plain holder for one on-screen button, with position, size, texture offsets, key name, pressed
 * flag and callback as public fields and no logic of its own; numbers start at zero and push at
 * false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace XNAseries2
{
    public class ButtonData
    {
        public int index;
        public float x = 0;
        public float y = 0;
        public float width = 0;
        public float height = 0;
        public float tx = 0;
        public float ty = 0;
        public string key;
        public bool push = false;
        public delegateButton button;
        public ButtonData()
        {
        }
            
        

    }
}
