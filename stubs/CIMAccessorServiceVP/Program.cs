// Stand-in for the CIMAccessor(VP) service and the stations behind it; not the real service.
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.StandIn
{
    using System;
    using System.ServiceModel;
    using System.Threading;

    /// <summary>
    /// Hosts the stand-in service until Enter is pressed or the process is ended.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Opens the host and waits.
        /// </summary>
        public static void Main()
        {
            using (ServiceHost host = CIMAccessorServiceVP.Open())
            {
                Console.WriteLine("Stand-in CIMAccessor(VP) service at {0}. Press Enter to stop.", host.Description.Endpoints[0].Address);
                if (Console.ReadLine() == null)
                {
                    // No console input (started in the background): run until ended.
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
