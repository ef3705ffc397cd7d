/*
 * Manages a client's TCP and UDP links to one server: it frames and sends Message objects, queues
 * frames while a link is down, hands received bytes to ShareNetWork queues, and tracks UDP
 * messages that need an ack. A 200 ms timer drives the periodic work: UDP heartbeats (cmd 105)
 * every 2 s, TCP heartbeats every 5 s, a TCP retry check every second, and a resend pass over
 * pending acks. Reconnects run RefreshClose* then RefreshConnect*, which raise and lower
 * isrefreshing* flags that make senders queue instead of send; setnull* marks a link torn down so
 * refreshes stand down until Connect* runs again. State is shared with the static ShareNetWork
 * class under its _lockertcp, _lockerudp and receive locks, with the lack dictionary serving as
 * its own lock. After construction the caller must still call ConnectTCP and ConnectUDP, and acks
 * are cleared through doneack, the ackListener method the session registers with its Messenger.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;

namespace UnityPluginForWindowsPhone
{
    public class Session : ackListener
    {
        /// <summary>
        /// Size of the buffer the UDP receive loop reuses for every datagram.
        /// </summary>
        private const int MAX_BUFFER_SIZE_UDP = 8192;
        /// <summary>
        /// Each TCP receive posts a buffer of this size, so initmessage gets at most 8192 bytes per
        /// read; a longer frame arrives over several reads, and several short frames may arrive in
        /// one read, since TCP is a byte stream.
        /// </summary>
        private const int MAX_BUFFER_SIZE = 8192;

        /// <summary>
        /// IDs of pending acks that passed the 16-second limit; filled during the timer's pass over
        /// lack and emptied right after it.
        /// </summary>
        public List<int> lidtimeout;

        /// <summary>
        /// Milliseconds since the last UDP heartbeat, TCP heartbeat and TCP retry check; each grows
        /// by 200 on every timer tick.
        /// </summary>
        private int numcountudpthread;
        private int numcounttcpthread;
        private int numcountRefreshTCP;

        /// <summary>
        /// Heartbeats of cmd 105 are only sent while this is true.
        /// </summary>
        public bool iscallruntimer;

        /// <summary>
        /// Next ack ID for sendMessageUDP with ack 1; it is post-incremented, so tracked messages
        /// get 0, 1, 2 and so on.
        /// </summary>
        public int ID;    //id ban tin gui di
		/// <summary>
		/// Acked IDs waiting to be removed from lack; doneack adds one and drains the list at once,
		/// and RefreshConnectUDP clears it.
		/// </summary>
		public List<int> lid;
		/// <summary>
		/// UDP messages still waiting for an ack, keyed by message ID; the timer resends each one
		/// every second for up to 16 seconds. The dictionary is also the lock object for every
		/// access to itself.
		/// </summary>
		public Dictionary<int, Ack> lack;
		public Dictionary<int, int> lbytone;

        private int port;
        private string host;

		private Socket _streamSocket;
		private Socket _udpSocket;

		public Messenger itsMessenger;

		public IPEndPoint tcpremoteEndPoint;

		/// <summary>
		/// True from RefreshCloseUDP until the UDP connect callback; while set, UDP sends are
		/// queued or skipped, heartbeats and queue drains stop, and the UDP receive loop ends at
		/// its next completion.
		/// </summary>
		private bool isrefreshingudp;
		/// <summary>
		/// Set when UDP is torn down by setnullUDP or while a ConnectUDP attempt is under way;
		/// RefreshCloseUDP and RefreshConnectUDP do nothing while it is true, and a successful
		/// ConnectUDP clears it.
		/// </summary>
		private bool iscallsetnulludp;

		/// <summary>
		/// TCP counterpart of isrefreshingudp: senders queue frames, and heartbeats and retries
		/// wait, while a reconnect is in progress.
		/// </summary>
		private bool isrefreshingtcp;
		/// <summary>
		/// Set by setnullTCP; the TCP refresh pair stands down until ConnectTCP clears it.
		/// </summary>
		private bool iscallsetnulltcp;

        /// <summary>
        /// Framed messages held while a link is down or refreshing, oldest first; at most six are
        /// kept, and they are sent in order once the link comes back.
        /// </summary>
        private List<byte[]> queuesendwaittcp;
        private List<byte[]> queuesendwaitudp;

        private Timer timersession;

        int count105;
        int countRefreshUDP;

        /// <summary>
        /// Counts TCP retries since the last successful connect; retryConTCP stops at three, and a
        /// successful connect resets the count.
        /// </summary>
        int retryConTCPCount;
        /// <summary>
        /// Raised by a failed TCP receive or send so that the next 1-second check tries to
        /// reconnect.
        /// </summary>
        bool needRetryConTCP;

        /// <summary>
        /// Builds both sockets without connecting them, then registers for acks and starts the
        /// timer.
        /// </summary>
        public Session(String hostName, int portNumber)
        {
            // Cleared under the same lock initmessage holds, so the reset cannot overlap with
            // initmessage adding received data.
            lock (ShareNetWork._lockerrevicemessage)
            {
                ShareNetWork.vByteMessage = null;
            }
            retryConTCPCount = 0;
            needRetryConTCP = false;

            TCPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            UDPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            iscallruntimer = true;
            isrefreshingtcp = false;
            isrefreshingudp = false;
            iscallsetnulludp = iscallsetnulltcp = false;
            queuesendwaittcp = new List<byte[]>();
            queuesendwaitudp = new List<byte[]>();

            ID = 0;     //bat dau ban tin dau tien co ID la 0
            lid = new List<int>();
            lack = new Dictionary<int, Ack>();

            lbytone = new Dictionary<int, int>();

            port = portNumber;
            host = hostName;

            // The host must be a literal IP address, because IPAddress.Parse throws
            // FormatException for a host name.
            tcpremoteEndPoint = new IPEndPoint(IPAddress.Parse(this.host), portNumber);

            itsMessenger = new Messenger();

            lidtimeout = new List<int>();

            numcountudpthread = numcounttcpthread = 0;

            // Registers this session as the ackListener, whose doneack removes acked IDs from
            // lack.
            itsMessenger.setAckListener(this);

            // Started last, once every list and dictionary the tick reads exists.
            StartTimer();
        }

        /// <summary>
        /// Stops the periodic tick when the object is finalized.
        /// </summary>
        ~Session()
        {
            DisableTimer();
        }

        /// <summary>
        /// Called each second by the timer. It tries a TCP reconnect only when a receive or send
        /// has failed, no refresh is running and fewer than three retries have been made. Each call
        /// counts even when RefreshConnectTCP returns early because setnullTCP has run, so after
        /// three calls retries stop until a successful connect resets the count.
        /// </summary>
        private void retryConTCP()
        {
            if (retryConTCPCount < 3 && needRetryConTCP && !isrefreshingtcp)
            {
                retryConTCPCount++;

                RefreshCloseTCP();
                RefreshConnectTCP();
            }
        }

        private void DisableTimer()
        {
            if (timersession != null)
            {
                timersession.Dispose();
                timersession = null;
            }
        }

        private void StartTimer()
        {
            if (timersession == null)
            {
                // Fires first after 200 ms and then every 200 ms on a thread-pool thread;
                // threadtimersession counts time in those steps.
                timersession = new Timer(threadtimersession, null, 200, 200);
            }
        }

        /// <summary>
        /// Sends queued TCP frames in arrival order while the link is up and not refreshing. Every
        /// caller first sets disconnect and isrefreshingtcp to false; otherwise the loop would exit
        /// at once and leave the frames queued.
        /// </summary>
        void removequeuemessageTCP()
        {
            lock (ShareNetWork._lockertcp)
            {
                while (queuesendwaittcp.Count > 0 && isrefreshingtcp == false && ShareNetWork.disconnect == false)
                {
                    byte[] k = queuesendwaittcp[0];
                    queuesendwaittcp.RemoveAt(0);
                    if (TCPSocket != null)
                    {
                        sendMessageTCPByte(k);
                    }
                }
            }
        }

        /// <summary>
        /// UDP counterpart of removequeuemessageTCP; both connect callbacks lower isrefreshingudp
        /// and disconnectudp before calling it.
        /// </summary>
        void removequeuemessageUDP()
        {
            lock (ShareNetWork._lockerudp)
            {
                while (queuesendwaitudp.Count > 0 && isrefreshingudp == false && ShareNetWork.disconnectudp == false)
                {
                    byte[] k = queuesendwaitudp[0];
                    queuesendwaitudp.RemoveAt(0);
                    if (UDPSocket != null)
                    {
                        sendMessageUDPByte(k);
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 200 ms. Example: the UDP heartbeat fires on every 10th tick (2000 ms), the
        /// TCP heartbeat on every 25th (5000 ms) and the retry check on every 5th (1000 ms). It
        /// then resends or expires pending UDP acks.
        /// </summary>
        private void threadtimersession(object source)
        {
            numcountudpthread += 200;
            numcounttcpthread += 200;

            numcountRefreshTCP += 200;

            if (numcountudpthread >= 2000)
            {
                numcountudpthread = 0;
                threadpackage105UDP();
            }

            if (numcounttcpthread >= 5000)
            {
                numcounttcpthread = 0;
                threadpackage105TCP();
            }

            if (numcountRefreshTCP >= 1000)
            {
                numcountRefreshTCP = 0;
                retryConTCP();
            }

            // The game thread adds and removes acks while this goes through them.
            lock (ShareNetWork.session.lack)
            {
                // sendMessageUDP takes this same lack lock again during the pass, which works
                // because C# locks are reentrant on one thread.
                Dictionary<int, Ack>.ValueCollection valueColl = ShareNetWork.session.lack.Values;
                foreach (Ack ack in valueColl)
                {
                    System.TimeSpan td = (System.DateTime.Now - ack.time);
                    // An ack is resent at most once per second: ack.time holds the last send time
                    // and is reset before each resend.
                    if (td.TotalSeconds > 1)
                    {
                        ack.time = System.DateTime.Now;

                        TimeSpan td1 = (System.DateTime.Now - ack.timemain);

                        // timemain is the first send time. Example: a message first sent at 0 s is
                        // resent about every second; once 16 seconds have passed, its ID goes to
                        // lidtimeout and it is dropped without further resends. Passing 2 skips
                        // both ID branches in sendMessageUDP, so the message keeps the ID it was
                        // tracked under.
                        if (td1.TotalSeconds < 16)
                        {
                            ShareNetWork.session.sendMessageUDP(ack.message, 2);
                        }
                        else
                        {
                            lidtimeout.Add(ack.ID);
                        }
                    }
                }

                // Expired IDs are removed only after the foreach, because removing from lack
                // inside the enumeration would throw InvalidOperationException.
                do
                {
                    if (lidtimeout.Count > 0)
                    {
                        int idtimeout = lidtimeout[0];
                        lidtimeout.RemoveAt(0);
                        ShareNetWork.session.lack.Remove(idtimeout);
                    }
                    else break;
                } while (true);
            }
        }

        /// <summary>
        /// Sends the UDP heartbeat and judges link health from how far gui105 has run ahead of
        /// nhan105.
        /// </summary>
        void threadpackage105UDP()
        {
            //57Client;;57Runtimer;; send goi tin xac nhan ket noi den server

            try
            {
                count105++;
                // Example, if each run increments gui105 and nhan105 never moves: the gap before
                // the increment goes 0, 1, 2. The third run (about 6 s) refreshes UDP, and the
                // fifth and seventh refresh again. On the seventeenth run the gap is 16, above 15,
                // and both links are torn down.
                if (ShareNetWork.gui105 - ShareNetWork.nhan105 == 2 || 
                    ShareNetWork.gui105 - ShareNetWork.nhan105 == 4 || 
                    ShareNetWork.gui105 - ShareNetWork.nhan105 == 6)
                {
                    if (!isrefreshingudp)
                    {
                        RefreshCloseUDP();
                        RefreshConnectUDP();
                    }
                }
                else
                
                if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 15)
                {
                    setnullUDP();
                }

                if (this.iscallruntimer && ShareNetWork.player != null)
                {
                    // Counted even when the send below is skipped, so the gap keeps growing while
                    // UDP is down and eventually reaches the teardown branch above.
                    ShareNetWork.gui105 += 1;
                    if (!ShareNetWork.disconnectudp && !isrefreshingudp)
                    {
                        Message message = new Message(105);
                        myIO.writeInt(ShareNetWork.player.userid, message);  //gui userid di
                        myIO.writeByte(1, message);
                        // Ack 0 gives the heartbeat ID -1, so it is never tracked in lack or
                        // resent.
                        ShareNetWork.session.sendMessageUDP(message, 0);
                    }
                }
            }
            catch (System.Exception e) { }
        }

        /// <summary>
        /// Sends a TCP heartbeat with cmd 105 only while TCP is up and not refreshing; errors are
        /// swallowed so the timer keeps running.
        /// </summary>
        void threadpackage105TCP()
        {
            //57Client;;57Runtimer;; send goi tin xac nhan ket noi den server

            if (ShareNetWork.session != null && ShareNetWork.disconnect == false && isrefreshingtcp == false)
            {
                try
                {
                    if (this.iscallruntimer)
                    {
                        Message message = new Message(105);
                        myIO.writeByte(1, message);
                        ShareNetWork.session.sendMessageTCP(message);
                    }
                }
                catch (System.Exception e) { }
            }
        }

        /// <summary>
        /// Reads and swaps of the socket reference go through _lockertcp, the lock the send paths
        /// and the queue drain also hold; because the lock is reentrant, those paths can read this
        /// property while holding it.
        /// </summary>
        public Socket TCPSocket
        {
            get
            {
                Socket cs;
                lock (ShareNetWork._lockertcp)
                {
                    cs = this._streamSocket;
                }
                return cs;
            }

            set 
            {
                lock (ShareNetWork._lockertcp)
                {
                    this._streamSocket = value;
                }
            }
        }

        public Socket UDPSocket
        {
            get
            {
                Socket cs;
                lock (ShareNetWork._lockerudp)
                {
                    cs = this._udpSocket;
                }
                return cs;
            }

            set 
            {
                lock (ShareNetWork._lockerudp)
                {
                    this._udpSocket = value;
                }
            }
        }

		/// <summary>
		/// Starts the first TCP connection, or, on a socket that is already connected, just marks
		/// the link up and flushes the queue. A socket that is not connected is replaced with a new
		/// one first. On success the callback sets the shared flags, resets the retry state,
		/// flushes queued frames and starts the receive loop, in that order; failure or an
		/// exception marks the link disconnected.
		/// </summary>
		public void ConnectTCP(bool replay)
		{
			try
			{
				// While a refresh is in progress, the refresh's own callback completes the
				// connection, so this call only lowers the teardown flag.
				if (this.isrefreshingtcp)
				{
					this.iscallsetnulltcp = false;
					return;
				}

                if (!TCPSocket.Connected)
                {
                    TCPSocket.Close();
                    TCPSocket = null;

                    TCPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }

				if (TCPSocket != null)
				{
					if (TCPSocket.Connected)
					{
                        this.iscallsetnulltcp = false;
						this.isrefreshingtcp = false;
						ShareNetWork.isConnect = true;
						ShareNetWork.disconnect = false;
						removequeuemessageTCP();
					}
					else
					{
						SuKienSocket args = new SuKienSocket();
						args.RemoteEndPoint = tcpremoteEndPoint;
						args.Completed += (s, e) =>
						                    	{
						                    		if (e.SocketError == SocketError.Success || e.SocketError == SocketError.IsConnected)
						                    		{
                                                        this.iscallsetnulltcp = false;
						                    			this.isrefreshingtcp = false;
						                    			ShareNetWork.isConnect = true;
						                    			ShareNetWork.disconnect = false;

                                                        retryConTCPCount = 0;
                                                        needRetryConTCP = false;

						                    			removequeuemessageTCP();

						                    			ReceiveTCP();
						                    		}
						                    		else
						                    		{
						                                this.iscallsetnulltcp = false;
                                                        ShareNetWork.isConnect = false;
                                                        ShareNetWork.disconnect = true;
						                    		}
						                    	};

						// ConnectAsync returns false when it finished at once, and then Completed
						// is not raised, so args.xong() is called directly; the other async calls
						// in this class follow the same rule.
						if (!TCPSocket.ConnectAsync(args)) args.xong();
					}
				}
			}
			catch (System.Exception ce)
			{
                this.iscallsetnulltcp = false;
				ShareNetWork.isConnect = false;
				ShareNetWork.disconnect = true;
			}
		}

		/// <summary>
		/// Keeps one TCP receive outstanding. A completion with data queues the bytes and posts the
		/// next receive, and a zero-byte read tears TCP down. A socket error only sets
		/// needRetryConTCP, which ends the loop until a reconnect starts a new one.
		/// </summary>
		private void ReceiveTCP()
		{
			try
			{
				lock (ShareNetWork._lockertcp)
				{
					if (TCPSocket != null)
					{
						var args = new SuKienSocket();
						args.RemoteEndPoint = TCPSocket.RemoteEndPoint;
						// A new 8192-byte buffer is used for each receive; initmessage still
						// copies out only the bytes actually received.
						args.SetBuffer(new byte[MAX_BUFFER_SIZE], 0, MAX_BUFFER_SIZE);
						args.Completed += (s, e) =>
							                  {
                                                    if (e.SocketError == SocketError.Success || e.SocketError == SocketError.IsConnected)
                                                    {
							                              if (e.BytesTransferred > 0)
							                              {
							                                  initmessage(e.Buffer, e.BytesTransferred);
							                                  ReceiveTCP();
							                              }
							                              else
							                              {
							                                  // Nothing read: the server closed the connection.
							                                  TCPSocket.Close();
							                                  setnullTCP();
							                              }
							                          } else
                                                    {
                                                        needRetryConTCP = true;
                                                    }
                                                };

						if (!TCPSocket.ReceiveAsync(args)) args.xong();
					}
				}
			}
			catch (System.Exception e)
			{
			}
		}

		/// <summary>
		/// Frames a message for TCP as a 10-byte header followed by the payload, then sends or
		/// queues it. Example: a 20-byte payload gives a 30-byte frame whose length field is 00 00
		/// 00 14.
		/// </summary>
		public void sendMessageTCP(Message message)
		{
			message.setIDAck(-2);

			/*represents the kind of message (non confirmation ack message? or confirmation ack or non ack message?)
			  represents whether this message is compressed using quicklz or not.
			  represents the ID of the message used in the messaging based confirmation ack, -2 = a non-ack message is received by the server, -1 = the compressed ack every 7 messages is received by the server, >=0 = messaging base (message) ack received by the server
			  represents the length of the full message, this is used to avoid TCP fragmention or to ensure that the full message is received while use receiving the message
			  array of the message content*/

			byte[] payload;
			try
			{
				payload = QuickLZ.compress( message.getBuffer().getData(), 3 );
			} catch (System.Exception e1)
			{
				payload = null;
			}

			// The compressed form is kept unless it is longer than the raw data. Example: 32 raw
			// bytes that compress to 40 are sent raw, with quicklz left as the message had it; 32
			// bytes that compress to 20 are sent compressed, with quicklz set to 1.
			if (payload != null && payload.Length > message.getBuffer().getData().Length)
			{
				payload = message.getBuffer().getData();
			} else {
				message.quicklz = 1;
			}

			byte[] idack = message.getIDAack();

			int pos = 0;

			if (payload.Length > 0)
			{
				int len = payload.Length;

				byte[] sendarraybyte = new byte[10 + len];

				sendarraybyte[pos] = message.getCmd();
				pos++;

				sendarraybyte[pos] = message.quicklz;
				pos++;

				for (int i = 0; i < 4; i++)
				{
					sendarraybyte[pos] = idack[i];
					pos++;
				}

				// Big-endian length from int2Bytes, the same byte order myIO uses for message
				// fields.
				byte[] lenbyte = myIO.int2Bytes(len);
				for (int i = 0; i < 4; i++)
				{
					sendarraybyte[pos] = lenbyte[i];
					pos++;
				}

				for (int i = 0; i < len; i++)
				{
					sendarraybyte[pos] = payload[i];
					pos++;
				}

				if (TCPSocket != null)
				{
					try
					{
						lock (ShareNetWork._lockertcp)
						{
							SocketAsyncEventArgs asyncArgs = new SocketAsyncEventArgs();
							asyncArgs.RemoteEndPoint = TCPSocket.RemoteEndPoint;
							asyncArgs.UserToken = null;
							asyncArgs.SetBuffer(sendarraybyte, 0, sendarraybyte.Length);

						    // Sent at once only on a connected socket outside a refresh; otherwise
						    // any command except the 105 heartbeat is queued for
						    // removequeuemessageTCP.
						    if (TCPSocket.Connected && !isrefreshingtcp)
						    {
						        TCPSocket.SendAsync(asyncArgs);
						    }
						    else if (message.getCmd() != 105)		//hang doi tin nhan
						    {
						        // Keeps at most six frames: with six already queued, the oldest is
						        // dropped before the new one is added.
						        if (queuesendwaittcp.Count > 5)
						        {
						            queuesendwaittcp.RemoveAt(0);
						        }
						        queuesendwaittcp.Add(sendarraybyte);
						    }
						}
					}
					catch (System.Exception e)
					{
                        // A failed send flags the link for the timer's retry check.
                        needRetryConTCP = true;
                    }
				}
			}
		}

        /// <summary>
        /// Sends an already framed TCP buffer without checking Connected; removequeuemessageTCP
        /// only calls it while disconnect and isrefreshingtcp are false, and errors are ignored.
        /// </summary>
        public void sendMessageTCPByte(byte[] sendarraybyte)
        {
            if (TCPSocket != null)
            {
                try
                {
                    lock (ShareNetWork._lockertcp)
                    {
                        SocketAsyncEventArgs asyncArgs = new SocketAsyncEventArgs();
                        asyncArgs.RemoteEndPoint = TCPSocket.RemoteEndPoint;
                        asyncArgs.UserToken = null;
                        asyncArgs.SetBuffer(sendarraybyte, 0, sendarraybyte.Length);

                        TCPSocket.SendAsync(asyncArgs);
                    }
                }
                catch (System.Exception e) { }
            }
        }

        /// <summary>
        /// Only changes the shared flags under _lockertcp; the socket object is left as it is.
        /// </summary>
        public void CloseTCP()
        {
            lock (ShareNetWork._lockertcp)
            {
                ShareNetWork.isConnect = false;
                ShareNetWork.disconnect = true;
            }
        }

		/// <summary>
		/// Copies the first len bytes of a received TCP chunk into dulieuthotcpqueue under
		/// _lockerrevicemessage, then calls ShareNetWork.protcpmes outside the lock. Chunks are
		/// queued as they arrive; they are not split into frames here.
		/// </summary>
		public void initmessage(Byte [] b, int len)
		{
			lock (ShareNetWork._lockerrevicemessage)
			{
				byte[] data_input = new byte[len];

				for (int i = 0; i < len; i++)
				{
					data_input[i] = b[i];
				}

				ShareNetWork.dulieuthotcpqueue.Add(new Dulieutho(data_input));
			}

			ShareNetWork.protcpmes();
		}

		/// <summary>
		/// Marks TCP as torn down: iscallsetnulltcp makes RefreshCloseTCP and RefreshConnectTCP
		/// stand down until ConnectTCP clears it. The link flags are then cleared and
		/// ShareNetWork.resetpck runs.
		/// </summary>
		public void setnullTCP()
		{
            this.iscallsetnulltcp = true;
			CloseTCP();
            ShareNetWork.resetpck();
		}

		/// <summary>
		/// UDP counterpart of initmessage. The copy is needed because ReceiveUDP posts the next
		/// receive with the same args and buffer right after this returns.
		/// </summary>
		public void initmessageUDP(Byte [] b, int len)
		{
			lock (ShareNetWork._lockerrevicemessageudp)
			{
				byte[] data_input = new byte[len];

				for (int i = 0; i < len; i++)
				{
					data_input[i] = b[i];
				}

				ShareNetWork.dulieuthoqueue.Add(new Dulieutho(data_input));
			}

			ShareNetWork.proudpmes();
		}

		/// <summary>
		/// Tearing down UDP also tears down TCP, through setnullTCP.
		/// </summary>
		public void setnullUDP()
		{
			this.iscallsetnulludp = true; 
			CloseUDP();
			setnullTCP();
		}

		/// <summary>
		/// Sets disconnectudp and also clears the shared isConnect flag.
		/// </summary>
		public void CloseUDP()
		{
			ShareNetWork.isConnect = false;
			ShareNetWork.disconnectudp = true;
		}

		/// <summary>
		/// Connects the UDP socket to host and port; on success it flushes the UDP queue and starts
		/// the receive loop. For a datagram socket, connecting only fixes the default peer, so
		/// success does not show that the server is reachable.
		/// </summary>
		public void ConnectUDP()
		{
			if (this.isrefreshingudp)
			{
				this.iscallsetnulludp = false;
				return;
			}

			// Held true during the attempt so that a RefreshCloseUDP or RefreshConnectUDP from the
			// timer stands down; only a successful connect lowers it.
			this.iscallsetnulludp = true;

            if (!UDPSocket.Connected)
            {
                UDPSocket.Close();
                UDPSocket = null;

                UDPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            }

			if (UDPSocket != null)
			{
				try
				{
					SuKienSocket args = new SuKienSocket();
					args.RemoteEndPoint = new IPEndPoint(IPAddress.Parse(this.host), port);
					args.Completed += (s, e) =>
					                    	{
							this.isrefreshingudp = false;

							if (e.SocketError == SocketError.Success || e.SocketError == SocketError.IsConnected)
							{
								this.iscallsetnulludp = false;

								ShareNetWork.disconnectudp = false;
								removequeuemessageUDP();
								ReceiveUDP(this.port);
							}
							else
							{
							}
					};

					if (!UDPSocket.ConnectAsync(args)) args.xong();
				}
				catch (System.Exception ce)
				{
					this.isrefreshingudp = false;
					this.iscallsetnulludp = false;
					ShareNetWork.disconnectudp = true;
				}
			}
		}

		/// <summary>
		/// First half of a reconnect: raising isrefreshingudp makes senders queue and stops the
		/// heartbeat, the queue drain and the receive loop. It does nothing after setnullUDP or
		/// while ConnectUDP is running.
		/// </summary>
		public void RefreshCloseUDP()
		{
			if (iscallsetnulludp)
			{
				return;
			}

			this.isrefreshingudp = true;
		}

		/// <summary>
		/// TCP counterpart of RefreshCloseUDP; it must run before RefreshConnectTCP, whose callback
		/// is what lowers the flag again.
		/// </summary>
		public void RefreshCloseTCP()
		{
			if (iscallsetnulltcp)
			{
				return;
			}

			this.isrefreshingtcp = true;
		}

		/// <summary>
		/// Second half of a TCP reconnect. If setnullTCP has run, it only lowers isrefreshingtcp
		/// and returns, so the flag raised by RefreshCloseTCP is not left set. Otherwise it
		/// connects, on a fresh socket when needed. Failure or an exception lowers the flag and
		/// calls setnullTCP, which blocks later refreshes.
		/// </summary>
		public void RefreshConnectTCP()
		{
            if (iscallsetnulltcp)
            {
                this.isrefreshingtcp = false;
                return;
            }

            if (!TCPSocket.Connected)
            {
                TCPSocket.Close();
                TCPSocket = null;

                TCPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }

			if (TCPSocket != null)
			{
				try
				{

					SuKienSocket args = new SuKienSocket();
                    args.RemoteEndPoint = tcpremoteEndPoint;
					args.Completed += (s, e) =>
					                    	{
                                                isrefreshingtcp = false;
                                                if (e.SocketError == SocketError.Success || e.SocketError == SocketError.IsConnected)
						                    		{
                                                        retryConTCPCount = 0;
                                                        needRetryConTCP = false;
            
                                                        ShareNetWork.isConnect = true;
						                    			ShareNetWork.disconnect = false;

						                    			removequeuemessageTCP();

						                    			ReceiveTCP();
                                                    } else
                                                    {
                                                        setnullTCP();
                                                    }
                                                };

					if (!TCPSocket.ConnectAsync(args)) args.xong();
				}
                catch (System.Exception ce)
				{
                    isrefreshingtcp = false;
                    setnullTCP();
				}
			}
		}

		/// <summary>
		/// Second half of a UDP reconnect. Before connecting, it drops every pending ack, the
		/// acked-ID list, the queued received datagrams and vByteMessageUDP, so nothing from the
		/// old socket is resent or processed. Success flushes the send queue and restarts the
		/// receive loop; failure only lowers isrefreshingudp.
		/// </summary>
		public void RefreshConnectUDP()
		{
            if (iscallsetnulludp)
            {
                this.isrefreshingudp = false;
                return;
            }

            if (!UDPSocket.Connected)
            {
                UDPSocket.Close();
                UDPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            }

            if (UDPSocket != null)
            {
                try
                {
                    if (ShareNetWork.session != null && ShareNetWork.session.lack != null)
                    {
                        lock (ShareNetWork.session.lack)
                        {
                            ShareNetWork.session.lack.Clear();
                        }
                    }
                    if (ShareNetWork.session != null && ShareNetWork.session.lid != null)
                    {
                        ShareNetWork.session.lid.Clear();
                    }
                    if (ShareNetWork.dulieuthoqueue != null)
                    {
                        ShareNetWork.dulieuthoqueue.Clear();
                    }
                    ShareNetWork.vByteMessageUDP = null;

                    SuKienSocket args = new SuKienSocket();
                    args.RemoteEndPoint = new IPEndPoint(IPAddress.Parse(this.host), port);
                    args.Completed += (s, e) =>
                                        {
                                            this.isrefreshingudp = false;

                                            if (e.SocketError == SocketError.Success || e.SocketError == SocketError.IsConnected)
                                            {
                                                ShareNetWork.disconnectudp = false;
                                                removequeuemessageUDP();
                                                countRefreshUDP++;

                                                ReceiveUDP(this.port);
                                            }
                                            else
                                            {
                                            }
                                        };

                    if (!UDPSocket.ConnectAsync(args)) args.xong();
                }
                catch (System.Exception ce)
                {
                    this.isrefreshingudp = false;
                }
            }
		}

		/// <summary>
		/// Runs the UDP receive loop on one reused args object and buffer. Each completed datagram
		/// is queued and the next receive posted, while TryAgain or IOPending just re-posts. The
		/// loop ends on any other error, when the socket is gone or unconnected, or once a refresh
		/// has started; a later connect starts a new loop.
		/// </summary>
		private void ReceiveUDP(int port)
		{
			try
			{
                try
                {
			        SuKienSocket args = new SuKienSocket();
				    // ReceiveFromAsync needs RemoteEndPoint set; it is filled in with the sender
				    // of each datagram.
				    args.RemoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
				    args.SetBuffer(new byte[MAX_BUFFER_SIZE_UDP], 0, MAX_BUFFER_SIZE_UDP);

				    args.Completed += (s, e) =>
					                            {
                                                try
                                                {
						                            if (e.SocketError == SocketError.Success || e.SocketError == SocketError.IsConnected)
						                            {
						                                if (UDPSocket != null && UDPSocket.Connected)
						                                {
						                                    if (!this.isrefreshingudp)
						                                    {
						                                        initmessageUDP(e.Buffer, e.BytesTransferred);
                                                                if (!UDPSocket.ReceiveFromAsync(args)) args.xong();
						                                    }
						                                }
						                            }
						                            else if (e.SocketError == SocketError.TryAgain || e.SocketError == SocketError.IOPending)
						                            {
						                                if (UDPSocket != null && UDPSocket.Connected)
						                                {
						                                    if (!this.isrefreshingudp)
						                                    {
						                                        if (!UDPSocket.ReceiveFromAsync(args)) args.xong();
						                                    }
						                                }
						                            }
						                            else
						                            {
						                            }
                                                } catch (System.Exception exe)
                                                {
                                                }
					                            };

					if (!UDPSocket.ReceiveFromAsync(args)) args.xong();
                }
                catch (System.Exception e)
                {
                }
			}
			catch (System.Exception ce)
			{
			}
		}

		/// <summary>
		/// Sends an already framed UDP buffer only when the socket is connected and no refresh is
		/// running; otherwise the frame is dropped, not queued.
		/// </summary>
		public void sendMessageUDPByte(byte[] sendarraybyte)
		{
			if (UDPSocket != null)
			{
				if (UDPSocket.Connected && !isrefreshingudp)
				{
					try
					{
						SocketAsyncEventArgs asyncArgs = new SocketAsyncEventArgs();
                        asyncArgs.RemoteEndPoint = UDPSocket.RemoteEndPoint;

						asyncArgs.Completed += (s, e) =>
                                            {
	
					                            };

                        asyncArgs.SetBuffer(sendarraybyte, 0, sendarraybyte.Length);

                        UDPSocket.SendToAsync(asyncArgs);
                    }
                    catch (System.Exception e) { }
				}
			}
		}

		/// <summary>
		/// Frames and sends a message over UDP. Ack 1 gives it the next ID from the ID counter and
		/// ack 0 gives it -1; any other value, such as 2 from the resend pass, keeps the ID it
		/// already has. A message whose ID is 0 or more and is not yet in lack is tracked for
		/// resends.
		/// </summary>
		public void sendMessageUDP(Message message, int ack)
		{
			if (ack == 1)
			{
				message.setIDAck(ID++);
			}
			else if (ack == 0)
			{
				message.setIDAck(-1);
			}

			lock (lack)
			{
				if (!lack.ContainsKey(message.ID) && message.ID >= 0)   //ID = -1: ko phai ban tin ack, ID < -1: Cheat ban tin nen ko them vao ack de check
				{
					lack.Add(message.ID, new Ack(message, System.DateTime.Now, message.ID));
				}
			}

			byte[] payload;
			try
			{
				payload = QuickLZ.compress( message.getBuffer().getData(), 3 );
			} catch (System.Exception e1)
			{
				payload = null;
			}

			// Same compression choice and 10-byte framing as sendMessageTCP.
			if (payload != null && payload.Length > message.getBuffer().getData().Length)
			{
				payload = message.getBuffer().getData();
			} else {
				message.quicklz = 1;
			}

			byte[] idack = message.getIDAack();

			int pos = 0;

			if (payload.Length > 0)
			{
				int len = payload.Length;

				byte[] sendarraybyte = new byte[10 + len];

				sendarraybyte[pos] = message.getCmd();
				pos++;

				sendarraybyte[pos] = message.quicklz;
				pos++;

				for (int i = 0; i < 4; i++)
				{
					sendarraybyte[pos] = idack[i];
					pos++;
				}

				byte[] lenbyte = myIO.int2Bytes(len);
				for (int i = 0; i < 4; i++)
				{
					sendarraybyte[pos] = lenbyte[i];
					pos++;
				}

				for (int i = 0; i < len; i++)
				{
					sendarraybyte[pos] = payload[i];
					pos++;
				}

				if (UDPSocket != null)
				{
					lock (ShareNetWork._lockerudp)
					{
						try
						{
							SocketAsyncEventArgs asyncArgs = new SocketAsyncEventArgs();
							asyncArgs.RemoteEndPoint = UDPSocket.RemoteEndPoint;

							asyncArgs.Completed += (s, e) =>
                                {
                                };

                            asyncArgs.SetBuffer(sendarraybyte, 0, sendarraybyte.Length);

						    // When the socket is not connected or a refresh is running, frames
						    // other than heartbeats are queued, up to six, for
						    // removequeuemessageUDP.
						    if (UDPSocket.Connected && !isrefreshingudp)
						    {
							    UDPSocket.SendAsync(asyncArgs);
						    }
						    else if (message.getCmd() != 105)		//hang doi tin nhan
						    {
							    if (queuesendwaitudp.Count > 5)
							    {
								    queuesendwaitudp.RemoveAt(0);
							    }
							    queuesendwaitudp.Add(sendarraybyte);
						    }
						}
						catch (System.Exception)
						{
				
						}
					}
				}
			}
		}

        /// <summary>
        /// Called through the ackListener interface with an acknowledged ID; removing it from lack
        /// stops its resends. An ID that is not tracked, or that is acked twice, is simply not
        /// found by Remove.
        /// </summary>
        public virtual void doneack(int id)
        {
            lock (ShareNetWork.session.lack)
            {
                ShareNetWork.session.lid.Add(id);

                while (ShareNetWork.session.lid.Count > 0)
                {
                    int idack = ShareNetWork.session.lid[0];
                    ShareNetWork.session.lid.RemoveAt(0);
                    ShareNetWork.session.lack.Remove(idack);
                }
            }
        }
	}
}
