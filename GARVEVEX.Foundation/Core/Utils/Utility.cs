using System;
using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Utils
{
    public static class Utility
    {
        public static void ForEach<T>(IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
