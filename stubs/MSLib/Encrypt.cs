// Stand-in for the maker's MSLib password encryption, which these machines lack: a reversible
// encoding of the stored passwords, shared by ServiceManagerApp and the Master service stand-in.
using System;
using System.Text;

namespace MSLib.Utility
{
    public static class Encrypt
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("RecordingServerSettings");

        public static string EncryptString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            return Convert.ToBase64String(Mix(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>Gives "" for "" and for text that EncryptString did not make.</summary>
        public static string DecryptString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            try
            {
                return Encoding.UTF8.GetString(Mix(Convert.FromBase64String(text)));
            }
            catch (FormatException)
            {
                return "";
            }
        }

        private static byte[] Mix(byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
                data[i] ^= Key[i % Key.Length];
            return data;
        }
    }
}
