// Stand-in for Unity's SystemInfo: a stable device id for this machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string id;
        public static string deviceUniqueIdentifier
        {
            get
            {
                return id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName))).ToLowerInvariant();
            }
        }
    }
}
