using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;

namespace GARVEVEX.Foundation.Ui.Core.Utils
{
    /// <summary>
    /// Binds an enum value to a picker of its localized names: Value is the name shown, EnumValue
    /// the value behind it, read and written through the getter and setter given.
    /// </summary>
    public class EnumBinder<T> where T : struct, Enum
    {
        private readonly Func<T> get;
        private readonly Action<T> set;
        private readonly ILocalizationService localization;

        public EnumBinder(Func<T> get, Action<T> set, ILocalizationService localization)
        {
            this.get = get;
            this.set = set;
            this.localization = localization;
        }

        public T EnumValue => get();

        public string Value
        {
            get => Name(get());
            set
            {
                foreach (T option in Enum.GetValues(typeof(T)))
                {
                    if (Name(option) == value)
                    {
                        set(option);
                        return;
                    }
                }
            }
        }

        public List<string> GetOptions(Func<T, bool> filter = null)
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Where(v => filter == null || filter(v)).Select(Name).Distinct().ToList();
        }

        private string Name(T value) => localization?.GetEnumString(value) ?? value.ToString();
    }
}
