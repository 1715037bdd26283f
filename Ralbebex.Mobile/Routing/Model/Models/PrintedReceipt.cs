/*
 * Holds a printed receipt's data, format type, stop id and path as an owned entity, with no
 * behaviour of its own.
 */
using GARVEVEX.Foundation.Core.Models;
using System;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class PrintedReceipt : OwnedEntityBase, IComparable
    {
        public string ReceiptData { get; set; }

        public string FormatType { get; set; }

        public string StopId { get; set; }

        public string ReceiptPath { get; set; }
    }
}
