/*
 * Three 8-byte arrays and a four-element uint array are allocated per instance; their contents
 * stay writable.
 */
namespace TalbeDex
{
    public class TeaEncryptBuffer
    {
        public readonly byte[] enc_src_buf = new byte[8];
        public readonly byte[] enc_iv_plain = new byte[8];
        public readonly byte[] enc_iv_crypt = new byte[8];
        public readonly uint[] enc_k = new uint[4];
    }
}
