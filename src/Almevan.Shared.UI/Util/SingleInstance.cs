using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Keeps a program to one running instance: the first start locks a file named after the program in the temporary
    /// folder (an operating-system lock, which Mono shares between processes where it does not share named mutexes) and
    /// listens on a named pipe;
    /// a later start hands its arguments over that pipe to the first one (<see cref="ArgumentsReceived"/>) and ends.
    /// </summary>
    public class SingleInstance : IDisposable
    {
        #region Constants
        private const int CONNECT_TIMEOUT = 5000;
        #endregion

        #region Member Variables
        private readonly FileStream _lockFile;
        private readonly string _pipeName;
        private volatile bool _disposed;
        private Thread _listenerThread;
        #endregion

        #region Events

        /// <summary>
        /// Raised (on a background thread) when a later start of the program handed over its arguments.
        /// </summary>
        public event EventHandler<ArgumentsReceivedEventArgs> ArgumentsReceived;

        #endregion

        #region Constructor

        /// <summary>
        /// Claim the instance of the program identified by a guid.
        /// </summary>
        public SingleInstance(Guid identifier)
        {
            _pipeName = identifier.ToString("N");
            _lockFile = new FileStream(Path.Combine(Path.GetTempPath(), _pipeName + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                _lockFile.Lock(0, 1);
                IsFirstInstance = true;
            }
            catch (IOException)
            {
                IsFirstInstance = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether this start is the first running instance of the program.
        /// </summary>
        public bool IsFirstInstance { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Start listening (in the background) for the arguments of later starts.
        /// </summary>
        public void ListenForArgumentsFromSuccessiveInstances()
        {
            if (!IsFirstInstance || _listenerThread != null)
            {
                return;
            }

            _listenerThread = new Thread(ListenForArguments) { IsBackground = true, Name = "SingleInstance" };
            _listenerThread.Start();
        }

        /// <summary>
        /// Hand the arguments of this start to the first instance.
        /// </summary>
        public void PassArgumentsToFirstInstance(string[] args)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out))
                {
                    client.Connect(CONNECT_TIMEOUT);
                    using (BinaryWriter writer = new BinaryWriter(client))
                    {
                        string[] arguments = args ?? new string[0];
                        writer.Write(arguments.Length);
                        foreach (string argument in arguments)
                        {
                            writer.Write(argument ?? string.Empty);
                        }
                        writer.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ListenForArguments()
        {
            while (!_disposed)
            {
                try
                {
                    using (NamedPipeServerStream server = new NamedPipeServerStream(_pipeName, PipeDirection.In, 1))
                    {
                        server.WaitForConnection();
                        if (_disposed)
                        {
                            return;
                        }

                        List<string> arguments = new List<string>();
                        using (BinaryReader reader = new BinaryReader(server))
                        {
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                arguments.Add(reader.ReadString());
                            }
                        }

                        ArgumentsReceived?.Invoke(this, new ArgumentsReceivedEventArgs { Args = arguments.ToArray() });
                    }
                }
                catch (Exception ex)
                {
                    if (_disposed)
                    {
                        return;
                    }
                    ErrorUtil.LogError(ex);
                    Thread.Sleep(100);
                }
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stop listening and release the instance.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;

            if (_listenerThread != null)
            {
                // Wake the listener up so that it ends.
                try
                {
                    using (NamedPipeClientStream client = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out))
                    {
                        client.Connect(100);
                    }
                }
                catch
                {
                }
            }

            _lockFile.Dispose();
        }

        #endregion
    }
}
