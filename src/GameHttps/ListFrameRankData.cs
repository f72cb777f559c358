namespace GameHttps
{
    /// <summary>
    /// One leaderboard row; time is in seconds.
    /// </summary>
    public class ListFrameRankData
    {
        public int rank;
        public double time;
        public string nickName;
    }
}
