using UnityEngine;

namespace GS2.UI
{
    /// <summary>
    /// The scene-manager panel; ShooterEditPanel only shows and hides it.
    /// </summary>
    public class SceneMgrPanel : MonoBehaviour
    {
    }
}
