/*
 * Drives the one-message flow: after a photo is picked, taps and typed values set the colour, font
 * size and angle, Create composes the message on a drawing page, and Save writes a picture
 * prefixed Pcard_. The tests check the composed TextBlock, the saved sizes and the order of
 * Create's input checks. One test also shows that a second drawing page reuses the input left in
 * the app's statics.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using PostCard2U.Resources;
using Xunit;

namespace PostCard2U.Tests
{
    public class SignatureTests : PhoneTest
    {
        [Fact]
        public void ARotatedMessageIsSavedOnThePhoto()
        {
            OpenWithPhoto("btnOneMsg", Landscape);
            Assert.Equal("Create", Find<Button>("btnCreate").Content);
            // btn345 sets the angle that the TextBlock's RotateTransform reports later, and the
            // typed font size is carried to the drawing page as the fz query value.
            Run("tap btnSettings", "tap btnBlue", "tap btnClose", "type txtFontSize 33", "tap btn345", "type txtMsg With love", "tap btnCreate");
            Assert.Equal("/PivotPhotoMsgDraw2.xaml?fz=33", phone.PageUri);
            Assert.Equal("Save", Find<Button>("btnSave").Content);
            TextBlock message = Find<Canvas>("canvas1").Children.OfType<TextBlock>().First();
            Assert.Equal("With love", message.Text);
            Assert.Equal(345, ((RotateTransform)message.RenderTransform).Angle);
            Assert.Equal(Colors.Blue, ((SolidColorBrush)message.Foreground).Color);

            Run("tap btnSave");
            AssertSavedAndNotified("Pcard_", "1000x960");
        }

        [Fact]
        public void APortraitPhotoGivesAnUprightPostcard()
        {
            OpenWithPhoto("btnOneMsg", Portrait);
            Run("tap btnGreen", "type txtFontSize 25", "tap btnzero", "tap btnCreate", "tap btnSave");
            Assert.Equal("720x1280", PictureSize(SavedPictures().Single()));
        }

        [Fact]
        public void CreateChecksItsInputs()
        {
            OpenWithPhoto("btnOneMsg", Landscape);
            Run("type txtFontSize 10", "tap btnCreate");
            // Create reports one problem at a time: first a font size of 10, then an angle of 400,
            // then the missing colour, so fixing one input brings up the next.
            Assert.Equal(new[] { AppResources.MsgWordSizeSuggestion }, phone.Messages);
            Run("type txtFontSize 30", "type txtAngle 400", "tap btnCreate");
            Assert.Equal(new[] { AppResources.MsgWordAngle }, phone.Messages);
            Run("tap btn5", "tap btnCreate");
            Assert.Equal(new[] { AppResources.MsgWordColor }, phone.Messages);
            // After cancel is answered, typing 60 as the font size raises another prompt, and the
            // box is left empty on the same page.
            Run("answer cancel", "type txtFontSize 60");
            Assert.Equal(new[] { AppResources.MsgWantToTry }, phone.Messages);
            Assert.Equal("", Find<TextBox>("txtFontSize").Text);
            Assert.Equal("/PivotPhotoSelectAndSign.xaml", phone.PageUri);
        }

        [Fact]
        public void TheVariantPageComposesTheStoredInput()
        {
            OpenWithPhoto("btnOneMsg", Landscape);
            Run("tap btnRed", "type txtFontSize 30", "tap btn3", "type txtMsg Hi", "tap btnCreate");
            // The font family is set straight on ColorStore, and the drawing page is then started
            // directly, so the Georgia font shows that the page builds the message from stored
            // state.
            ColorStore.m_SelectFontFamily = "Georgia";
            phone.Start("/PivotPhotoMsgDraw.xaml?fz=30");
            Assert.Equal("/PivotPhotoMsgDraw.xaml?fz=30", phone.PageUri);
            TextBlock message = Find<Canvas>("canvas1").Children.OfType<TextBlock>().Single(t => t.Text == "Hi");
            Assert.Equal("Georgia", message.FontFamily.Source);
            Run("tap btnSave");
            Assert.StartsWith("Pcard_", SavedPictures().Single());
        }
    }
}
