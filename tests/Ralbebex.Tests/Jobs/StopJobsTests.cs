using System;
using System.IO;
using Xunit;

namespace Ralbebex.Tests.Jobs
{
    /// <summary>
    /// At a 2020 customer stop with priced items (the shipped route of Demo/19696919t2020):
    /// the driver takes the vehicle, does the start depot and arrives at Corner Market.
    /// </summary>
    static class PricedStop
    {
        public const string Settings = "appMode=\"T2020\" routeentryoption=\"1\" paymentenabled=\"1\" paymentcashallowed=\"1\" paymentcheckallowed=\"1\" "
            + "paymentpartialcreditenabled=\"1\" paymentadjustmentsenabled=\"1\" signaturecaptmode=\"2\" signaturecust=\"1\"";

        public const string Extra = DemoDriver.Vehicles
            + "<Purposes><Purpose Id=\"P1\" Key=\"DEL\" Name=\"Delivery\" PurposeCategoryId=\"C1\" /></Purposes>"
            + "<PurposeCategories><PurposeCategory Id=\"C1\" Key=\"SALE\" Code=\"SALE\" CreditType=\"1\" /></PurposeCategories>"
            + "<Reasons><Reason Id=\"R4\" ReasonCategoryId=\"22\" Code=\"DMG\" Label=\"Damaged\" /><Reason Id=\"R6\" ReasonCategoryId=\"23\" Code=\"REF\" Label=\"Refused\" /></Reasons>";

        /// <summary>From the login to the stop list.</summary>
        public const string StopList = "pick 1\npick 1\ntap Done\npick 1\ntap Done\nanswer OK\nwait 2\npick 1\n";

        /// <summary>From the login to the stop list with the start depot done.</summary>
        public const string DepotDone = StopList + "tap 1:Start trip\ntap 1:Enroute\ntap 1:Arrived\ntap 1:Complete\nwait 1\n";

        /// <summary>From the login to the item list of Corner Market.</summary>
        public const string Items = DepotDone + "tap 2:Enroute\ntap 2:Arrived\nwait 2\npick 2\n";

        /// <summary>Both items delivered, the stop's notes form sent: the payment list.</summary>
        public const string Payments = Items + "tap 1:Complete\nwait 1\ntap 1:Complete\nwait 1\ntap Done\nwait 2\ntap Submit\nwait 2\n";

        /// <summary>Paid in cash, signed, and the new contact Ann Lee named as the signee.</summary>
        public const string Signed = "tap Add\nwait 1\ntap None\npick 1\ntype Amount 19.00\ntap Done\nwait 1\ntap Done\nwait 1\ntap Done\nwait 2\n"
            + "sign\ntap Done\nwait 1\ntap Add contact\nwait 1\ntype First name Ann\ntype Last name Lee\ntap Done\nwait 2\n";

        public static (string Output, string Sent) Run(string commands) => DemoDriver.Run(Settings, commands, Extra, route: "19696919t2020");

        /// <summary>The shipped route with one change.</summary>
        public static Action<string> Route(string from, string to) => demo =>
        {
            var path = Path.Combine(demo, "Route.xml");
            File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
        };

        /// <summary>The water's barcode 0100.</summary>
        public static readonly Action<string> Barcode = Route("<ItemExpectedPayment Code=\"SKU-100\"", "<Barcodes><Barcode Key=\"0100\" /></Barcodes><ItemExpectedPayment Code=\"SKU-100\"");

        /// <summary>Two of the four water packs on pallet PAL-1, the water's barcode 0100.</summary>
        public static readonly Action<string> Pallet = demo =>
        {
            Route("</Trip>", "<Pallets><Pallet Id=\"PL1\" PalletKey=\"PAL-1\" BreakType=\"1\"><PalletItem JobId=\"J1\" ItemId=\"I1\" Pcs=\"2\" /></Pallet></Pallets></Trip>")(demo);
            Barcode(demo);
        };
    }

