using System;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Expressions
{
    /// <summary>
    /// Represents an expression that selects a value from a configuration.
    /// </summary>
    public class ConfigDataFieldExpression : DataFieldExpression
    {
        /// <summary>
        /// Gets the resolved configuration instance that this expression operates on.
        /// </summary>
        public IConfiguration Config { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigDataFieldExpression"/> class.
        /// </summary>
        /// <param name="field">The field.</param>
        public ConfigDataFieldExpression(DataField field) : base(field)
        {
            // The configuration is resolved once, at construction. IConfiguration must already be
            // registered with the resolver, and later registrations are not seen by this instance.
            Config = Resolver.Resolve<IConfiguration>();
        }

        /// <summary>
        /// Selects the value from the context object.
        /// </summary>
        /// <param name="context">The context object.</param>
        /// <returns>
        /// The result
        /// </returns>
        public override object Evaluate(object context)
        {
            // The context argument is ignored; the value always comes from the configuration
            // captured at construction.
            return DataFieldExpression.GetValue(Config, Field);
        }

        /// <summary>
        /// Gets a string representation of this expression.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only the field is shown, because the configuration source is implied by the
            // expression type.
            return $"Configuration({Field})";
        }
    }
}
