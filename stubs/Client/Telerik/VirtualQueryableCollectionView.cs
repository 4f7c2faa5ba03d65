// Stand-in for Telerik's VirtualQueryableCollectionView: a list of VirtualItemCount slots, loaded a block of LoadSize at a time.
using System;
using System.Collections;

namespace Telerik.Windows.Data
{
    public class VirtualQueryableCollectionView : IEnumerable
    {
        object[] items = new object[0];
        bool[] requested = new bool[0];

        public int LoadSize { get; set; }

        public int VirtualItemCount
        {
            get => items.Length;
            set
            {
                Array.Resize(ref items, value);
                Array.Resize(ref requested, value);
            }
        }

        public event EventHandler<ItemsLoadingEventArgs> ItemsLoading;

        public object this[int index]
        {
            get
            {
                var start = index - index % LoadSize;
                if (!requested[start])
                {
                    ItemsLoading?.Invoke(this, new ItemsLoadingEventArgs { StartIndex = start, ItemCount = Math.Min(LoadSize, items.Length - start) });
                    requested[start] = true;
                }
                return items[index];
            }
        }

        public void Load(int startIndex, IEnumerable items)
        {
            foreach (var item in items)
            {
                this.items[startIndex++] = item;
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (var i = 0; i < items.Length; i++)
            {
                yield return this[i];
            }
        }
    }

    public class ItemsLoadingEventArgs : EventArgs
    {
        public int StartIndex { get; internal set; }

        public int ItemCount { get; internal set; }
    }
}