    public class DeliverItemsTests
    {
        [Fact]
        public void AnItemIsAdjustedAndAnotherClosedWithTheirReasons()
        {
            var (output, _) = PricedStop.Run(PricedStop.Items + "tap 1:Adjust\ntype Adjustment quantity -1\nshow\ntap Done\ntap Done\nwait 1\ntap 2:Close\ntap Done\nwait 1\nshow");

            Assert.Contains("== Adjust reason ==", output);
            Assert.Matches(@"Total adjusted\s+3", output);
            Assert.Contains("== Close reason ==", output);
            var last = DemoDriver.Last(output);
            Assert.Matches(@"(?m)^1\. Water 24 pack \| SKU-100 \| Pending", last);
            Assert.DoesNotMatch(@"(?m)^2\. ", last);
            Assert.Contains("of 2 items done", last);
        }

        [Fact]
        public void OutsideTheDeliveryAndTwentyTwentyModesTheStopsNotesAreTakenOnceAndTheStopsFollow()
        {
            var (output, _) = DemoDriver.Run("appMode=\"TRACKDRIVER\"", DeviceRoute.StartTrip + "tap 1:Enroute\ntap 1:Arrived\nwait 2\npick 1\nwait 2\npick 1\nwait 2\n"
                + "tap 1:Complete\nwait 1\ntap 1:Complete\nwait 1\ntap Done\nwait 3\ntap Submit\nwait 3\nshow");

            Assert.Contains("== Delivery notes ==", output);
            Assert.Matches(@"(?m)^1\. Corner Market \| Arrived  \[1:Complete\]", DemoDriver.Last(output));
        }
    }

    public class JobDetailTests
    {
        [Fact]
        public void DetailsOpenAJobWithoutOpeningTimesAndShowAnothersAsTimes()
        {
            var (output, _) = DemoDriver.Run("appMode=\"DELIVERY\"", DeviceRoute.StartTrip + "tap 1:Enroute\ntap 1:Arrived\nwait 2\npick 1\nwait 2\ntap 1:check\ntap Details\nwait 2\n"
                + "back\nwait 2\ntap 2:check\ntap Details\nwait 2\nshow", demoFiles: PricedStop.Route("</Job>", "</Job><Job Id=\"J3\" JKey=\"J3\" Name=\"Order 1003\" Type=\"3\" Status=\"1\" Open=\"0900\" Close=\"1730\" />"));

            Assert.Matches(@"== Job ==\s+\S+\s+J1\s", output);
            Assert.Matches(@"\s+J3\s[\s\S]*Business hours[\s\S]*\n09:00\r?\n.*\r?\n17:30\r?\n", DemoDriver.Last(output));
        }
    }

    public class DispositionTests
    {
        [Fact]
        public void AnAdjustmentWhoseReasonAsksForADispositionTakesOneAndLowersTheDue()
        {
            var extra = PricedStop.Extra.Replace("Label=\"Damaged\"", "Label=\"Damaged\" DispositionEnabled=\"true\"")
                + "<Dispositions><Disposition Id=\"D1\" Code=\"RTS\" Label=\"Return to stock\" /></Dispositions>";
            var (output, _) = DemoDriver.Run(PricedStop.Settings, PricedStop.Items + "tap 1:Adjust\ntype Adjustment quantity -1\ntap Done\ntap Done\nwait 1\n"
                + "tap Done\nwait 2\n" + PricedStop.Payments.Substring(PricedStop.Items.Length) + "show", extra, route: "19696919t2020");

            Assert.Matches(@"== Disposition ==\s+1\. Return to stock", output);
            // One water pack less: 3 x 2.50 with 10% tax and 2 x 4.00.
            Assert.Matches(@"== Payment list ==\s+Total\s+\$16\.25", DemoDriver.Last(output));
        }
    }

