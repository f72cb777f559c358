// Stand-in for the UGC Android SDK manager: initialisation is logged; there is no SDK here.
using UnityEngine;

public class UGCAndroidSdkManager
{
    public static readonly UGCAndroidSdkManager Instance = new UGCAndroidSdkManager();

    public void Initi() { Debug.Log("[UGC SDK] init"); }
}
