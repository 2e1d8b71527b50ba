using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    /// <summary>
    /// Wraps one TCP socket to a fixed local endpoint, with callback-based send and receive sharing
    /// a single text buffer.
    /// </summary>
    public class SocketService
    {
        #region Default Levels
        private const string DEFAULT_IP = "127.0.0.1";
        private const int DEFAULT_PORT = 750;
        private const int BUFFER_SIZE = 8192;
        private const int TIMEOUT = 2000;
        #endregion

        #region Callbacks
        public delegate void DataSentCallback();
        public delegate void DataReceivedCallback();
        #endregion

        #region Variables/Classes

        StringBuilder _currentData;
        private class SocketPacket
        {
            public byte[] Buffer = new byte[BUFFER_SIZE];
            public SocketPacket()
            {
            }
        }
        #endregion

        /// <summary>
        /// Each handler runs on its target's thread when that target is a control needing
        /// marshalling; an exception from one handler is swallowed so the rest still run.
        /// </summary>
        protected void SafeRaiseEvent(EventHandler Event, EventArgs Args)
        {
            if (Event != null)
            {
                foreach (EventHandler Handler in Event.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke syncInvoke = Handler.Target
                        as System.ComponentModel.ISynchronizeInvoke;

                    try
                    {
                        if (syncInvoke != null && syncInvoke.InvokeRequired)
                            syncInvoke.Invoke(Handler, new object[] { this, Args });
                        else
                            Handler.Invoke(this, Args);
                    }
                    catch { /* ignore */}
                }
            }
        }

        public SocketService()
        {
            // The socket is built once here and rebuilt in Disconnect, since a closed Socket
            // cannot connect again.
            _socket = new Socket(AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp);

            _socket.ReceiveBufferSize = BUFFER_SIZE;
            _socket.SendBufferSize = BUFFER_SIZE;

            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _currentData = new StringBuilder();
        }

        #region Public Functions
        /// <summary>
        /// Connect to server with default IP and ports
        /// </summary>
        public bool Connect()
        {
            try
            {
                // Calling Connect on an already connected socket would throw, so this returns
                // early instead.
                if (IsConnected())
                {
                    // Already connected
                    return true;
                }
                // Failures are reported to the user in a message box and turn into a false result
                // rather than an exception.
                _socket.Connect(IPAddress.Parse(DEFAULT_IP), DEFAULT_PORT);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Connect Error: " + Ex.Message, "Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disconnect from server if connected
        /// </summary>
        public bool Disconnect()
        {
            if (!_socket.Connected)
            {
                _socket.Close();
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                return true;
            }
            try
            {
                // Shutdown before Close lets pending data flush in both directions.
                _socket.Shutdown(SocketShutdown.Both);
                _socket.Close();
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Disconnect Error: " + Ex.Message, "Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns whether the server is connected or not
        /// </summary>
        /// <returns>Whether the server is connected or not</returns>
        public bool IsConnected()
        {
            return _socket.Connected;
        }

        /// <summary>
        /// Sends all data in the _currentData variable to the server
        /// 
        /// Note: data must be in correct format before calling
        /// this function, it will not format data for you
        /// </summary>
        public void Send(DataSentCallback callback, string data)
        {
            // Sending while not connected does nothing and raises no callback.
            _strLastSend = data;
            _sentCallback = callback;
            _currentData.Clear();
            _currentData.Append(data);
            SendData();
        }

        /// <summary>
        /// Receives data from the server and stores it into the 
        /// _currentData variable after clearing it
        /// </summary>
        public void Receive(DataReceivedCallback callback = null)
        {
            _receivedCallback = callback;
            // Cleared before receiving so GetCurrentData returns only the reply to this request.
            _currentData.Clear();
            ReceiveData();
        }
        #endregion

        #region Private Functions
        DataReceivedCallback _receivedCallback;
        DataSentCallback _sentCallback;
        protected EventWaitHandle _waitHandle;

        private void SendData()
        {
            if (!_socket.Connected)
            {
                return;
            }
            try
            {
                // Reset here so a following Wait blocks until OnReceiveCallback signals the end of
                // the reply.
                _waitHandle.Reset();

                // Create a SocketPacket instance holding the data to send
                SocketPacket packet = new SocketPacket();
                // ASCII encoding turns any non-ASCII character into "?".
                packet.Buffer = System.Text.Encoding.ASCII.GetBytes(_currentData.ToString());

                // send the data.
                _socket.BeginSend(packet.Buffer, // The data buffer
                        0, //offset
                        packet.Buffer.Length, // The number of bytes to send
                        SocketFlags.None, // Flags
                        new AsyncCallback(
                    OnSendCallback), //The async callback function
                        packet); // Any object containing information you want
                //to make available to the callback function
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Send Error: " + Ex.Message, "Error");
            }
        }

        private string _strLastSend;

        /// <summary>
        /// Runs on a thread-pool thread, so _sentCallback is not marshalled to the UI thread.
        /// </summary>
        private void OnSendCallback(IAsyncResult ar)
        {
            if (!_socket.Connected)
            {
                return;
            }
            try
            {
                // Retrieve the SocketPacket instance
                SocketPacket socketData = (SocketPacket)ar.AsyncState;

                int result = _socket.EndSend(ar);
                // The sent callback fires only when at least one byte went out.
                if (result > 0)
                {
                   _sentCallback?.Invoke();
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Send Callback Error: " + Ex.Message, "Error");
            }
        }

        private void ReceiveData()
        {
            if (!_socket.Connected)
            {
                return;
            }
            try
            {
                _waitHandle.Reset();

                // Create SocketPacket instance
                SocketPacket packet = new SocketPacket();

                // Begin receiving all data from buffer
                // listen for data.
                _socket.BeginReceive(packet.Buffer, // packet.Buffer
                        0, // offset
                        packet.Buffer.Length, //Number of bytes to receive 
                        SocketFlags.None, // Flags
                        new AsyncCallback(OnReceiveCallback), // The callback to run when the
                                                              // asynchronous data receive completes
                        packet); // parameters to be passed to the callback
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Receive Error: " + Ex.Message, "Error");
            }
        }

        private void OnReceiveCallback(IAsyncResult ar)
        {
            if (!_socket.Connected)
            {
                return;
            }
            try
            {
                SocketPacket packet = (SocketPacket)ar.AsyncState;

                // Complete data transfer
                int bytesReceived = _socket.EndReceive(ar);
                // Zero bytes means the peer closed the connection; then neither the callback nor
                // the wait handle is signalled and Wait returns only on timeout.
                if (bytesReceived > 0)
                {
                    // Add packet buffer data to currentData variable
                    string datarecvd = System.Text.Encoding.ASCII.GetString(packet.Buffer, 0, bytesReceived);
                    _currentData.Append(datarecvd);

                    // Keep receiving data until there is no more
                    if (_socket.Available > 0)
                    {
                        // Reads continue while bytes are already queued; a reply whose remainder
                        // arrives later is treated as complete once the queue is empty.
                        ReceiveData();
                    }
                    else
                    {
                        // Received all data
                        // Notify the WaitHandle that there is no more data
                        _receivedCallback?.Invoke();
                       // Signalled after the callback, so a caller blocked in Wait resumes only
                       // once the callback has returned.
                       _waitHandle.Set();
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Receive Callback Error: " + Ex.Message, "Error");
            }
        }

        public string GetCurrentData()
        {
            return _currentData.ToString();
        }

        public void Wait()
        {
            // Waits at most TIMEOUT milliseconds (2 seconds); the result is ignored, so callers
            // cannot tell a timeout from a complete reply.
            _waitHandle.WaitOne(TIMEOUT);
        }


        #endregion
        private Socket _socket;
    }
}
