// Stand-in for the publisher's cross-promotion system: a promotion is on (enablePromot) unless a test
// turns it off.
using UnityEngine;

namespace PromotSystem
{
    public class PromotSystemManagers
    {
        static PromotSystemManagers instance;

        public bool enablePromot = true;

        static PromotSystemManagers() { Engine.AddResetter(() => instance = null); }

        public static PromotSystemManagers Instance()
        {
            if (instance == null) instance = new PromotSystemManagers();
            return instance;
        }
    }
}
