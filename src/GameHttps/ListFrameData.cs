namespace GameHttps
{
    /// <summary>
    /// Ranking of one level. message {levelId, near:1} asks for the rows around the player, without near for the
    /// whole board. Reply message {myRank, ranks:[ListFrameRankData], my:ListFrameRankData}.
    /// </summary>
    public class ListFrameData : HttpsData
    {
    }
}
