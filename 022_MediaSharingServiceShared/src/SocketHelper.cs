/*
 * Turns the Begin/End socket calls for receive, send, connect and disconnect into Tasks that a
 * CancellationToken can complete early. Each wrapper builds a TaskCompletionSource whose
 * AsyncState is the socket and passes that source as the callback state. The callback then
 * recovers both without a closure. On top of these, loops receive an exact byte count, and one
 * helper reads a single byte.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
namespace MediaSharingServiceShared
{
    public static class SocketHelper
    {
        /// <summary>
        /// Cancellation only moves the Task to Canceled; the socket operation keeps running, and
        /// when its callback fires it sees the completed task and returns early. If the token is
        /// already canceled, Register runs the cancel action at once, before BeginReceive is
        /// called.
        /// </summary>
        public static Task<int> ReceiveAsync(this Socket socket, byte[] buffer, int offset, int size, SocketFlags socketFlags, CancellationToken cancellationToken = default(CancellationToken))
        {
            var tcs = new TaskCompletionSource<int>(socket);
            var reg = cancellationToken.Register(() => { tcs.TrySetCanceled(cancellationToken); });
            socket.BeginReceive(buffer, offset, size, socketFlags, iar =>
           {
               var t = (TaskCompletionSource<int>)iar.AsyncState;
               var s = (Socket)t.Task.AsyncState;
               try
               {
                   if (t.Task.IsCompleted)
                       return;

                   t.TrySetResult(s.EndReceive(iar));
               }
               catch (Exception exc)
               {
                   t.TrySetException(exc);
               }
               finally
               {
                   // The registration is released on every path, including the early return, so
                   // the token does not keep the completion source alive.
                   reg.Dispose();
               }
           },
            tcs);
            return tcs.Task;
        }

        /// <summary>
        /// Same pattern as ReceiveAsync, completing with the byte count that EndSend reports.
        /// </summary>
        public static Task<int> SendAsync(this Socket socket, byte[] buffer, int offset, int size, SocketFlags socketFlags, CancellationToken cancellationToken = default(CancellationToken))
        {
            var tcs = new TaskCompletionSource<int>(socket);
            var reg = cancellationToken.Register(() => { tcs.TrySetCanceled(cancellationToken); });
            socket.BeginSend(buffer, offset, size, socketFlags, iar =>
            {
                var t = (TaskCompletionSource<int>)iar.AsyncState;
                var s = (Socket)t.Task.AsyncState;
                try
                {
                    if (t.Task.IsCompleted)
                        return;

                    t.TrySetResult(s.EndSend(iar));
                }
                catch (Exception exc)
                {
                    t.TrySetException(exc);
                }
                finally
                {
                    reg.Dispose();
                }
            }, tcs);
            return tcs.Task;
        }

        /// <summary>
        /// Completes with a null result once EndConnect succeeds; a connect failure becomes the
        /// Task's exception.
        /// </summary>
        public static Task ConnectAsync(this Socket socket, string host, int port, CancellationToken cancellationToken = default(CancellationToken))
        {
            var tcs = new TaskCompletionSource<object>(socket);
            var reg = cancellationToken.Register(() => { tcs.TrySetCanceled(cancellationToken); });
            socket.BeginConnect(host, port, iar =>
           {
               var t = (TaskCompletionSource<object>)iar.AsyncState;
               var s = (Socket)t.Task.AsyncState;
               try
               {
                   if (t.Task.IsCompleted)
                       return;

                   s.EndConnect(iar);
                   tcs.TrySetResult(null);
               }
               catch (Exception exc)
               {
                   tcs.TrySetException(exc);
               }
               finally
               {
                   reg.Dispose();
               }
           }, tcs);
            return tcs.Task;
        }

        /// <summary>
        /// reuseSocket is passed straight to BeginDisconnect; completion and cancellation work as
        /// in ConnectAsync.
        /// </summary>
        public static Task DisconnectAsync(this Socket socket, bool reuseSocket, CancellationToken cancellationToken = default(CancellationToken))
        {
            var tcs = new TaskCompletionSource<object>(socket);
            var reg = cancellationToken.Register(() => { tcs.TrySetCanceled(cancellationToken); });
            socket.BeginDisconnect(reuseSocket, iar =>
            {
                var t = (TaskCompletionSource<object>)iar.AsyncState;
                var s = (Socket)t.Task.AsyncState;
                try
                {
                    if (t.Task.IsCompleted)
                        return;

                    s.EndDisconnect(iar);
                    tcs.TrySetResult(null);
                }
                catch (Exception exc)
                {
                    tcs.TrySetException(exc);
                }
                finally
                {
                    reg.Dispose();
                }
            }, tcs);
            return tcs.Task;
        }

        /// <summary>
        /// Receive may return fewer bytes than asked, so the loop keeps reading into the next free
        /// position. For example, size 10 filled by reads of 4 and then 6 returns true. A read of 0
        /// means the peer closed, and the method returns false with the partial bytes left in the
        /// buffer. A size of 0 returns true without reading.
        /// </summary>
        public static bool ReceiveAllBytes(this Socket socket, byte[] buffer, int size, SocketFlags socketFlags)
        {
            int totalBytesRead = 0;
            while (totalBytesRead != size)
            {
                int bytesRead = socket.Receive(buffer, totalBytesRead, size - totalBytesRead, socketFlags);
                if (bytesRead == 0)
                    return false;
                totalBytesRead += bytesRead;
            }
            return true;
        }

        /// <summary>
        /// Same loop as ReceiveAllBytes. The token is passed to every read, so cancellation faults
        /// the awaited Task instead of returning false.
        /// </summary>
        public static async Task<bool> ReceiveAllBytesAsync(this Socket socket, byte[] buffer, int size, SocketFlags socketFlags, CancellationToken cancellationToken = default(CancellationToken))
        {
            int totalBytesRead = 0;
            while (totalBytesRead != size)
            {
                int bytesRead = await socket.ReceiveAsync(buffer, totalBytesRead, size - totalBytesRead, socketFlags, cancellationToken);
                if (bytesRead == 0)
                    return false;
                totalBytesRead += bytesRead;
            }
            return true;
        }

        /// <summary>
        /// Throws instead of returning a sentinel when the peer has closed, so callers can treat
        /// every return as real data.
        /// </summary>
        public static byte ReceiveByte(this Socket socket)
        {
            byte[] buffer = new byte[1];
            if (socket.Receive(buffer, 1, SocketFlags.None) == 0)
                throw new Exception("0 bytes received from socket");
            return buffer[0];
        }
    }
}
