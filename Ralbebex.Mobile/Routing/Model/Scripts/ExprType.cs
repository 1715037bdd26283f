/*
 * Records which route tiers an expression mentions.
 */
namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    public class ExprType
    {
        public bool IsItem { get; private set; }
        public bool IsJob { get; private set; }
        public bool IsStop { get; private set; }
        public bool IsRoute { get; private set; }

        public ExprType(string expr)
        {
            if (expr != null)
            {
                // Lowercasing makes the match case-insensitive, so "@Stop" sets IsStop. A null
                // expression leaves every flag false.
                expr = expr.ToLower();
                // This is a substring test, so "@items" also sets IsItem, and several flags can be
                // true at once.
                IsItem = expr.Contains("@item");
                IsJob = expr.Contains("@job");
                IsStop = expr.Contains("@stop");
                IsRoute = expr.Contains("@route");
            }
        }
    }
}