    public class TakePaymentTests
    {
        [Fact]
        public void TheDueWithTaxIsPaidByCheckAndCash()
        {
            var (output, _) = PricedStop.Run(PricedStop.Payments + "show\ntap Add\nwait 1\ntap None\npick 2\ntype Amount 10.00\ntype Check number 1234\ntap Done\nwait 1\n"
                + "show\ntap Add\nwait 1\ntap None\npick 1\ntype Amount 9.00\ntap Done\nwait 1\ntap Done\nwait 1\nshow");

            // 4 x 2.50 with 10% tax and 2 x 4.00.
            Assert.Matches(@"== Payment list ==\s+Total\s+\$19\.00\s+Due\s+\$19\.00", output);
            // With money due the list offers no Done.
            Assert.Matches(@"1\. \$19\.00 \$9\.00\s+2\. Check #1234 \$10\.00\s+Corner Market\s+\[Review items\]\s+\[Add\]\s+(-- notification.*\s+)*== ", output);
            Assert.Matches(@"== Payment review ==\s+Total\s+\$19\.00\s+Due\s+\$0\.00[\s\S]*3\. Cash \$9\.00", DemoDriver.Last(output));
        }

        [Fact]
        public void AdHocPaymentsOfANewAndOfARouteCustomerAreSentAndACheckNumberIsTakenOnce()
        {
            const string collect = "tap More\npick 1\nwait 1\ntap Select a customer\n";
            const string signed = "tap Done\nwait 2\ntype Ann Lee\nanswer Save\nwait 1\ntap Accept signature\nwait 2\n"
                + "tap Add contact\nwait 1\ntype First name Ann\ntype Last name Lee\ntap Done\nwait 2\n";
            var (output, sent) = PricedStop.Run(PricedStop.StopList + collect + "pick 1\nwait 1\ntype Name New Shop\ntype Number C9001\ntap Done\nwait 1\n"
                + "type Job J9\ntap None\npick 2\ntype Amount 5.00\ntype Check number 555\n" + signed + collect
                + "pick 2\ntype Job J10\ntap None\npick 2\ntype Amount 7.00\ntype Check number 555\ntap Done\nanswer OK\ntype Check number 556\n" + signed + "show");

            // The second payment's check number 555 is the first's.
            Assert.Contains("A payment with this check number already exists.", output);
            Assert.Matches(@"<MLW Cmd=""306"".*CheckNumber=""555""[^>]*><Splits><Split JobDispId=""J9"" Amount=""5.00"" /></Splits><Customer Number=""C9001"" Name=""New Shop"" /><Contact .*FName=""Ann""", sent);
            Assert.Matches(@"<MLW Cmd=""306"".*CheckNumber=""556""[^>]*><Splits><Split JobDispId=""J10"" Amount=""7.00"" /></Splits><Customer Number=""C1001"" Name=""Corner Market"" /><Contact ", sent);
            Assert.StartsWith("== Stops ==", DemoDriver.Last(output));
        }
    }

    public class ProofOfDeliveryTests
    {
        [Fact]
        public void TheCustomerSignsAndANewContactSignsForTheStop()
        {
            var (output, _) = PricedStop.Run(PricedStop.Payments + "tap Add\nwait 1\ntap None\npick 1\ntype Amount 19.00\ntap Done\nwait 1\ntap Done\nwait 1\ntap Done\nwait 2\n"
                + "tap Done\nanswer OK\nsign\ntap Done\nwait 1\ntap Add contact\nwait 1\ntype First name Ann\ntype Last name Lee\ntap Done\nwait 2\nshow");

            // An empty pad is refused; the signed summary asks who signed.
            Assert.Contains("== Stop summary ==", output);
            Assert.Contains("Please sign before you continue.", output);
            Assert.Contains("== Signee select ==", output);
            Assert.Contains("== Add contact ==", output);
            Assert.Matches(@"(?m)^2\. Corner Market \| Complete", DemoDriver.Last(output));
        }
    }

