using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Ralbebex.Mobile.Expressions
{
    /// <summary>
    /// Represents some type of data field.
    /// </summary>
    public class DataField
    {
        /// <summary>
        /// Gets the name of this data field.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets any filters to apply to this data field.
        /// </summary>
        public List<Expression> Filters { get; } = new List<Expression>();

        /// <summary>
        /// Gets or sets the property of the template type.
        /// </summary>
        public PropertyInfo Property { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataField"/> class.
        /// </summary>
        /// <param name="name">The name of this data field.</param>
        public DataField(string name)
        {
            // Null is rejected, but an empty name is accepted.
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        /// <summary>
        /// Gets a string representation of this expression.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(Name ?? "");
            // Filters is a live list that callers may change, so the output reflects its contents
            // at the time of the call.
            foreach (Expression filter in Filters)
            {
                // Each filter is appended after a dot, in list order. For example, name "Total"
                // with filters A and B gives "Total.A.B". With no filters, the result is just the
                // name.
                sb.Append("." + filter.ToString());
            }
            return sb.ToString();
        }
    }
}
