/*
 * Calls the EMR web service over WCF: each public method opens a channel, makes one call and
 * closes the channel even if the call throws. The channel factory is built on first use and then
 * reused, while each call gets a new channel. OpenChannel and CloseChannel must run as a pair on
 * the same thread, because OpenChannel saves the thread's synchronization context in a
 * thread-static field that CloseChannel restores.
 */
using System;
using System.Configuration;
using System.Data;
using System.ServiceModel;
using System.Threading;

namespace ELBEREX.EmrSysWebservices
{
    /// <summary>
    /// 调用 EMR web service，地址取 App.config 的 EmrSysWebservicesUrl。
    /// </summary>
    public static class EmrSysWebservicesUse
    {
        /// <summary>
        /// Built once by the first OpenChannel and shared by all threads. The URL is read only
        /// then, so a changed setting takes effect only after a restart.
        /// </summary>
        private static ChannelFactory<IEmrSysWebservice> factory;

        // Mono's WCF client completes its HTTP request through the caller's SynchronizationContext:
        // on the WinForms UI thread, which is blocked waiting for that request, a call then hangs
        // until its timeout. Each call runs without one; CloseChannel puts the caller's back.
        [ThreadStatic]
        private static SynchronizationContext callerContext;

        private static IEmrSysWebservice OpenChannel()
        {
            // Saved before clearing so that CloseChannel can put it back. On a thread with no
            // context, null is saved and restored.
            callerContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            if (factory == null)
            {
                string url = ConfigurationManager.AppSettings["EmrSysWebservicesUrl"];
                // A missing EmrSysWebservicesUrl leaves url null, and constructing the
                // EndpointAddress then throws.
                factory = new ChannelFactory<IEmrSysWebservice>(new BasicHttpBinding(), new EndpointAddress(url));
            }
            return factory.CreateChannel();
        }

        private static void CloseChannel(IEmrSysWebservice channel)
        {
            ICommunicationObject comm = (ICommunicationObject)channel;
            try
            {
                // A faulted channel cannot be closed gracefully, so it is aborted. Otherwise Close
                // ends the session normally.
                if (comm.State == CommunicationState.Faulted) comm.Abort();
                else comm.Close();
            }
            finally
            {
                // Placed in finally so the caller's context comes back even when Close throws.
                SynchronizationContext.SetSynchronizationContext(callerContext);
            }
        }

        public static string myEmrGenralStr(object[] args)
        {
            IEmrSysWebservice channel = OpenChannel();
            // The return value is computed before CloseChannel runs, and a fault from the service
            // still reaches the caller after cleanup.
            try { return channel.myEmrGenralStr(args); }
            finally { CloseChannel(channel); }
        }

        public static DataSet myEmrGenralDataSet(object[] args)
        {
            IEmrSysWebservice channel = OpenChannel();
            try { return channel.myEmrGenralDataSet(args); }
            finally { CloseChannel(channel); }
        }

        public static void myEmrToHis(string strPatientID, string strVisitID, string strFlag)
        {
            IEmrSysWebservice channel = OpenChannel();
            try { channel.myEmrToHis(strPatientID, strVisitID, strFlag); }
            finally { CloseChannel(channel); }
        }

        public static DataSet myEmrGetExamMaster(string strPatientDate, int nVisitID)
        {
            IEmrSysWebservice channel = OpenChannel();
            try { return channel.myEmrGetExamMaster(strPatientDate, nVisitID); }
            finally { CloseChannel(channel); }
        }

        public static DataSet myEmrGetExamReport(string strExamNo)
        {
            IEmrSysWebservice channel = OpenChannel();
            try { return channel.myEmrGetExamReport(strExamNo); }
            finally { CloseChannel(channel); }
        }
    }
}
