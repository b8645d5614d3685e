// Stand-in for Managed DirectX 9 (Microsoft.DirectX.DirectInput): the mouse is read from
// Windows Forms. Only the members that testDx2 calls are here.
using System;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectInput
{
    /// <summary>
    /// Names of the system's input devices.
    /// </summary>
    public static class SystemGuid
    {
        public static readonly Guid Mouse = Guid.NewGuid();
    }

    /// <summary>
    /// The mouse.
    /// </summary>
    public class Device
    {
        public Device(Guid deviceGuid)
        {
        }

        public void Acquire()
        {
        }

        /// <summary>
        /// The buttons held now.
        /// </summary>
        public MouseState CurrentMouseState
        {
            get { return new MouseState(Control.MouseButtons); }
        }
    }

    /// <summary>
    /// The mouse buttons at one moment.
    /// </summary>
    public struct MouseState
    {
        private MouseButtons held;

        public MouseState(MouseButtons buttons)
        {
            held = buttons;
        }

        /// <summary>
        /// Byte 0 is the left button: 0x80 while held, else 0.
        /// </summary>
        public byte[] GetMouseButtons()
        {
            return new byte[] { (byte)((held & MouseButtons.Left) != 0 ? 0x80 : 0) };
        }
    }
}
