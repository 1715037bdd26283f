/*
 * Declares a static ConsoleLog method that takes a message and has an empty body.
 */
namespace Ralbebex.Mobile.Communication.Perform.Helpers

{
    using Routing.Model.Models;
    using Routing.Model.Models.Payments;




    public class LoggerUtil
    {

        public static void ConsoleLog( string msg)
        {
        }
    }
}
