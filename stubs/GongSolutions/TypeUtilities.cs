// Stand-in for gong-wpf-dragdrop's TypeUtilities: written from its callers here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GongSolutions.Wpf.DragDrop.Utilities
{
    public static class TypeUtilities
    {
        /// <summary>
        /// A List&lt;T&gt; of the items, T being the most derived type that all of them share.
        /// </summary>
        public static IEnumerable CreateDynamicallyTypedList(IEnumerable source)
        {
            List<object> items = source.Cast<object>().ToList();
            Type type = items.FirstOrDefault(item => item != null)?.GetType() ?? typeof(object);
            while (items.Any(item => item != null && !type.IsInstanceOfType(item)))
            {
                type = type.BaseType;
            }

            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            foreach (object item in items)
            {
                list.Add(item);
            }
            return list;
        }
    }
}
