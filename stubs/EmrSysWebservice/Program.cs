// Stands in for the EMR web service server (EmrSysWebservice): a console program that hosts the
// service's SOAP methods on the address in its App.config (ListenUrl) until it is killed.
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using ELBEREX.EmrSysWebservices;

namespace EmrSysWebservice
{
    internal static class Program
    {
        private static void Main()
        {
            string url = ConfigurationManager.AppSettings["ListenUrl"];
            ServiceHost host = new ServiceHost(typeof(EmrSysWebserviceImpl), new Uri(url));
            host.AddServiceEndpoint(typeof(IEmrSysWebservice), new BasicHttpBinding(), "");
            host.Open();
            Console.WriteLine("EmrSysWebservice listening on " + url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
