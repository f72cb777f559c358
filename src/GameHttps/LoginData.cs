namespace GameHttps
{
    /// <summary>
    /// Login: message {uid}. Reply message {token, nickName}; also the plain reply read by other requests.
    /// </summary>
    public class LoginData : HttpsData
    {
    }
}
