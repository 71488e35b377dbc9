/*
 * Computes an MD5 digest of a whole file read into memory and returns it as a hex string,
 * appending each digest byte in turn. When the file is missing it prints the exception message to
 * the console and returns an empty string; other exceptions propagate to the caller.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace mivitia.VeldeTor
{
	public class UtilHash
	{
		public UtilHash()
		{
		}
		
		public static string GetFileHash( string filePath )
        {
            try
            {

                FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                int byteCount = (int)file.Length;
                byte[] fileData = new byte[byteCount];
                file.Read(fileData, 0, byteCount);
                file.Close();

                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] result = md5.ComputeHash(fileData);

                string _hash = "";

                foreach (byte n in result)
                {
                    _hash += Convert.ToString(n, 16);
                }

                return _hash;
            }
            catch (FileNotFoundException _fne)
            {
                Console.WriteLine(_fne.Message);
                return "";
            }
        }
	}
}
