/*
 * Checks the menu the app starts on, the about page's texts, and that each page in the app's
 * assembly opens without error.
 */
using System.Linq;
using System.Windows.Controls;
using Xunit;

namespace PostCard2U.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void TheAppStartsOnItsMenu()
        {
            // Start returns what the phone shows, here only the page line for the main menu.
            Assert.Equal("page: /MainPage.xaml\n", phone.Start());
            Assert.Equal("Watermark", Find<TextBlock>("txtBlkWaterMark").Text);
        }

        [Fact]
        public void TheAboutPageShowsItsTexts()
        {
            phone.Start();
            Run("tap btnAbtUs");
            Assert.Equal("/ContactUs.xaml", phone.PageUri);
            Assert.Equal("Post-card 2 U", Find<TextBlock>("ApplicationTitle").Text);
            Assert.Equal("Contact", Find<TextBlock>("BlkPTContactUs").Text);
            Assert.Equal("Your Contact Details:", Find<TextBlock>("txtBlkCtcUs").Text);
            Assert.Equal("Send Photo Autograph to:", Find<TextBlock>("txtBlkCtcThankU").Text);
        }

        [Fact]
        public void EveryPageOpensByItsUri()
        {
            // The pages come from the assembly's manifest resource names ending in .xaml, leaving
            // out App.xaml, so a new page is covered without editing this test.
            string[] pages = typeof(App).Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml") && n != "App.xaml").ToArray();
            foreach (string page in pages)
            {
                string shown = phone.Start("/" + page);
                Assert.DoesNotContain("error:", shown);
            }
        }
    }
}
