using System;
using System.Windows.Forms;

namespace ValnoZa.UserDefinedControl.Controls
{
    /// <summary>
    /// Text box holding one MAC address, shown as six hex bytes joined by '-'.
    /// </summary>
    public class MACAddrInput : TextBox
    {
        private byte[] macBytes;

        public byte[] MACBytes
        {
            get { return macBytes; }
            set
            {
                macBytes = value;
                Text = BitConverter.ToString(value);
            }
        }
    }
}
