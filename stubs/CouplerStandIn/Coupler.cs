// Stand-in for a network coupler, which is a device: it answers the configuration tool's search
// and info frames on UDP port 2234 from its own settings. A real coupler replaces it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CouplerStandIn
{
    public class Coupler : IDisposable
    {
        public const int Port = 2234;

        public IPAddress Address { get; set; }
        public string Name { get; set; }
        public IPAddress Gateway { get; set; }
        public IPAddress Mask { get; set; }
        public byte[] Mac { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// The extension modules, one entry each: code, input bytes, output bytes, or for the
        /// five-byte layout code, input, diagnostic, output and config bytes.
        /// </summary>
        public List<byte[]> Modules { get; } = new List<byte[]>();

        UdpClient unicast;
        UdpClient broadcast;
        Thread thread;
        volatile bool running;

        /// <summary>
        /// Binds the own address for unicast and 255.255.255.255 for the search broadcast (a
        /// wildcard bind would take the port from the tool on the same machine) and answers in
        /// the background until disposed.
        /// </summary>
        public void Start()
        {
            unicast = new UdpClient(new IPEndPoint(Address, Port));
            broadcast = new UdpClient(new IPEndPoint(IPAddress.Broadcast, Port));
            running = true;
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        void Serve()
        {
            while (running)
            {
                var readable = new List<Socket> { unicast.Client, broadcast.Client };
                try
                {
                    Socket.Select(readable, null, null, 100000);
                    foreach (var socket in readable)
                    {
                        var client = socket == unicast.Client ? unicast : broadcast;
                        var sender = new IPEndPoint(IPAddress.Any, 0);
                        byte[] reply = Answer(client.Receive(ref sender));
                        if (reply != null)
                        {
                            unicast.Send(reply, reply.Length, sender);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (running)
                    {
                        Console.Error.WriteLine(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The search frame starts 0x55 0x00, the info frame 0x55 0x55; anything else gets no
        /// answer.
        /// </summary>
        public byte[] Answer(byte[] request)
        {
            if (request.Length < 2 || request[0] != 0x55)
            {
                return null;
            }
            if (request[1] == 0x00)
            {
                var reply = new List<byte> { 0x55, 0x01, 0x05 };
                reply.AddRange(Address.GetAddressBytes());
                reply.AddRange(new byte[] { 16, 22 });
                return reply.ToArray();
            }
            if (request[1] == 0x55)
            {
                return InfoReply();
            }
            return null;
        }

        byte[] InfoReply()
        {
            var payload = new List<byte>();
            AddText(payload, 0x01, Name);
            payload.Add(0x02);
            payload.AddRange(Address.GetAddressBytes());
            payload.Add(0x03);
            payload.AddRange(Gateway.GetAddressBytes());
            payload.Add(0x04);
            payload.AddRange(Mask.GetAddressBytes());
            payload.Add(0x05);
            payload.AddRange(Mac);
            AddText(payload, 0x06, Version);
            payload.Add(0x07);
            payload.Add((byte)Modules.Count);
            foreach (var module in Modules)
            {
                payload.AddRange(module);
            }

            var reply = new List<byte> { 0x55, 0x03 };
            reply.AddRange(BitConverter.GetBytes((ushort)payload.Count));
            reply.AddRange(payload);
            return reply.ToArray();
        }

        /// <summary>
        /// A text field: marker, length, the text and a closing zero byte.
        /// </summary>
        static void AddText(List<byte> payload, byte marker, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            payload.Add(marker);
            payload.Add((byte)(bytes.Length + 1));
            payload.AddRange(bytes);
            payload.Add(0);
        }

        public void Dispose()
        {
            running = false;
            if (thread != null)
            {
                thread.Join();
            }
            if (unicast != null)
            {
                unicast.Close();
            }
            if (broadcast != null)
            {
                broadcast.Close();
            }
        }
    }
}
