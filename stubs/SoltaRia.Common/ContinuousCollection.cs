// Stand-in for SoltaRia.Common's ContinuousCollection: an observable collection with AddRange whose
// changes, made on any thread, are announced on the UI thread.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Caliburn.Micro;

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

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            Execute.OnUIThread(() => base.OnCollectionChanged(e));
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            Execute.OnUIThread(() => base.OnPropertyChanged(e));
        }
    }
}
