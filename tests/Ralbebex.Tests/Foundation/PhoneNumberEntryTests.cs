using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Xamarin.Forms;
using Xunit;

namespace Ralbebex.Tests.Foundation
{
    [Collection("Resolver")]
    public class PhoneNumberEntryTests
    {
        [Fact]
        public void FormatsAsTypedAndGivesTheNumberWhenValidForTheRegion()
        {
            FormsTestPlatform.Init();
            var entry = new PhoneNumberEntry { CountryCode = "US" };

            entry.Text = "6502530000";
            Assert.Equal("(650) 253-0000", entry.Text);
            Assert.Equal("+16502530000", entry.PhoneNumber);
            Assert.Equal("+1 650-253-0000", entry.FormattedPhoneNumber);
            Assert.Equal(Color.Default, entry.TextColor);

            entry.Text = "650253";
            Assert.Equal("650-253", entry.Text);
            Assert.Equal("", entry.PhoneNumber);
            Assert.Equal(Color.Red, entry.TextColor);
        }
    }
}