    public class TurnstyleTests
    {
        [Fact]
        public void GoingBackFromTheAdHocPaymentsSignatureAsksFirstNoReopensItAndYesLeaves()
        {
            var (output, _) = PricedStop.Run("pick 1\npick 1\ntap Done\npick 1\ntap Done\nanswer OK\nwait 2\npick 1\ntap More\npick 1\nwait 1\ntap Select a customer\npick 2\n"
                + "type Job J9\ntap None\npick 1\ntype Amount 5.00\ntap Done\nwait 2\ntype Ann Lee\nanswer Save\nwait 1\nback\nanswer No\nwait 1\nback\nanswer Yes\nwait 1\nshow");

            // No: the signature page opens again, still signed.
            Assert.Matches(@"Discard the signature\?\s+\[Yes\] \[No\]\s+(-- notification.*\s+)*== Payment signature ==\s+\[Sign again\]", output);
            Assert.StartsWith("== Add payment ==", DemoDriver.Last(output));
        }
    }

    public class ReceiptTests
    {
        [Fact]
        public void TheStopsReceiptIsShownAndSavedAfterTheSignature()
        {
            var format = "<ReceiptFormats><ReceiptFormat Id=\"RF1\" Name=\"Delivery receipt\" ReceiptFormatTypeId=\"1\"><Template>PGRpdj57e3N0b3AuU3RvcE5hbWV9fTwvZGl2Pg==</Template></ReceiptFormat></ReceiptFormats>";
            var (output, sent) = DemoDriver.Run(PricedStop.Settings + " printReceiptForStop=\"1\"", PricedStop.Payments
                + "tap Add\nwait 1\ntap None\npick 1\ntype Amount 19.00\ntap Done\nwait 1\ntap Done\nwait 1\ntap Done\nwait 2\n"
                + "sign\ntap Done\nwait 1\ntap Add contact\nwait 1\ntype First name Ann\ntype Last name Lee\ntap Done\nwait 2\nshow\ntap Continue\nwait 2\nshow",
                PricedStop.Extra + format, route: "19696919t2020");

            Assert.Contains("== Receipt ==", output);
            Assert.DoesNotContain("The receipt could not be loaded.", output);
            Assert.Contains("Receipt -- printing using format Delivery receipt", sent);
            Assert.Matches(@"(?m)^2\. Corner Market \| Complete  \[2:Receipt\]", DemoDriver.Last(output));
        }
    }

    public class PalletTests
    {
        [Fact]
        public void APalletShowsItsContentAndBrokenGivesUpItsItems()
        {
            var (output, _) = DemoDriver.Run(PricedStop.Settings, PricedStop.Items + "show\npick 1\nwait 1\nshow\nback\nwait 2\ntap 1:Break pallet\nanswer Yes\nwait 1\nshow", PricedStop.Extra, PricedStop.Pallet, "19696919t2020");

            Assert.Matches(@"(?m)^1\. PAL-1 .*\| Pending  \[1:Break pallet\]", output);
            Assert.Matches(@"== Pallet content ==[^=]*1\. Water 24 pack \| SKU-100 \| Pending", output);
            Assert.Matches(@"(?m)^1\. Water 24 pack [^=]*^2\. Water 24 pack [^=]*^3\. Juice 12 pack", DemoDriver.Last(output));
        }
    }

    public class SplitItemTests
    {
        [Fact]
        public void AScannedSplitItemShowsItsPartsAndItsLoosePartIsDelivered()
        {
            var (output, _) = DemoDriver.Run(PricedStop.Settings, PricedStop.Items + "scan 0100\nwait 1\npick 1\nshow\ntap Service\nwait 2\nshow", PricedStop.Extra, PricedStop.Pallet, "19696919t2020");

            Assert.Matches(@"== Split item ==[^=]*1\. Loose item Pending 0 of 2 accepted\s+2\. PAL-1 Pending 0 of 2 accepted\s+\[Adjust\]\s+\[Select\]\s+\[Service\]", output);
            var last = DemoDriver.Last(output);
            Assert.Matches(@"(?m)^1\. PAL-1 [^=]*^2\. Juice 12 pack", last);
            Assert.DoesNotContain("Water", last);
        }
    }

