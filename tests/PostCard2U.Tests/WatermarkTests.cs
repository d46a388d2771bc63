/*
 * Covers the watermark flow: after a photo is picked, the user chooses a size, colour, position
 * and message, Create opens a drawing page and Save writes a picture prefixed WM_. The tests check
 * the placed TextBlock, saved sizes, Create's input checks and the save prompt.
 */
using System.Linq;
using System.Windows.Controls;
using PostCard2U.Resources;
using Xunit;

namespace PostCard2U.Tests
{
    public class WatermarkTests : PhoneTest
    {
        [Fact]
        public void AWatermarkedPhotoIsSavedAtTheChosenSize()
        {
            OpenWithPhoto("btnWaterMark", Landscape);
            Run("tap btnSettings", "tap chkLarge", "tap btnBlue", "tap btnClose", "tap btnBR", "type txtMsg Greetings", "type txtFontSize 30", "tap btnCreate");
            Assert.Equal("/PhotoWaterMarkMsgDraw2.xaml?fz=30", phone.PageUri);
            TextBlock message = Find<Canvas>("canvas1").Children.OfType<TextBlock>().First();
            Assert.Equal("Greetings", message.Text);
            Assert.Equal(512, Canvas.GetLeft(message));
            Assert.Equal("Blue", ((System.Windows.Media.SolidColorBrush)message.Foreground).Color.ToString());

            Run("tap btnSave");
            AssertSavedAndNotified("WM_", "1024x770");
            // Going back from the notification page returns to the main menu, not to the drawing
            // page.
            Run("back");
            Assert.Equal("/MainPage.xaml", phone.PageUri);
        }

        [Fact]
        public void APortraitPhotoOfMediumSizeIsSavedUpright()
        {
            OpenWithPhoto("btnWaterMark", Portrait);
            Run("tap chkMedium", "tap btnTL", "tap btnCreate", "tap btnSave");
            Assert.Equal("480x800", PictureSize(SavedPictures().Single()));
        }

        [Fact]
        public void CreateChecksItsInputs()
        {
            OpenWithPhoto("btnWaterMark", Landscape);
            Run("tap btnCreate");
            // Create checks the position before the size, and the size before the font size; a
            // non-number typed as the font size is reported with its text and the box is reset to
            // 26.
            Assert.Equal(new[] { AppResources.MsgSelectionPosition }, phone.Messages);
            Run("tap btnCenter", "tap btnCreate");
            Assert.Equal(new[] { AppResources.MsgSelectPhotoSize }, phone.Messages);
            Run("tap chkLarge", "type txtFontSize 10", "tap btnCreate");
            Assert.Equal(new[] { AppResources.MsgWordSizeSuggestion }, phone.Messages);
            Run("type txtFontSize abc");
            Assert.Equal(new[] { AppResources.MsgYouEnterthis + " abc" }, phone.Messages);
            Assert.Equal("26", Find<TextBox>("txtFontSize").Text);
            Assert.Equal("/PivotOnelinePhotoMsg.xaml", phone.PageUri);
        }

        [Fact]
        public void CancellingTheSaveQuestionSavesNothing()
        {
            OpenWithPhoto("btnWaterMark", Landscape);
            // With cancel answered before Save, nothing is written and the drawing page stays open
            // with the untouched font size of 26.
            Run("tap chkLarge", "tap btnTC", "tap btnCreate", "answer cancel", "tap btnSave");
            Assert.Empty(SavedPictures());
            Assert.Equal("/PhotoWaterMarkMsgDraw2.xaml?fz=26", phone.PageUri);
        }

        [Fact]
        public void TheVariantPageSavesTheStoredInputToo()
        {
            OpenWithPhoto("btnWaterMark", Landscape);
            Run("tap chkMedium", "tap btnBL", "tap btnCreate");
            // Opening the other drawing page right after Create shows that it also saves from the
            // stored input, here 800x480 for the medium landscape photo.
            phone.Start("/PhotoWaterMarkMsgDraw.xaml?fz=26");
            Run("tap btnSave");
            Assert.Equal("800x480", PictureSize(SavedPictures().Single()));
            Assert.StartsWith("/PhotoNotificationMsgDraw.xaml?fn=WM_", phone.PageUri);
        }
    }
}
