// Stand-in for TalkingData's TDGAAccount: the account id is logged; nothing is sent.
using UnityEngine;

public class TDGAAccount
{
    public static void SetAccount(string accountId) { Debug.Log("[TalkingData] account " + accountId); }
}
