using System.Net;
using System.Windows.Forms;

namespace ValnoZa.UserDefinedControl.Controls
{
    /// <summary>
    /// Text box holding one IPv4 address in dotted form; Text is what the socket code reads.
    /// </summary>
    public class IPv4Input : TextBox
    {
        /// <summary>
        /// The address shown; text that is not an address reads as 0.0.0.0.
        /// </summary>
        public IPAddress Value
        {
            get
            {
                IPAddress ipaddress;
                return IPAddress.TryParse(Text, out ipaddress) ? ipaddress : IPAddress.Any;
            }
            set { Text = value.ToString(); }
        }
    }
}
