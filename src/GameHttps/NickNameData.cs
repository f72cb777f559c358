namespace GameHttps
{
    /// <summary>
    /// Nickname change: message {nickName}. Reply message {nickName}.
    /// </summary>
    public class NickNameData : HttpsData
    {
    }
}
