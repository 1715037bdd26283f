/*
 * A PropertyExtractor whose UseInExpression is true; WhereExpression resolves it to sum property
 * values.
 */
namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    public class ExprPropertyExtractor: PropertyExtractor
    {
        public override bool UseInExpression => true;
    }
}
