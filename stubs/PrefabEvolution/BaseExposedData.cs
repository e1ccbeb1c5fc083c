// Stand-in for the PrefabEvolution library's BaseExposedData: the plain base of an exposed property, with
// its Id.
using System;

namespace PrefabEvolution
{
    [Serializable]
    public class BaseExposedData
    {
        public int Id;
    }
}
