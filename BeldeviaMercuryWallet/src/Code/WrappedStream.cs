/*
 * Passes every Stream operation through to an inner stream and ties extra disposables to its
 * lifetime. A caller who disposes the one returned stream therefore also releases the objects that
 * produced it, such as a crypto transform and its AES instance.
 */
using System;
using System.IO;

namespace Beldevia.Mercury.Wallet.Code
{
    /// <summary>
    /// Un stream qui encapsule un autre stream.
    /// </summary>
    internal class WrappedStream : Stream
    {
        private readonly Stream _original;
        /// <summary>
        /// Disposed in array order after the inner stream; a null entry makes Dispose throw partway
        /// through.
        /// </summary>
        private readonly IDisposable[] _disposables;

        public WrappedStream(Stream original, params IDisposable[] disposables)
        {
            _original = original;
            _disposables = disposables;
        }

        /// <summary>
        /// Runs on every Dispose call, so disposing twice repeats the inner calls; the inner stream
        /// is released before the objects it depends on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _original.Dispose();
            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }
        }

        public override void Flush()
        {
            _original.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _original.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _original.SetLength(value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _original.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _original.Write(buffer, offset, count);
        }

        public override bool CanRead => _original.CanRead;

        public override bool CanSeek => _original.CanSeek;

        public override bool CanWrite => _original.CanWrite;

        public override long Length => _original.Length;

        public override long Position
        {
            get => _original.Position;
            set => _original.Position = value;
        }
    }
}
