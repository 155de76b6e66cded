using System.Net;
using System.Net.Sockets;
using System;

namespace ValnoZa.NetModuleSearch.Configuration.SocketOperation
{

    /// <summary>
    /// Wraps one UdpClient bound to a local address that sends to 255.255.255.255 on its own
    /// port and takes replies from any sender.
    /// </summary>
    public class BroadcastHandle
    {
        public bool Created { get; set; }

        UdpClient udpClient;
        IPEndPoint broadcastIPEndPoint;

        public BroadcastHandle()
        {

        }

        public bool Create(string localipaddress, int port, out string strStatus)
        {
            strStatus = "";
            try
            {
                broadcastIPEndPoint = new IPEndPoint(IPAddress.Broadcast, port);
                // Binding to a specific local address fixes the source address of the broadcast.
                // An address not on this machine, or a port already in use, throws here and lands
                // in the catch below.
                udpClient = new UdpClient(new IPEndPoint(IPAddress.Parse(localipaddress), port));
                udpClient.EnableBroadcast = true;
                Created = true;
                return true;
            }
            catch (System.Exception ex)
            {
                // If the bind succeeded but a later step threw, this closes the socket that was
                // already made.
                Close();
                strStatus = ex.Message;
                return false;
            }
        }

        public void Close()
        {
            if (udpClient != null)
            {
                udpClient.Close();
            }

            Created = false;
            udpClient = null;
            broadcastIPEndPoint = null;
        }

        /// <summary>
        /// Returns the number of bytes received, 0 with a null buffer when nothing waits.
        /// </summary>
        public int Receive(out byte[] buff)
        {
            buff = null;
            try
            {
                if (udpClient != null && udpClient.Available > 0)
                {
                    IPEndPoint remoteIPEndPoint = null;
                    // The sender's end point is filled in and then dropped; only the payload
                    // reaches the caller.
                    buff = udpClient.Receive(ref remoteIPEndPoint);
                    return buff.Length;
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int Send(byte[] dgram)
        {
            try
            {
                if (udpClient != null)
                {
                    return udpClient.Send(dgram, dgram.Length, broadcastIPEndPoint);
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
