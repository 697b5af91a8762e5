// Sustituto del servicio web PSE Hosting de ACH Colombia: inicia PSEHostingServer a mano.
// Uso: mono PSEHostingStub.exe <puerto> <ticketOfficeID> <password>
using System;
using System.Threading;

namespace PSEHostingStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Uso: mono PSEHostingStub.exe <puerto> <ticketOfficeID> <password>");
                Environment.Exit(2);
            }
            new PSEHostingServer(int.Parse(args[0]), args[1], args[2]).Start();
            Console.WriteLine("PSE Hosting en http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
