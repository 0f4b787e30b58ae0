// Stand-in for the game's HTTP server: the client's zip+DES text scheme (PlayerSave.Des_GetKeys,
// DES_Decrypt, FromZipAndEcryptString), copied so the server reads what the client sends for an account.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Ionic.Zlib;

namespace GameServer
{
    static class ClientCodec
    {
        // Same derivation as PlayerSave.Des_GetKeys: the three strings must stay equal to the client's.
        static byte[][] Des_GetKeys(string psw, int times)
        {
            byte[][] ret = new byte[times][];
            string str1 = "SALT_PLACEHOLDER_1";
            string str2 = "SALT_PLACEHOLDER_2";
            string str3 = "SALT_PLACEHOLDER_3";
            byte[] strb = Encoding.UTF8.GetBytes(str1 + psw + str2);
            for (int i = 0; i < times; i++)
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                strb = md5.ComputeHash(strb);
                strb = md5.ComputeHash(Encoding.UTF8.GetBytes(Convert.ToBase64String(strb) + str3));
                ret[i] = new byte[8];
                Array.Copy(strb, ret[i], 8);
            }
            return ret;
        }

        static byte[] DES_Decrypt(byte[] input, string psw)
        {
            byte[] strb = input;
            byte[][] password = Des_GetKeys(psw, 6);
            for (int i = 0; i < 5; i++)
            {
                DESCryptoServiceProvider descryption = new DESCryptoServiceProvider();
                descryption.Key = password[4 - i];
                descryption.IV = password[5];
                descryption.Mode = CipherMode.CBC;
                MemoryStream stream = new MemoryStream();
                CryptoStream estream = new CryptoStream(stream, descryption.CreateDecryptor(), CryptoStreamMode.Write);
                estream.Write(strb, 0, strb.Length);
                estream.FlushFinalBlock();
                strb = stream.ToArray();
            }
            return strb;
        }

        // The account's text, or null when it does not decode with that account's keys.
        public static string FromZipAndEcryptString(string ecryptStr, string account)
        {
            try
            {
                byte[] ret = DES_Decrypt(Convert.FromBase64String(ecryptStr), account);
                return Encoding.UTF8.GetString(ZlibStream.UncompressBuffer(ret));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
