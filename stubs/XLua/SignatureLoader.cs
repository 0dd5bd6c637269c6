// Stand-in for xLua's XLua.SignatureLoader: wraps a loader and checks the RSA/SHA1 signature that heads each script.
using System;
using System.Security.Cryptography;

namespace XLua
{
    public class SignatureLoader
    {
        readonly LuaEnv.CustomLoader userLoader;
        readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        public SignatureLoader(string publicKey, LuaEnv.CustomLoader loader)
        {
            rsa.ImportCspBlob(Convert.FromBase64String(publicKey));
            userLoader = loader;
        }

        byte[] Load(ref string filepath)
        {
            byte[] data = userLoader(ref filepath);
            if (data == null)
                return null;
            // The signature length here is KeySize / 8 bytes; xLua always reads a fixed 128.
            int size = rsa.KeySize / 8;
            if (data.Length < size || !rsa.VerifyData(data[size..], SHA1.Create(), data[..size]))
                throw new InvalidProgramException(filepath + " has invalid signature!");
            return data[size..];
        }

        public static implicit operator LuaEnv.CustomLoader(SignatureLoader signatureLoader)
        {
            return signatureLoader.Load;
        }
    }
}
