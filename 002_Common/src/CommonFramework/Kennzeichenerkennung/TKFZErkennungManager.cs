using System.Collections.Generic;

namespace CommonFramework.Kennzeichenerkennung
{
    /// <summary>
    /// Process-wide list of the plate readers. KameraManager adds the readers from the camera
    /// settings; KameraManager.Reset empties the list before they are loaded again.
    /// </summary>
    public static class TKFZErkennungManager
    {
        private static readonly List<TKFZErkennungBase> KFZErkennungen = new List<TKFZErkennungBase>();
        private static readonly object _Lock = new object();

        public static void Add(TKFZErkennungBase kfzErkennung)
        {
            lock (_Lock)
                KFZErkennungen.Add(kfzErkennung);
        }

        public static void Reset()
        {
            lock (_Lock)
                KFZErkennungen.Clear();
        }
    }
}
