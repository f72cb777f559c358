/*
 * Debug IMGUI buttons that send two sample tips through TipCCSystem.Instance, which must already
 * be constructed.
 */
using UnityEngine;

public class TipCCTest : MonoBehaviour
{
    void OnGUI()
    {
        if(GUILayout.Button("添加一个默认的 Vhk", new GUILayoutOption[0]))
        {
            TipCCSystem.Instance.AddMsg(new Vector3(100, 100, 0), "这是一个默认的 item");
        }
        if(GUILayout.Button("第二个tip", new GUILayoutOption[0]))
        {
            TipCCSystem.Instance.AddMsg(new Vector3(0, 0, 0), "第二个tip");
        }
    }
}
