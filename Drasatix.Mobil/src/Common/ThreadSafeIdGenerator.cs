/*
 * Hands out increasing integer ids starting at 0, one per GetNewId call, under a lock so no two
 * concurrent calls read the same value.
 */
namespace Drasatix.Mobil.Common
{
    public class ThreadSafeIdGenerator
    {
        private readonly object SynchronizationObject = new object();
        private int ID = 0;

        public int GetNewId()
        {
            int value = 0;

            lock (SynchronizationObject)
            {
                // Post-increment yields the old value: the first call returns 0, the second 1.
                value = ID++;
            }

            return value;
        }
    }
}
