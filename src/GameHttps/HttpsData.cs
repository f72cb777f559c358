using System.Collections.Generic;

namespace GameHttps
{
    /// <summary>
    /// Envelope shared by every request and reply: {token, message:{...}} out, {errCode, err, message:{...}} back.
    /// errCode below 0 is an error described by err.
    /// </summary>
    public class HttpsData
    {
        public string token;
        public Dictionary<string, object> message = new Dictionary<string, object>();
        public int errCode;
        public string err;
    }
}
