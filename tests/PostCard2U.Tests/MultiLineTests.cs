/*
 * Checks the multi-line message flow. It covers the select page's starting colour label, its input
 * checks, and the fz value carried to PhotoMsgDraw.xaml. It also checks the text and colour of the
 * drawn message, and the size of the saved picture for landscape and portrait photos, including on
 * the variant draw page.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using PostCard2U.Resources;
using Xunit;

namespace PostCard2U.Tests
{
    public class MultiLineTests : PhoneTest
    {
        [Fact]
        public void AMultiLineMessageIsSavedOnThePhoto()
        {
            OpenWithPhoto("btnMultiMsg", Landscape);
            // Gray only holds when the UI culture is neither ja-JP nor zh-CN, since Loaded picks
            // the label from App.LanCode.
            Assert.Equal("Gray", Find<TextBox>("txtColor").Text);
            Run(@"type txtMsg Dear friend,\nsee you soon", "type txtFontSize 30", "tap btnBlue", "tap btnCreate2");
            Assert.Equal("/PhotoMsgDraw.xaml?fz=30", phone.PageUri);
            TextBlock message = Find<Canvas>("canvas1").Children.OfType<TextBlock>().First();
            Assert.Equal("Dear friend,\nsee you soon", message.Text);
            Assert.Equal(Colors.Blue, ((SolidColorBrush)message.Foreground).Color);

            Run("tap btnSave");
            AssertSavedAndNotified("Pcard_", "1024x770");
        }

        [Fact]
        public void APortraitPhotoGivesAnUprightPostcard()
        {
            OpenWithPhoto("btnMultiMsg", Portrait);
            Run("type txtMsg Hi", "tap btnCreate2", "tap btnSave");
            Assert.Equal("720x1280", PictureSize(SavedPictures().Single()));
        }

        [Fact]
        public void CreateChecksItsInputs()
        {
            OpenWithPhoto("btnMultiMsg", Landscape);
            Run("type txtFontSize 10", "tap btnCreate2");
            Assert.Equal(new[] { AppResources.MsgWordSizeSuggestion }, phone.Messages);
            // abc fails int.Parse inside IsNumeric, so the word-size message comes before any
            // range check.
            Run("type txtFontSize abc", "tap btnCreate2");
            Assert.Equal(new[] { AppResources.MsgWordSize }, phone.Messages);
            // The length check is strictly greater than 100, so 101 characters are refused while
            // the 100 typed next pass and navigate with fz=30.
            Run("type txtFontSize 30", "type txtMsg " + new string('a', 101), "tap btnCreate2");
            Assert.Equal(new[] { AppResources.MsgCharExceedLimit }, phone.Messages);
            Run("type txtMsg " + new string('a', 100), "tap btnCreate2");
            Assert.Equal("/PhotoMsgDraw.xaml?fz=30", phone.PageUri);
        }

        [Fact]
        public void WithoutAPhotoThePageGoesBackToTheMenu()
        {
            phone.Start("/PhotoMsgSelect.xaml");
            // Loaded finds no photo in ImageStore here and navigates to MainPage.xaml.
            Assert.Equal("/MainPage.xaml", phone.PageUri);
        }

        [Fact]
        public void TheVariantPageSavesTheStoredInputToo()
        {
            OpenWithPhoto("btnMultiMsg", Portrait);
            Run("type txtMsg Hi", "tap btnCreate2");
            phone.Start("/PhotoMsgDraw2.xaml?fz=26");
            Run("tap btnSave");
            Assert.Equal("720x1280", PictureSize(SavedPictures().Single()));
        }
    }
}
