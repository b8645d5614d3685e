/*
 * Plain mutable value type grouping seven public float fields, with no behavior.
 */
using System.Windows.Forms;

namespace testDx2
{
    struct Balls
    {
        public float x;
        public float y;
        public float vx;
        public float vy;
        public float sx;
        public float sy;
        public float rot;
    }
}
