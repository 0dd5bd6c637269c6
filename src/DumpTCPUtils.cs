/*
 * Frames byte messages on a stream with an 8-byte length header. PackageSender writes the body
 * length as a little-endian 64-bit value and then the body. PackageReceiver reads the header into
 * a fixed 8-byte buffer, rebuilds the length in the same byte order, and then reads exactly that
 * many bytes into one buffer that it reuses. That buffer is sized when the receiver is built, and
 * each call returns it.
 */
using System;
using System.IO;

public class DumpTCPUtils
{
    public const int HEAD_DATA_LENGTH = 8;

    /// <summary>
    /// Swaps the eight bytes of a 64-bit value. On big-endian hosts both sides use it, so the
    /// header on the stream is always little-endian.
    /// </summary>
    private static ulong ReverseBytes(ulong value)
    {
        return (value & 0x00000000000000FFUL) << 56 | (value & 0x000000000000FF00UL) << 40 |
        (value & 0x0000000000FF0000UL) << 24 | (value & 0x00000000FF000000UL) << 8 |
        (value & 0x000000FF00000000UL) >> 8 | (value & 0x0000FF0000000000UL) >> 24 |
        (value & 0x00FF000000000000UL) >> 40 | (value & 0xFF00000000000000UL) >> 56;
    }

    public class PackageReceiver
    {
        public PackageReceiver(int bufferLength)
        {
            _buffer = new byte[bufferLength];
        }

        /// <summary>
        /// Returns null if the stream ends during the header or the body. Otherwise it returns the
        /// shared _buffer, which the next call clears and overwrites, so callers must use the bytes
        /// before reading again. Only the first dataLength bytes are the message.
        /// </summary>
        public byte[] ReceiveOnePackage(System.IO.Stream streamer, ref int dataLength)
        {
            //获得数据头
            if (!ReceiveOneData(streamer, HEAD_DATA_LENGTH, ref _headDataBuffer))
            {
                return null;
            }

            //提取头的数据
            ulong dataLen = BitConverter.ToUInt64(_headDataBuffer, 0);
            if (BitConverter.IsLittleEndian == false)
            {
                dataLen = ReverseBytes(dataLen);
            }

            //接收消息体
            if (!ReceiveOneData(streamer, (int)dataLen, ref _buffer))
            {
                return null;
            }

            // Set only on success, so the caller's length is unchanged when null is returned.
            dataLength = (int)dataLen;
            return _buffer;
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than asked. Each read fills the next
        /// part of the buffer. A read of 0 means the stream ended, and the call returns false.
        /// </summary>
        private bool ReceiveOneData(System.IO.Stream streamer, int dataLength, ref byte[] bytes)
        {
            // Clears the whole buffer, not just the part about to be filled, so bytes from an
            // earlier, longer message never remain.
            Array.Clear(bytes, 0, bytes.Length);
            int receiveLen = 0;
            while (receiveLen < dataLength)
            {
                var onceLen = streamer.Read(bytes, receiveLen, dataLength - receiveLen);
                receiveLen += onceLen;

                //接收出现了异常
                if (onceLen == 0)
                {
                    return false;
                }
            }
            return true;
        }

        private byte[] _buffer;
        private byte[] _headDataBuffer = new byte[HEAD_DATA_LENGTH];
    }

    public class PackageSender
    {
        public PackageSender()
        {
        }

        /// <summary>
        /// Returns true after both writes. A failing stream surfaces as an exception from Write
        /// instead.
        /// </summary>
        public bool SendOneTCPPackage(System.IO.Stream streamer, byte[] datas)
        {
            var dataLen = (ulong)(datas.LongLength);
            if (BitConverter.IsLittleEndian == false)
            {
                dataLen = ReverseBytes(dataLen);
            }

            // After the reversal above, GetBytes on any host produces the length's bytes lowest
            // first.
            var dataLengthBuffer = BitConverter.GetBytes(dataLen);

            //发送消息头
            streamer.Write(dataLengthBuffer, 0, HEAD_DATA_LENGTH);

            //发送消息体
            streamer.Write(datas, 0, datas.Length);

            return true;
        }
    }
}
