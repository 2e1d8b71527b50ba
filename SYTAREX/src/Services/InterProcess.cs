/*
 * Builds WCF named-pipe addresses from host, server and database names and uses them for both ends
 * of a channel. CreateNetServiceHost hosts a service at the base address with a relative endpoint.
 * SendNetPipeMessage connects to the base address plus that same relative name and delivers one
 * string.
 */
using System;
using System.ServiceModel;
using System.Reflection;

namespace SYTAREX.Services
{
    public static class InterProcess {

        public static string NetPipeBase(string server, string database, string host = "localhost") {
            host = host.ToLower();
            server = server.ToLower();
            database = database.ToLower();
            server = server.Replace("eskw.", "escdb.");
            if (System.Diagnostics.Debugger.IsAttached) database = $"{database}.debug";
            return $"net.pipe://{host}/{server}/{database}/{System.Reflection.Assembly.GetEntryAssembly().GetName().Name}";
        }
        public static string NetPipeAddress() {
            return $"PipeInspectionBankMessage";
        }
        public static string NetPipeUri(string server, string database, string host = "localhost") {
            return $"{NetPipeBase(server, database, host)}/{NetPipeAddress()}";
        }
        public static ServiceHost CreateNetServiceHost(string server, string database, Type serviceType, string host = "localhost") {
            string uri = NetPipeBase(server, database, host);
            ServiceHost operationHost = new ServiceHost(serviceType, new Uri(uri));
            // The endpoint address is relative to the base URI, so the full address equals what
            // NetPipeUri builds for senders. The host is returned without being opened.
            operationHost.AddServiceEndpoint(typeof(INetPipeMessage), new NetNamedPipeBinding(), NetPipeAddress());
            return operationHost;
        }
        public static bool NetPipeExists(string server, string database, string host = "localhost") {
            return SendNetPipeMessage("test", server, database, host);
        }
        /// <summary>
        /// Any failure while connecting or sending yields false, which is how NetPipeExists reports
        /// an unreachable pipe. Abort in the finally block releases the factory when an exception
        /// skipped Close.
        /// </summary>
        public static bool SendNetPipeMessage(string query, string server, string database, string host = "localhost") {
            ChannelFactory<INetPipeMessage> parentChannelFactory = null;
            try {
                string uri = NetPipeUri(server, database, host);
                // The EndpointAddress value specifies the location of the endpoint and the binding stack.
                parentChannelFactory = new ChannelFactory<INetPipeMessage>(
                    new NetNamedPipeBinding(),
                    new EndpointAddress(uri));
                parentChannelFactory.CreateChannel().SendMessage(query);
                parentChannelFactory.Close();
            }
            catch {
                return false;
            }
            finally {
                parentChannelFactory?.Abort();
            }
            return true;
        }
    }
}
