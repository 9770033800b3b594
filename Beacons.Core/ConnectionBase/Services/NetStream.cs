/*
 * A read-only stream that downloads an HTTP resource in the background and lets callers read
 * whatever has arrived so far. StartDownload sends the request, keeps the response stream and
 * starts ReadFromStream on a pool thread. That thread appends 1 MB chunks to a shared byte list
 * under a lock, and Read copies from the same list under the same lock while advancing Position.
 * State moves from NotInitialised through Initialising and Downloading to Downloaded, Stop,
 * StopTimeout or Dispose. Stop and Dispose clear the loop flag and wait for the reader to finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace ConnectionBase.Services
{
    public enum State
    {
        NotInitialised,
        Initialising,
        Downloading,
        Downloaded,
        Stop,
        StopTimeout,
        Dispose
    }

    public class NetStream : Stream
    {
        private HttpClient _client = new HttpClient();

        private long _position;

        private string _url;
        private HttpMethod _method;
        private List<byte> _list;

        /// <summary>
        /// Chunk buffer used only by the reader task: each network read fills at most 1 MB.
        /// </summary>
        private byte[] buf = new byte[1024 * 1024];

        private Stream _stream;
        private Task _readTask;
        /// <summary>
        /// Cleared by StopTask; the reader loop checks it only between network reads.
        /// </summary>
        private bool _load;

        public long TotalLength { get; private set; }
        public State State { get; private set; }

        public NetStream(string url, HttpMethod method, int timeout = 5)
        {
            _url = url;
            _method = method;
            State = State.NotInitialised;
            _client.Timeout = new TimeSpan(0, 0, 0, timeout, 0);
        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => false;

        /// <summary>
        /// Counts bytes received so far, not TotalLength, so it grows during the download and is 0
        /// before any start.
        /// </summary>
        public override long Length => _list?.Count ?? 0;

        public override long Position
        {
            get
            {
                return _position;
            }

            // Clamps to the range 0 to Count-1, so with 10 bytes received, setting 20 gives 9. Any
            // value not below zero needs a started download, because _list is null before that.
            set
            {
                if (value < 0)
                {
                    _position = 0;
                }
                else if (value > _list.Count - 1)
                {
                    _position = Math.Max(_list.Count - 1, 0);
                }
                else
                {
                    _position = value;
                }
            }
        }

        /// <summary>
        /// Copies up to count bytes starting at _position and stops early at the end of the
        /// received data. With 100 bytes received, Position 90 and count 32, it returns 10. A
        /// return of 0 only means it has caught up, not that the download has ended.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int currentPos = (int)_position;
            int end = offset + count;
            int output = 0;

            lock (_list)
            {
                for (int i = offset; i < end; i++)
                {
                    int pos = currentPos + i - offset;

                    if (pos < _list.Count)
                    {
                        buffer[i] = _list[pos];
                        _position++;
                        output++;
                    }
                    else
                    {
                        return output;
                    }
                }
            }

            return output;
        }

        public async Task Start()
        {
            await StartDownload("");
        }

        /// <summary>
        /// Sends a Range header for bytes from 'from' onward. The response replaces the received
        /// list, so index 0 then holds the first byte the server sent.
        /// </summary>
        public async Task Start(long from)
        {
            await StartDownload($"bytes={from}-");
        }

        /// <summary>
        /// Blocks until the reader task ends, which can take as long as one pending network read,
        /// up to the 5 s read timeout.
        /// </summary>
        public void Stop()
        {
            StopTask();
            State = State.Stop;
        }

        private void StopTask()
        {
            _load = false;
            _readTask?.Wait();
        }

        private async Task StartDownload(string range)
        {
            // A disposed stream cannot restart. Downloading or Initialising rejects a second
            // start, while the other states allow a new download.
            if (State == State.Dispose)
            {
                throw new ObjectDisposedException("Был вызван метод Disposed");
            }

            if (State == State.Downloading || State == State.Initialising)
            {
                throw new InvalidOperationException("Задача уже была запущена");
            }

            State = State.Initialising;

            var message = new HttpRequestMessage(_method, _url);

            if (range != "")
            {
                message.Headers.Add("Range", range);
            }

            try
            {
                // ResponseHeadersRead returns as soon as the headers arrive, so the body is
                // streamed by the reader instead of being buffered up front.
                var response = await _client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead);

                if (!response.IsSuccessStatusCode)
                {
                    throw new InvalidOperationException($"Невозможно начать загрузку. StatusCode: {response.StatusCode}");
                }

                var length = response.Content.Headers.ContentLength;

                // Without Content-Length, TotalLength is -1 and the received count never equals
                // it, so the reader stops only at end of stream.
                if (!length.HasValue)
                {
                    TotalLength = -1;
                    _list = new List<byte>();
                }
                else
                {
                    TotalLength = length.Value;
                    _list = new List<byte>((int)TotalLength);
                }

                _stream = await response.Content.ReadAsStreamAsync();
                _stream.ReadTimeout = 5000;
            }
            catch (Exception ex)
            {
                // A failure during setup resets State so Start can be called again, and the
                // exception still reaches the caller.
                State = State.NotInitialised;
                throw ex;
            }

            // The list exists before State becomes Downloading and the reader starts, so a Read
            // right after Start sees an empty list rather than null.
            State = State.Downloading;
            _load = true;
            _readTask = Task.Run(() => ReadFromStream());
        }

        private void ReadFromStream()
        {
            try
            {
                var length = 0;
                while (_load)
                {
                    length = _stream.Read(buf, 0, buf.Length);
                    if (length > 0)
                    {
                        lock (_list)
                        {
                            for (int i = 0; i < length; i++)
                            {
                                _list.Add(buf[i]);
                            }
                        }
                    }

                    // Ends on end of stream, or once the advertised length has fully arrived.
                    if (length == 0 || _list.Count == TotalLength)
                    {
                        State = State.Downloaded;
                        break;
                    }
                }

                _stream.Dispose();
                return;
            }
            catch
            {
                // A read timeout or other read error ends the download as StopTimeout; the bytes
                // already received stay readable.
                State = State.StopTimeout;
                _stream.Dispose();
            }
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Waits for the reader, empties the data and disposes the client. The Dispose state then
        /// makes any later Start throw ObjectDisposedException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            StopTask();
            TotalLength = -1;
            _list?.Clear();
            _client.Dispose();

            State = State.Dispose;

            base.Dispose(disposing);
        }
    }
}
