using UnityEngine;

/// <summary>
/// The 2D UI canvas: windows go under pageRoot, tips and flying coins under tipRoot, which draws
/// above the pages.
/// </summary>
public class UI2D : MonoBehaviour
{
    public static UI2D Instance { get; private set; }

    public Transform pageRoot;
    public Transform tipRoot;
    public Camera uiCamera;

    void Awake()
    {
        Instance = this;
    }
}
