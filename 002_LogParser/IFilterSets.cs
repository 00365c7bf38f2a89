/*
 * Holds a list of filter sets that callers look up, store or remove by their name.
 */
using System.Collections.Generic;

namespace Bellavex.LogParser
{
    public interface IFilterSets
    {
        List<IFilterSet> FilterSetList {get; set;}

        IFilterSet GetFilterSet(string filterSetName);
        void       SetFilterSet(IFilterSet filterSet);
        void       RemoveFilterSet(string filterSetName);
    }
}
