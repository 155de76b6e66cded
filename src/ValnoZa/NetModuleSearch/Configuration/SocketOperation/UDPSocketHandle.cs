/*
 * Wraps one UdpClient that is bound to a local address and connected to a single remote address on
 * the same port. Create must succeed before Send or Receive can do anything. Close releases the
 * client so that Create can be called again. Every call reports failure through a return value of
 * false, null or 0, with the reason in an out message, and never throws to the caller.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System;

namespace ValnoZa.NetModuleSearch.Configuration.SocketOperation
{

    public class UDPSocketHandle
    {
        public bool Created { get; set; }
        /// <summary>
        /// Read from the live socket, so it can differ from Created after an error.
        /// </summary>
        public bool Connected { get { return (udpClient == null) ? false : udpClient.Client.Connected; } }

        UdpClient udpClient;
        IPEndPoint localIPEndPoint;
        IPEndPoint remoteIPEndPoint;

        public UDPSocketHandle()
        {

        }

        public bool Create(string localipaddress, string remoteipaddress, int port, out string strStatus)
        {
            strStatus = "";
            try
            {
                // One port number serves both ends, so local and remote use the same port.
                localIPEndPoint = new IPEndPoint(IPAddress.Parse(localipaddress), port);
                remoteIPEndPoint = new IPEndPoint(IPAddress.Parse(remoteipaddress), port);
                udpClient = new UdpClient(localIPEndPoint);
                // Connecting fixes the default destination, which lets the Send overloads omit an
                // endpoint and makes the socket accept datagrams only from that remote.
                udpClient.Connect(remoteIPEndPoint);
                Created = true;
                return true;
            }
            catch (System.Exception ex)
            {
                // Clears any half-built state so that a failed Create leaves the object as if it
                // were never created.
                if (udpClient != null)
                {
                    udpClient.Close();
                }
                udpClient = null;
                localIPEndPoint = null;
                remoteIPEndPoint = null;
                Created = false;
                strStatus = ex.Message;
                return false;
            }
        }

        public void Close()
        {
            // The client is closed even when a failed send or receive has cleared its connected
            // flag, so the local port is released.
            if (udpClient != null)
            {
                udpClient.Close();
            }

            Created = false;
            udpClient = null;
            localIPEndPoint = null;
            remoteIPEndPoint = null;
        }

        public byte[] Receive(out string strErrmsg)
        {
            strErrmsg = "";
            try
            {
                if( udpClient != null)
                {
                    // Polls instead of blocking. With nothing queued it returns null and a
                    // message, so callers must retry. Receive overwrites remoteIPEndPoint with the
                    // sender's address.
                    if (udpClient.Available > 0)
                    {
                        return udpClient.Receive(ref remoteIPEndPoint);
                    }
                    strErrmsg = "无数据可读取！";
                    return null;
                }
                else
                {
                    strErrmsg = "UDP未连接！";
                    return null;
                }
            }
            catch(Exception ex)
            {
                strErrmsg = ex.Message;
                return null;
            }
        }

        public int Send(string msg, out string strErrmsg)
        {
            strErrmsg = "";
            try
            {
                // Needs the socket to report connected as well as exist. Characters outside ASCII
                // are sent as '?'.
                if (udpClient != null && udpClient.Client.Connected)
                {
                    byte[] bytemsg = Encoding.ASCII.GetBytes(msg.ToCharArray());

                    return udpClient.Send(bytemsg, bytemsg.Length);
                }
                else
                {
                    strErrmsg = "UDP未连接！";
                    return 0;
                }
            }
            catch(Exception ex)
            {
                strErrmsg = ex.Message;
                return 0;
            }
        }
        public int Send(byte[] dgram, int bytes, out string strErrmsg)
        {
            strErrmsg = "";
            try
            {
                // Unlike the string overload, this only checks that the client exists and leaves
                // any connection error to the send call.
                if (udpClient != null)
                {
                    return udpClient.Send(dgram, bytes);
                }
                else
                {
                    strErrmsg = "UDP未连接！";
                    return 0;
                }
            }
            catch (Exception ex)
            {
                strErrmsg = ex.Message;
                return 0;
            }
        }
    }
}
