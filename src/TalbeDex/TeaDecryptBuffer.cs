/*
 * Four 8-byte arrays and a four-element uint array are allocated with each instance; readonly
 * fixes the references but not the contents.
 */
namespace TalbeDex
{
    public class TeaDecryptBuffer
    {
        public readonly byte[] dec_dest_buff = new byte[8];
        public readonly byte[] dec_zero_buff = new byte[8];
        public readonly byte[] dec_iv_pre = new byte[8];
        public readonly byte[] dec_iv_cur = new byte[8];
        public readonly uint[] dec_k = new uint[4];
    }
}
