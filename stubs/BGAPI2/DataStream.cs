// Stand-in for BGAPI2's data stream, buffers and buffer events. While the stream is grabbing and
// the camera acquiring, each frame the camera makes is computed into the next queued buffer (none
// queued: the frame is lost). The filled buffer goes to a waiting GetFilledBuffer, else, in
// EventHandler mode, to the NewBufferEvent handlers on the stream's thread, else it is kept for
// the next GetFilledBuffer.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace BGAPI2.Events
{
    public enum EventMode
    {
        Timer,
        EventHandler
    }

    public class NewBufferEventArgs : EventArgs
    {
        public NewBufferEventArgs(Buffer buffer)
        {
            BufferObj = buffer;
        }

        public Buffer BufferObj { get; }
    }

    public delegate void NewBufferEventHandler(object sender, NewBufferEventArgs mDSEvent);
}

namespace BGAPI2
{
    using BGAPI2.Events;

    public class DataStream
    {
        private readonly SimulatedGigECamera _camera;
        private readonly object _syncRoot = new object();
        private readonly Queue<Buffer> _inputQueue = new Queue<Buffer>();
        private readonly BlockingCollection<Buffer> _outputQueue = new BlockingCollection<Buffer>();
        private EventMode _eventMode = EventMode.Timer;
        private int _waitingForBuffer;
        private CancellationTokenSource _acquisition;
        private Thread _acquisitionThread;

        internal DataStream(SimulatedGigECamera camera)
        {
            _camera = camera;
            BufferList = new BufferList(this);
        }

        public BufferList BufferList { get; }

        public bool IsGrabbing => _acquisition != null;

        public event NewBufferEventHandler NewBufferEvent;

        internal int PayloadSize => _camera.PayloadSize;

        /// <summary>
        /// Opening does nothing in this stub, whereas BGAPI2 opens the stream on the device. Here a
        /// stream that was never opened still starts acquisition and fills buffers.
        /// </summary>
        public void Open()
        {
        }

        public void Close()
        {
            StopAcquisition();
        }

        public void RegisterNewBufferEvent(EventMode eventMode)
        {
            _eventMode = eventMode;
        }

        public void UnregisterNewBufferEvent()
        {
            _eventMode = EventMode.Timer;
        }

        public void StartAcquisition()
        {
            lock (_syncRoot)
            {
                if (_acquisition != null)
                {
                    return;
                }

                _acquisition = new CancellationTokenSource();
                var cancellation = _acquisition.Token;
                _acquisitionThread = new Thread(() => Acquire(cancellation)) {IsBackground = true, Name = "BGAPI2 data stream"};
                _acquisitionThread.Start();
            }
        }

        public void StopAcquisition()
        {
            CancellationTokenSource acquisition;
            Thread acquisitionThread;
            lock (_syncRoot)
            {
                acquisition = _acquisition;
                acquisitionThread = _acquisitionThread;
                _acquisition = null;
                _acquisitionThread = null;
            }

            acquisition?.Cancel();
            if (acquisitionThread != null && acquisitionThread != Thread.CurrentThread)
            {
                acquisitionThread.Join();
            }
        }

        /// <summary>
        /// Null when no buffer was filled within the timeout (milliseconds).
        /// </summary>
        public Buffer GetFilledBuffer(ulong timeout)
        {
            Interlocked.Increment(ref _waitingForBuffer);
            try
            {
                return _outputQueue.TryTake(out var buffer, (int) timeout) ? buffer : null;
            }
            finally
            {
                Interlocked.Decrement(ref _waitingForBuffer);
            }
        }

        internal void Queue(Buffer buffer)
        {
            lock (_syncRoot)
            {
                if (!buffer.IsQueued)
                {
                    buffer.IsQueued = true;
                    _inputQueue.Enqueue(buffer);
                }
            }
        }

