// Stand-in for ReactiveUI's ReactiveList<T>, which the served ReactiveUI no longer has: an
// observable collection whose change notifications can be held back, and that can sort itself.
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicData.Binding;

namespace ReactiveUI
{
    public class ReactiveList<T> : ObservableCollectionExtended<T>
    {
        /// <summary>
        /// Holds back notifications until disposed, then raises one reset.
        /// </summary>
        public IDisposable SuppressChangeNotifications() => SuspendNotifications();

        public void Sort(IComparer<T> comparer)
        {
            Load(this.OrderBy(item => item, comparer).ToList());
        }
    }
}
