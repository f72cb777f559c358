namespace GameHttps
{
    /// <summary>
    /// Score upload: message {levelId, time, star}. Reply message {myRank}.
    /// </summary>
    public class UpRankData : HttpsData
    {
    }
}