    public class AddItemsTests
    {
        [Fact]
        public void AnItemAddedWithItsReasonCountsAsDone()
        {
            var extra = PricedStop.Extra.Replace("Name=\"Delivery\"", "Name=\"Delivery\" AddItemEnabled=\"true\"")
                .Replace("</Reasons>", "<Reason Id=\"R8\" ReasonCategoryId=\"24\" Code=\"EXTRA\" Label=\"Extra order\" /></Reasons>");
            var (output, _) = DemoDriver.Run(PricedStop.Settings, PricedStop.Items + "tap Add item\nwait 1\ntap Select a reason\npick 1\n"
                + "type Key SKU-500\ntype Item quantity 3\ntap Add\nwait 1\nshow\ntap Done\nwait 2\nshow", extra, route: "19696919t2020");

            Assert.Contains("1. Unscheduled item | SKU-500 | Complete", output);
            Assert.Contains("1 of 3 items done", DemoDriver.Last(output));
        }
    }

    public class ConfirmLoadTests
    {
        [Fact]
        public void TheStartDepotsLoadIsConfirmedByScansAndSentAndARepeatedScanIsRefusedWithTheBadBeep()
        {
            var (output, sent) = DemoDriver.Run(PricedStop.Settings + " confirmload=\"1\"", PricedStop.DepotDone + "wait 1\nscan 0100\nwait 1\nscan 0100\nscan 0100\nscan 0100\nscan 0100\nanswer OK\nscan 9999\nwait 1\nshow\n"
                + "tap Done\nanswer Yes\nwait 2\nshow", PricedStop.Extra, PricedStop.Barcode, "19696919t2020", trace: true);

            // The water's barcode is expected once for each of its 4 packs.
            Assert.Matches(@"== Confirm load ==[^=]*Scanned\s+4\s+Not recognized\s+1", output);
            // The alert of the fifth scan plays the bad beep, as the unknown barcode does.
            Assert.Contains("0100 was already scanned.", output);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "(?m)^TONE: PropNack").Count);
            Assert.Matches("Cmd=\"304\"[^>]* Successfully=\"4\" Unsuccessfully=\"1\"", sent);
            Assert.Matches(@"(?m)^1\. Central Depot \(Start depot\) \| Complete", DemoDriver.Last(output));
        }
    }

    public class ConfirmMeasureTests
    {
        /// <summary>The juice's planned weight 12.5.</summary>
        static readonly Action<string> Weight = PricedStop.Route("<ItemExpectedPayment Code=\"SKU-200\"", "<Measures><Planned Key=\"WT\" mId=\"M1\" sName=\"Weight\" Value=\"12.5\" /></Measures><ItemExpectedPayment Code=\"SKU-200\"");

        [Fact]
        public void AnItemWithAMeasureIsCompletedWithTheConfirmedValue()
        {
            var (output, _) = DemoDriver.Run(PricedStop.Settings, PricedStop.Items + "tap 2:Complete\nwait 2\nshow\ntype Weight: 13\nwait 2\nshow", PricedStop.Extra, Weight, "19696919t2020");

            Assert.Matches(@"== Confirm measure ==\s+Item\s+Juice 12 pack[^=]*Weight:\s+<: 12\.5>", output);
            Assert.DoesNotContain("MeasureConfirm_", output);
            var last = DemoDriver.Last(output);
            Assert.StartsWith("== Items ==", last);
            Assert.DoesNotContain("Juice", last);
            Assert.Contains("1 of 2 items done", last);
        }

        [Fact]
        public void AMeasureOverTheMaximumIsRefusedWithTheValuesInTheMessage()
        {
            var (output, _) = DemoDriver.Run(PricedStop.Settings, PricedStop.Items + "tap 2:Complete\nwait 2\ntype Weight: 20000\nwait 2\nshow", PricedStop.Extra, Weight, "19696919t2020");

            // The 2020 mode's measure maximum is 10000.
            Assert.Contains("Weight: 20000 is not valid. The value must be below 10000.", output);
            Assert.StartsWith("== Confirm measure ==", DemoDriver.Last(output));
        }
    }

    public class CreditAuthorisationTests
    {
        [Fact]
        public void TheDueTakenOnCreditAsksForTheAuthorisationCodeThatGoesWithTheStop()
        {
            var (output, sent) = DemoDriver.Run(PricedStop.Settings, PricedStop.Payments + "tap Done\nwait 1\nanswer Yes\nwait 2\ntype Auth code 7788\ntap Done\nwait 2\n"
                + "tap Done\nwait 2\n" + PricedStop.Signed.Substring(PricedStop.Signed.IndexOf("sign", StringComparison.Ordinal)), PricedStop.Extra, PricedStop.Route("PaymentRequired=\"true\" />",
                "PaymentRequired=\"true\"><AuthorizedPayments><AuthorizedPayment Type=\"5\" AuthRequired=\"true\" /></AuthorizedPayments></JobExpectedPayment>"), "19696919t2020");

            // Done with money still due asks whether to apply a credit; Yes opens the authorisation page.
            Assert.Matches(@"Money is still due\. Apply a credit for the rest\?\s+\[Yes\] \[No\]", output);
            Assert.Contains("== Credit authorization ==", output);
            Assert.Contains("<StopInvoice CreditAuthNumber=\"7788\">", sent);
            Assert.Matches(@"(?m)^2\. Corner Market \| Complete", DemoDriver.Last(output));
        }
    }

    public class ReceiptPrintTests
    {
        [Fact]
        public void TheStopsReceiptIsHandedToTheInstalledPrintApp()
        {
            var format = "<ReceiptFormats><ReceiptFormat Id=\"RF1\" Name=\"Delivery receipt\" ReceiptFormatTypeId=\"1\"><Template>PGRpdj57e3N0b3AuU3RvcE5hbWV9fTwvZGl2Pg==</Template></ReceiptFormat></ReceiptFormats>";
            var (output, _) = DemoDriver.Run(PricedStop.Settings + " printReceiptForStop=\"1\" mobiPrintCompanyCode=\"ACME\"", PricedStop.Payments + PricedStop.Signed
                + "tap Print\nwait 2\nanswer Yes\nwait 1\nanswer Yes\nwait 2\nshow", PricedStop.Extra + format, PricedStop.Route("CustNo=\"C1001\"", "CustNo=\"C1001\" PrintReceipt=\"true\""),
                "19696919t2020", "<app package=\"com.mobiprintpro.ralbebex.android\" activities=\"android.intent.action.SEND\"/>");

            Assert.Matches(@"\(com\.mobiprintpro\.ralbebex\.android\) android\.intent\.action\.SEND companyCode=ACME .* htmlURL=\S+_final_receipt\.html", output);
            Assert.Matches(@"(?m)^2\. Corner Market \| Complete  \[2:Receipt\]", DemoDriver.Last(output));
        }
    }

    public class AuthorisedSignersTests
    {
        [Fact]
        public void ACompletedStopThatNeedsAnAuthorisedSignerListsOnlyItsAuthorisedContacts()
        {
            var paid = PricedStop.Signed.Substring(0, PricedStop.Signed.IndexOf("sign", StringComparison.Ordinal));
            var (output, _) = DemoDriver.Run(PricedStop.Settings + " authSigners=\"1\"", PricedStop.Payments + paid + "sign\ntap Done\nwait 1\nanswer Yes\nwait 2\npick 2\nwait 2\nshow",
                PricedStop.Extra, PricedStop.Route("<Job Id=\"J1\"", "<Contacts><Contact Id=\"K1\" FName=\"Ann\" LName=\"Lee\" AuthorizationIds=\"C1\" />"
                + "<Contact Id=\"K2\" FName=\"Bob\" LName=\"Ray\" /></Contacts><Job AuthSignerRequired=\"true\" Id=\"J1\""), "19696919t2020");

            Assert.Contains("Complete the stop", output);
            Assert.Matches(@"== Authorised signers ==[\s\S]*\n1\. .*Ann Lee\n(?!2\. )", DemoDriver.Last(output));
            Assert.DoesNotContain("Ray", DemoDriver.Last(output));
        }
    }
}
