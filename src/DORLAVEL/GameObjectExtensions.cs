using UnityEngine;

namespace DORLAVEL
{ 
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Destroyed means Unity's == reports null while the C# reference still exists; a true null
        /// reference returns false.
        /// </summary>
        public static bool IsDestroyed(this GameObject gameObject)
        {
            // UnityEngine overloads the == opeator for the GameObject type
            // and returns null when the object has been destroyed, but 
            // actually the object is still there but has not been cleaned up yet
            // if we test both we can determine if the object has been detroyed.
            return gameObject == null && !ReferenceEquals(gameObject, null);
        }
    }
}
