using UnityEngine;

namespace Cosmos
{
    // Counts the shots fired in the level being played.
    public class WeaponLauncher : MonoBehaviour
    {
        public static int shotsFired;
    }
}
