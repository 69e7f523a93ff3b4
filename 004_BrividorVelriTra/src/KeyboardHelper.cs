/*
 * Reports whether a key is down by calling the Win32 GetKeyState through P/Invoke and checking bit
 * 0x80 of the value it returns.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Brividor.VelriTra
{
    /// <summary>
    /// Helper di tastiera
    /// </summary>
    public static class KeyboardHelper
    {
        [DllImport("user32.dll")]
        public static extern ushort GetKeyState(short nVirtKey);

        public const ushort keyDownBit = 0x80;//10000000

        public static bool IsKeyPressed(Keys key)
        {
            return ((GetKeyState((short)key) & keyDownBit) == keyDownBit);
        }
    }
}//end namespace
