/*
 * Runs the long-autograph flow through the command-driven phone. Each test opens a photo, enters
 * settings and ink, and taps Create to reach the drawing page, whose canvas children are then
 * checked. The saved picture is checked after Save. Further tests cover upright output from a
 * portrait photo and the checks Create makes before leaving. They also cover going back to the ink
 * page and the variant pages that start from the input earlier steps left behind.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using PostCard2U.Resources;
using Xunit;

namespace PostCard2U.Tests
{
    public class AutographTests : PhoneTest
    {
        [Fact]
        public void ASignatureIsSavedOnThePhoto()
        {
            OpenWithPhoto("btnLongSig", Landscape);
            Run("tap btnSettings", "tap btnBlue", "tap btnLeft", "tap btnCenter", "type txtMsg Best wishes", "tap btnClose",
                "draw inkPresenter1 10,10 100,50 200,20", "tap btnCreate");
            Assert.Equal("/PhotoAutographDraw.xaml", phone.PageUri);
            Image signature = Find<Canvas>("canvas1").Children.OfType<Image>().Single(i => i.Width == 240);
            Assert.Equal(300, Canvas.GetLeft(signature));
            Assert.Equal(600, ((BitmapSource)signature.Source).PixelWidth);
            Assert.Contains(Find<Canvas>("canvas1").Children.OfType<TextBlock>(), t => t.Text == "Best wishes" && t.FontSize == 33);

            Run("tap btnSave");
            // The stub's SaveJpeg writes a blank white JPEG of the size it is given. So this
            // checks the size the page asks for, not what was drawn.
            AssertSavedAndNotified("Pcard_", "1024x770");
        }

        [Fact]
        public void APortraitPhotoGivesAnUprightPostcard()
        {
            OpenWithPhoto("btnLongSig", Portrait);
            Run("draw inkPresenter1 10,10 30,30", "tap btnCreate", "tap btnSave");
            Assert.Equal("720x1280", PictureSize(SavedPictures().Single()));
        }

        [Fact]
        public void CreateChecksAndBackKeepsOneStrokeADrag()
        {
            OpenWithPhoto("btnLongSig", Landscape);
            Run("tap btnCreate");
            Assert.Equal(new[] { AppResources.MsgAddSignature }, phone.Messages);
            Run("draw inkPresenter1 10,10 30,30", "type txtWordSize 10", "tap btnCreate");
            Assert.Equal(new[] { AppResources.MsgWordSizeSuggestion }, phone.Messages);
            // Back shows the page instance kept in the back stack. The stroke drawn before Create
            // is still there, and the new drag adds a second one, giving 2.
            Run("type txtWordSize 30", "tap btnCreate", "back", "draw inkPresenter1 50,50 60,60");
            Assert.Equal("/PhotoAutographLongSelect.xaml", phone.PageUri);
            Assert.Equal(2, Find<InkPresenter>("inkPresenter1").Strokes.Count);
        }

        [Fact]
        public void TheVariantPagesWorkOnTheStoredInput()
        {
            OpenWithPhoto("btnLongSig", Landscape);
            Run("draw inkPresenter1 10,10 30,30", "tap btnCreate");
            phone.Start("/PivotPhotoAutographDraw.xaml");
            Assert.Equal(800, Find<Canvas>("canvas1").Width);
            Assert.Equal(300, Canvas.GetLeft(Find<Canvas>("canvas1").Children.OfType<Image>().Single(i => i.Width == 121)));

            phone.Start("/PhotoAutographLongSelect2a.xaml");
            Run("tap btnSettings", "tap btnRed", "tap btnRight", "tap btnClose", "type txtFontSize 5", "type txtWordSize 28",
                "draw inkPresenter1 10,10 30,30", "tap btnEnter");
            Assert.Equal("/PhotoAutographDraw.xaml", phone.PageUri);
            Assert.Contains(Find<Canvas>("canvas1").Children.OfType<Image>(), i => i.Width == 240 && Canvas.GetLeft(i) == 40);
        }
    }
}