        /// <summary>
        /// Takes the buffers that isDiscarded picks out of both queues.
        /// </summary>
        internal void Discard(Predicate<Buffer> isDiscarded)
        {
            lock (_syncRoot)
            {
                var queued = _inputQueue.ToList();
                _inputQueue.Clear();
                foreach (var buffer in queued)
                {
                    if (isDiscarded(buffer))
                    {
                        buffer.IsQueued = false;
                    }
                    else
                    {
                        _inputQueue.Enqueue(buffer);
                    }
                }

                var filled = new List<Buffer>();
                while (_outputQueue.TryTake(out var buffer))
                {
                    if (!isDiscarded(buffer))
                    {
                        filled.Add(buffer);
                    }
                }

                filled.ForEach(_outputQueue.Add);
            }
        }

        private void Acquire(CancellationToken cancellation)
        {
            while (!cancellation.IsCancellationRequested)
            {
                if (!_camera.WaitForFrame(cancellation))
                {
                    continue;
                }

                Buffer buffer;
                lock (_syncRoot)
                {
                    if (_inputQueue.Count == 0)
                    {
                        continue;
                    }

                    buffer = _inputQueue.Dequeue();
                    buffer.IsQueued = false;
                }

                _camera.Render(buffer);
                var handlers = NewBufferEvent;
                if (_eventMode == EventMode.EventHandler && handlers != null && Volatile.Read(ref _waitingForBuffer) == 0)
                {
                    handlers(this, new NewBufferEventArgs(buffer));
                }
                else
                {
                    _outputQueue.Add(buffer);
                }
            }
        }
    }

    public class BufferList : IEnumerable<KeyValuePair<string, Buffer>>
    {
        private readonly DataStream _dataStream;
        private readonly List<KeyValuePair<string, Buffer>> _buffers = new List<KeyValuePair<string, Buffer>>();
        private int _announced;

        internal BufferList(DataStream dataStream)
        {
            _dataStream = dataStream;
        }

        public int Count => _buffers.Count;

        public IEnumerable<Buffer> Values => _buffers.Select(pair => pair.Value).ToList();

        /// <summary>
        /// Announces the buffer to the stream, with memory for the largest frame.
        /// </summary>
        public void Add(Buffer buffer)
        {
            buffer.Announce(_dataStream, _dataStream.PayloadSize);
            _buffers.Add(new KeyValuePair<string, Buffer>($"Buffer{_announced++}", buffer));
        }

        public void RevokeBuffer(Buffer buffer)
        {
            _dataStream.Discard(revoked => revoked == buffer);
            _buffers.RemoveAll(pair => pair.Value == buffer);
        }

        public void DiscardAllBuffers()
        {
            _dataStream.Discard(buffer => true);
        }

        public IEnumerator<KeyValuePair<string, Buffer>> GetEnumerator()
        {
            return _buffers.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Buffer
    {
        private DataStream _dataStream;

        internal byte[] Memory { get; private set; }

        public IntPtr MemPtr => Marshal.UnsafeAddrOfPinnedArrayElement(Memory, 0);

        /// <summary>
        /// Always zero in this stub, because Render writes each frame from the first byte of
        /// Memory. BGAPI2 reports the offset that the device gives for the image within the buffer.
        /// </summary>
        public ulong ImageOffset => 0;

        public string PixelFormat { get; private set; }

        public ulong Width { get; private set; }

        public ulong Height { get; private set; }

        public ulong SizeFilled { get; private set; }

        public bool IsIncomplete { get; private set; } = true;

        public bool IsQueued { get; internal set; }

        public void QueueBuffer()
        {
            _dataStream.Queue(this);
        }

        internal void Announce(DataStream dataStream, int size)
        {
            _dataStream = dataStream;
            Memory = GC.AllocateArray<byte>(size, pinned: true);
        }

        internal void Fill(string pixelFormat, ulong width, ulong height)
        {
            PixelFormat = pixelFormat;
            Width = width;
            Height = height;
            SizeFilled = width * height;
            IsIncomplete = false;
        }
    }
}
