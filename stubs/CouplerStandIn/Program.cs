// Command line of the coupler stand-in (see Coupler.cs).
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace CouplerStandIn
{
    static class Program
    {
        const string Usage =
            "usage: CouplerStandIn.exe --ip A.B.C.D --name NAME --gateway A.B.C.D --mask A.B.C.D\n" +
            "       --mac 00-11-22-33-44-55 --version TEXT [--module CODE,IN,OUT ...]\n" +
            "  a module of the five-byte coupler type is CODE,IN,DIAG,OUT,CONFIG; 0x marks hex";

        static int Main(string[] args)
        {
            var coupler = new Coupler();
            try
            {
                for (int i = 0; i < args.Length; i += 2)
                {
                    string value = args[i + 1];
                    switch (args[i])
                    {
                        case "--ip": coupler.Address = IPAddress.Parse(value); break;
                        case "--name": coupler.Name = value; break;
                        case "--gateway": coupler.Gateway = IPAddress.Parse(value); break;
                        case "--mask": coupler.Mask = IPAddress.Parse(value); break;
                        case "--mac": coupler.Mac = PhysicalAddress.Parse(value.ToUpperInvariant()).GetAddressBytes(); break;
                        case "--version": coupler.Version = value; break;
                        case "--module":
                            coupler.Modules.Add(value.Split(',').Select(ParseByte).ToArray());
                            break;
                        default: throw new ArgumentException("unknown option " + args[i]);
                    }
                }
                if (coupler.Address == null || coupler.Name == null || coupler.Gateway == null ||
                    coupler.Mask == null || coupler.Mac == null || coupler.Version == null)
                {
                    throw new ArgumentException("every setting but --module is needed");
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }

            coupler.Start();
            Console.WriteLine("Coupler stand-in " + coupler.Name + " answering on " + coupler.Address + ":" + Coupler.Port);
            // Answers until the process is killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static byte ParseByte(string text)
        {
            return text.StartsWith("0x") ? Convert.ToByte(text.Substring(2), 16) : Convert.ToByte(text);
        }
    }
}
