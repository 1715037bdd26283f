using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Core.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each item and returns the items, enumerated once.
        /// </summary>
        public static List<T> ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            var list = items.ToList();
            foreach (var item in list)
                action(item);
            return list;
        }

        /// <summary>
        /// One item after the other, each awaited before the next starts.
        /// </summary>
        public static async Task ForEachAsync<T>(this IEnumerable<T> items, Func<T, Task> action)
        {
            foreach (var item in items)
                await action(item);
        }

        /// <summary>
        /// The item when there is exactly one, else default.
        /// </summary>
        public static T Only<T>(this IEnumerable<T> items)
        {
            var firstTwo = items.Take(2).ToList();
            return firstTwo.Count == 1 ? firstTwo[0] : default(T);
        }

        public static IEnumerable<T> ConcatOne<T>(this IEnumerable<T> items, T item)
        {
            return items.Concat(new[] { item });
        }

        public static string CollectionToString(this IEnumerable<string> items, string separator)
        {
            return items == null ? null : string.Join(separator, items);
        }

        /// <summary>
        /// The non-empty parts of the text; empty or no text gives an empty set.
        /// </summary>
        public static HashSet<string> StringToHashSet(this string text, char separator)
        {
            return new HashSet<string>((text ?? string.Empty).Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// The non-empty parts of the text in order; empty or no text gives an empty list.
        /// </summary>
        public static List<string> ToList(this string text, char separator)
        {
            return (text ?? string.Empty).Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Waits for the task at most the given time; a TimeoutException when the time ran out
        /// first.
        /// </summary>
        public static async Task AwaitFor(this Task task, int timeoutMilliseconds)
        {
            if (await Task.WhenAny(task, Task.Delay(timeoutMilliseconds)) != task)
                throw new TimeoutException();
            await task;
        }

        /// <summary>
        /// The task's result, if it comes within the given time; else a TimeoutException.
        /// </summary>
        public static async Task<T> AwaitFor<T>(this Task<T> task, int timeoutMilliseconds)
        {
            await ((Task)task).AwaitFor(timeoutMilliseconds);
            return await task;
        }
    }
}
