// Stand-in for SoltaRia.Common's ContinuousCollection: an observable collection with AddRange.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SoltaRia.Common
{
    public class ContinuousCollection<T> : ObservableCollection<T>
    {
        public ContinuousCollection()
        {
        }

        public ContinuousCollection(IEnumerable<T> items) : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }
    }
}
