// Stand-in for SoltaRia.Common's ContinuousCollection: an observable collection with AddRange whose
// changes, asked for on any thread, are made on the UI thread.
using System.Collections.Generic;
using System.Collections.ObjectModel;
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

        protected override void InsertItem(int index, T item)
        {
            Execute.OnUIThread(() => base.InsertItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            Execute.OnUIThread(() => base.RemoveItem(index));
        }

        protected override void SetItem(int index, T item)
        {
            Execute.OnUIThread(() => base.SetItem(index, item));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            Execute.OnUIThread(() => base.MoveItem(oldIndex, newIndex));
        }

        protected override void ClearItems()
        {
            Execute.OnUIThread(() => base.ClearItems());
        }
    }
}
