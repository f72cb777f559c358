using UnityEngine;

namespace GS2
{
    /// <summary>
    /// Base of every field unit: its ids. A root unit's group is its own id; units it launches share it.
    /// </summary>
    public class GSU : MonoBehaviour
    {
        public int unitID;
        public int groupID;
        public int teamID;
    }
}
