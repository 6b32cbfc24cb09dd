/*
 * Listens for TCP clients on a host and port and hands each connection to an
 * ISocketReceiverReplier, which reads blocks of data and answers them; progress is reported
 * through events. StartListening stores the settings and starts an accept thread. That thread
 * polls for pending connections and starts one thread per client, and each client thread loops
 * reading blocks and counting replies. IsListening, Timeout, StartTime, ExpectedMessageCount and
 * ReceivedMessageCount are shared by these threads, and CanContinueLoop reads them to decide when
 * both loops stop. Every event except ListenStarted is raised on these background threads.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	public class SocketReceiver
	{
		#region Constants

		/// <summary>
		/// A value of -1 for Timeout or ExpectedMessageCount means no limit. With an infinite
		/// Timeout the expected count is ignored, and only StopListening or a socket error ends
		/// listening.
		/// </summary>
		public const int INFINITE = -1;

		#endregion

		#region Fields

		private TcpListener _listener = null;

		private List<NetworkStream> _streams;

		/// <summary>
		/// This object is passed unchanged into the args of the error, message and finished events.
		/// </summary>
		public object Callback;

		#endregion

		#region Events

		public event EventHandler<SocketReceiverErrorEventArgs> Error_Occured;

		public event EventHandler<SocketReceiverEventArgs> Message_Received;

		public event EventHandler<SocketReceiverCallbackEventArgs> FinishedReceiving;

		public event EventHandler<EventArgs> ListenStarted;

		public event EventHandler<SocketReceiverConnectionEventArgs> ConnectionStatus_Changed;

		#endregion

		#region Properties

		private List<NetworkStream> Streams
		{
			get
			{
				if (_streams == null)
				{
					_streams = new List<NetworkStream>();
				}
				return _streams;
			}
		}

		/// <summary>
		/// Tests _streams directly first, so that asking does not create the list.
		/// </summary>
		private bool ContainsStream { get { return _streams != null && Streams.Count > 0; } }

		public bool IsListening { get; set; }

		public string Host { get; set; }

		public int Port { get; set; }

		public int Timeout { get; set; }

		public int ExpectedMessageCount { get; set; }

		public ISocketReceiverReplier Replier { get; set; }

		public DateTime StartTime { get; set; }

		public int ReceivedMessageCount { get; set; }

		#endregion

		#region Public Methods

		public void StartListening(string host, int port, ISocketReceiverReplier replier)
		{
			StartListening(host, port, INFINITE, INFINITE, replier, null);
		}

		public void StartListening(string host, int port, int timeout, int expectedMessageCount, ISocketReceiverReplier replier, object callback)
		{
			IsListening = true;
			ReceivedMessageCount = 0;
			Host = host;
			Port = port;
			Timeout = timeout;
			ExpectedMessageCount = expectedMessageCount;
			Replier = replier;
			Callback = callback;
			OnListenStarted(this);

			ErrorUtil.LogDebug(string.Format("Start listening - Host:{0} | Port:{1} | Timeout:{2} | Expected Messages:{3}", host, port, timeout, expectedMessageCount));

			// IPAddress.Parse needs a literal address, so a host name throws here before any
			// thread starts. The listener itself is only started on the new thread.
			_listener = new TcpListener(IPAddress.Parse(Host), Port);
			Thread thread = new Thread(ListenForClients);
			thread.Start();
		}

		public void StopListening()
		{
			// Clearing IsListening first makes CanContinueLoop false for the accept loop and the
			// client loops. The accept thread also calls this method itself once its loop ends.
			IsListening = false;

			try
			{
				if (_listener != null)
				{
					_listener.Stop();
				}

				// Closes the streams through a copy of the list, because each client thread
				// removes its own stream in its finally block, and that can happen while this loop
				// runs.
				if (ContainsStream)
				{
					// Properly close all streams
					foreach (NetworkStream stream in new List<NetworkStream>(Streams))
					{
						stream.Close();
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogDebug(ex.ToString());
			}
		}

		/// <summary>
		/// Restarts the idle window. CanContinueLoop measures Timeout from StartTime, which also
		/// moves forward on every received message.
		/// </summary>
		public void ResetTimeout(int timeout)
		{
			Timeout = timeout;
			StartTime = DateTime.Now;
		}

		#endregion

		#region Private Methods

		private void OnError_Occured(object sender, SocketReceiverErrorEventArgs e)
		{
			if (Error_Occured != null)
			{
				Error_Occured(sender, e);
			}
		}

		private void OnMessage_Received(object sender, SocketReceiverEventArgs e)
		{
			if (Message_Received != null)
			{
				Message_Received(sender, e);
			}
		}

		private void OnListenStarted(object sender)
		{
			if (ListenStarted != null)
			{
				ListenStarted(sender, EventArgs.Empty);
			}
		}

		private void OnFinishedReceiving(object sender, SocketReceiverCallbackEventArgs e)
		{
			if (FinishedReceiving != null)
			{
				FinishedReceiving(sender, e);
			}
		}

		protected void OnConnectionStatus_Changed(object sender, SocketReceiverConnectionEventArgs e)
		{
			if (ConnectionStatus_Changed != null)
			{
				ConnectionStatus_Changed(sender, e);
			}
		}

		/// <summary>
		/// Synchronized locks on this instance, so adds and removes from different client threads
		/// do not overlap.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void AddStream(NetworkStream stream)
		{
			try
			{
				Streams.Add(stream);
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void RemoveStream(NetworkStream stream)
		{
			try
			{
				Streams.Remove(stream);
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ListenForClients()
		{
			try
			{
				_listener.Start();
				ErrorUtil.LogDebug("--Listen for clients started--");
				// StartTime is set here, on the accept thread, so the timeout counts from the
				// moment the listener actually started.
				StartTime = DateTime.Now;

				int cycleCount = 0;
				// Polling Pending instead of blocking in AcceptTcpClient lets the loop recheck
				// CanContinueLoop every 100 ms. Every 50 idle cycles, about 5 seconds, give one
				// "waiting" log line.
				while (CanContinueLoop)
				{
					// Check if a connection is pending
					if (!_listener.Pending())
					{
						// Wait a bit
						Thread.Sleep(100);

						// Log after a certain amount of time
						if (++cycleCount % 50 == 0)
						{
							ErrorUtil.LogDebug("  waiting...");
						}
					}
					else
					{
						// Accept the connection
						TcpClient client = _listener.AcceptTcpClient();
						ErrorUtil.LogDebug("  client connected");

						// Process client communication
						Thread thread = new Thread(HandleClientComm);
						thread.Start(client);
					}
				}
			}
			catch (SocketException ex)
			{
				ErrorUtil.LogDebug("  socket exception");
				ErrorUtil.LogDebug(ex.ToString());

				OnError_Occured(this, new SocketReceiverErrorEventArgs(new SocketReceiverException(ex.Message, null, Host, Port, SocketReceiverErrorType.Exception), Callback));
				StopListening();
				ErrorUtil.LogDebug("--Listen for clients ended--");
				return;
			}

			// This is captured before StopListening clears IsListening. Loops that ended by
			// timeout or by message count still have the flag set at this point.
			bool isStoppedManually = !IsListening;
			StopListening();
			ErrorUtil.LogDebug("  listening stopped");

			if (isStoppedManually)
			{
				string message = ResourceUtil.GetResource(Resource.ResourceManager, "lblSocketReceiverCancel");
				ErrorUtil.LogDebug("  listening stopped manually");
				OnError_Occured(this, new SocketReceiverErrorEventArgs(new SocketReceiverException(message, null, Host, Port, SocketReceiverErrorType.Cancel), Callback));
			}
			else if (Timeout != INFINITE && (ExpectedMessageCount == INFINITE || ExpectedMessageCount > ReceivedMessageCount))
			{
				string message = ResourceUtil.GetResource(Resource.ResourceManager, "lblSocketReceiverTimeoutReach");
				ErrorUtil.LogDebug(string.Format("  timeout reached: Timeout={0}, ExpectedMessageCount={1}, ReceivedMessageCount={2}", Timeout, ExpectedMessageCount, ReceivedMessageCount));
				OnError_Occured(this, new SocketReceiverErrorEventArgs(new SocketReceiverException(message, null, Host, Port, SocketReceiverErrorType.Timeout), Callback));
			}
			else
			{
				OnFinishedReceiving(this, new SocketReceiverCallbackEventArgs(this.Callback));
			}
			ErrorUtil.LogDebug("--Listen for clients ended--");
		}

		private void HandleClientComm(object client)
		{
			try
			{
				ErrorUtil.LogDebug("--Handle TCP stream started--");

				TcpClient tcpClient = client as TcpClient;
				if (tcpClient != null && Replier != null)
				{
					EndPoint remoteEndPoint = tcpClient.Client.RemoteEndPoint;
					NetworkStream stream = tcpClient.GetStream();
					// The stream is registered so that StopListening can close it along with the
					// listener.
					AddStream(stream);
					ErrorUtil.LogDebug("  stream ready");
					OnConnectionStatus_Changed(this, new SocketReceiverConnectionEventArgs(remoteEndPoint, SocketReceiverConnectionStatus.Connected));

					try
					{
						do
						{
							ErrorUtil.LogDebug("  start of stream reading");

							// Wait for next block data
							string blockData = Replier.GetNextBlockData(stream);

							ErrorUtil.LogDebug("  end of stream reading");

							// Null or empty blocks are neither replied to nor counted. A reply
							// resets StartTime, so the timeout measures idle time since the last
							// message.
							if (!string.IsNullOrEmpty(blockData))
							{
								ErrorUtil.LogDebug(string.Format("  received message:'{0}'", blockData));

								string responseMessage = Replier.SendReply(blockData, stream);

								StartTime = DateTime.Now; ReceivedMessageCount++;
								OnMessage_Received(this, new SocketReceiverEventArgs(remoteEndPoint, blockData, responseMessage, Callback));
							}
						} while (CanContinueLoop && NetworkUtil.CheckTcpClientConnectionState(tcpClient));
					}
					finally
					{
						// Clean up
						tcpClient.Close();
						ErrorUtil.LogDebug("  stream closed");
						RemoveStream(stream);
						OnConnectionStatus_Changed(this, new SocketReceiverConnectionEventArgs(remoteEndPoint, SocketReceiverConnectionStatus.Disconnected));
					}
				}
			}
			catch (Exception ex)
			{
				// Errors from a client thread carry the original exception as the inner exception,
				// unlike the accept loop's socket error, which passes null.
				ErrorUtil.LogDebug("  an error occured.");
				ErrorUtil.LogError(ex);
				OnError_Occured(this, new SocketReceiverErrorEventArgs(new SocketReceiverException(ex.Message, ex, Host, Port, SocketReceiverErrorType.Exception), Callback));
			}
			ErrorUtil.LogDebug("--Handle TCP stream ended--");
		}

		/// <summary>
		/// For example, take Timeout 5000 and ExpectedMessageCount 3: after two messages the loops
		/// run until 5000 ms pass since the last one, and the third message makes this false at
		/// once. With Timeout -1, it stays true until IsListening is cleared.
		/// </summary>
		private bool CanContinueLoop
		{
			get
			{
				if (IsListening)
				{
					if (Timeout == INFINITE)
					{
						return true;
					}

					if (ExpectedMessageCount == INFINITE || ExpectedMessageCount > ReceivedMessageCount)
					{
						return (DateTime.Now - this.StartTime).TotalMilliseconds < Timeout;
					}
				}

				return false;
			}
		}

		#endregion
	}
}
