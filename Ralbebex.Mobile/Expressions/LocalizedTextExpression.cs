/*
 * Looks up localized text for a fixed key and ignores the evaluation context.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using System;

namespace Ralbebex.Mobile.Expressions
{
    public class LocalizedTextExpression
        : Expression
    {
        protected ILocalizationService Localization { get; }
        protected string Key { get; }

        /// <summary>
        /// The localization service is resolved at construction, before the key is checked, so each
        /// instance keeps the service it got then.
        /// </summary>
        public LocalizedTextExpression(string key)
        {
            Localization = GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<ILocalizationService>();
            Key = key ?? throw new ArgumentNullException(nameof(key));
        }

        public override dynamic Evaluate(dynamic context)
        {
            // The false argument is passed to the lookup on every evaluation.
            return Localization.GetString(Key, false);
        }

        public override string ToString()
        {
            return $"Localized({Key})";
        }
    }
}
