/*
 * Keeps a group's expanded state in a static dictionary keyed by Id, so groups with the same Id
 * share it while the dictionary lives.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PrefabEvolution
{
    [Serializable]
    public class ExposedPropertyGroup : BaseExposedData
    {
        public static Dictionary<int, bool> expandedDict = new Dictionary<int, bool>();

        private bool expandedLoaded;

        private bool expanded = true;

        public bool Expanded
        {
            get
            {
                if (!expandedLoaded)
                {
                    // TryGetValue writes false into expanded when the Id is absent, so a group
                    // with no stored state reads as collapsed despite the true initializer.
                    ExposedPropertyGroup.expandedDict.TryGetValue(this.Id, out this.expanded);
                    this.expandedLoaded = true;
                }

                return this.expanded;
            }
            set
            {
                // Reading Expanded here loads the stored state first.
                if (value == this.Expanded)
                {
                    return;
                }

                if (!ExposedPropertyGroup.expandedDict.ContainsKey(this.Id))
                {
                    ExposedPropertyGroup.expandedDict.Add(this.Id, true);
                }

                ExposedPropertyGroup.expandedDict[this.Id] = value;
                this.expanded = value;
            }
        }
    }
}
