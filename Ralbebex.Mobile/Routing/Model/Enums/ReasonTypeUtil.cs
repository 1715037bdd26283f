/*
 * Converts a ReasonType to its numeric string, so Reject becomes "5", and returns null for
 * Undefined or its alias None.
 */
using System;

using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
   public static class ReasonTypeUtil
   {
      public static string ToXmlString(this ReasonType cmd)
      {
         if (cmd == ReasonType.Undefined)
            return null;
         return Convert.ToString((int)cmd);
      }
   }
}
