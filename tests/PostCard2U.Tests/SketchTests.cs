/*
 * Covers sketching on a photo. After a photo is picked, the user toggles drawing mode, draws
 * strokes on the myInk InkPresenter and can add a message. Create then opens a view page, where
 * Save writes a picture prefixed Draw_. The tests check stroke attributes, saved sizes, undo and
 * redo, panning limits, input checks and clearing.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using PostCard2U.Resources;
using Xunit;

namespace PostCard2U.Tests
{
    public class SketchTests : PhoneTest
    {
        [Fact]
        public void ASketchWithAMessageIsSavedAtTheDefaultSize()
        {
            OpenWithPhoto("btnSignOnPhoto", Landscape);
            Assert.Equal(1280, Find<InkPresenter>("myInk").Width);
            // Each draw command makes one stroke from its points, so two commands give two
            // strokes; the first has three points, red from the settings and a width of 8.
            Run("tap btnSettings", "tap btnRed", "tap btnClose2", "tap btnModeToggle", "draw myInk 10,10 50,50 90,60", "draw myInk 100,100 120,140");
            Assert.Equal(2, Find<InkPresenter>("myInk").Strokes.Count);
            Assert.Equal(Colors.Red, Find<InkPresenter>("myInk").Strokes[0].DrawingAttributes.Color);
            Assert.Equal(8, Find<InkPresenter>("myInk").Strokes[0].DrawingAttributes.Width);
            Assert.Equal(3, Find<InkPresenter>("myInk").Strokes[0].StylusPoints.Count);
            Run("tap btnAddMsg", "type txtMsg Hello there", "type txtSize2 30", "tap btnClose", "tap btnCreate");
            Assert.Equal("/Photo_ViewAndMsg.xaml", phone.PageUri);
            TextBlock message = Find<Canvas>("canvas1").Children.OfType<TextBlock>().First();
            Assert.Equal("Hello there", message.Text);
            Assert.Equal(30, message.FontSize);

            Run("tap btnSave");
            AssertSavedAndNotified("Draw_", "1280x960");
        }

        [Fact]
        public void TheOriginalSizeSavesASmallerPicture()
        {
            OpenWithPhoto("btnSignOnPhoto", Landscape);
            // Ticking chkUserSize clears chkDefaultSize; with it the 640x480 landscape photo is
            // saved at 1024x770 rather than the default 1280x960.
            Run("tap btnModeToggle", "draw myInk 10,10 50,50", "tap btnSettings", "tap chkUserSize", "tap btnClose2");
            Assert.False(Find<CheckBox>("chkDefaultSize").IsChecked);
            Run("tap btnAddMsg", "type txtMsg Hi", "tap btnClose", "tap btnCreate", "tap btnSave");
            Assert.Equal("1024x770", PictureSize(SavedPictures().Single()));
        }

        [Fact]
        public void DrawingUndoRedoPanAndTheChecks()
        {
            OpenWithPhoto("btnSignOnPhoto", Portrait);
            Run("tap btnCreate");
            Assert.Equal(new[] { AppResources.MsgDrawSomething }, phone.Messages);

            // Two clears empty the ink, and two taps of bthReDraw bring both strokes back.
            Run("tap btnModeToggle", "draw myInk 10,10 50,50", "draw myInk 60,60 70,70", "tap btnClear", "tap btnClear");
            Assert.Empty(Find<InkPresenter>("myInk").Strokes);
            Run("tap bthReDraw", "tap bthReDraw");
            Assert.Equal(2, Find<InkPresenter>("myInk").Strokes.Count);

            // A non-numeric line width is reported along with the typed text, and the box falls
            // back to 8.
            Run("type txtSize x");
            Assert.Equal(new[] { AppResources.MsgYouEnterthisForLine + " x" }, phone.Messages);
            Assert.Equal("8", Find<TextBox>("txtSize").Text);

            // With drawing mode toggled off, drags pan the ink instead of adding strokes; a drag
            // far past the edge leaves the offset at -960 and -1280 rather than the raw distance.
            Run("tap btnModeToggle", "draw myInk 500,500 400,450", "draw myInk 0,0 -5000,-5000");
            Assert.Equal(-960, Find<TranslateTransform>("InkTrans").X);
            Assert.Equal(-1280, Find<TranslateTransform>("InkTrans").Y);
            Assert.Equal(2, Find<InkPresenter>("myInk").Strokes.Count);

            Run("tap btnAddMsg", "type txtMsg Hi", "type txtSize2", "tap btnClose", "tap btnCreate");
            Assert.Equal(new[] { AppResources.MsgWordSize }, phone.Messages);
            Assert.Equal("/SignSketchOnPhoto.xaml", phone.PageUri);

            // btnClearAll keeps both strokes after a cancel answer and removes them after ok.
            Run("answer cancel", "tap btnClearAll");
            Assert.Equal(2, Find<InkPresenter>("myInk").Strokes.Count);
            Run("answer ok", "tap btnClearAll");
            Assert.Empty(Find<InkPresenter>("myInk").Strokes);
        }

        [Fact]
        public void TheVariantDrawingPageReachesTheSamePostcard()
        {
            OpenWithPhoto("btnSignOnPhoto", Portrait);
            // Starting the other drawing page directly, with the portrait photo already picked,
            // reaches the same view page and saves an upright 960x1280 picture.
            phone.Start("/DescribeByDrawing1.xaml");
            Run("tap btnColorPanel", "tap btnBlue", "tap btnClose2", "tap ModeToggle", "draw myInk 10,10 40,40", "tap btnSave");
            Assert.Equal("/Photo_ViewAndMsg.xaml", phone.PageUri);
            Assert.Equal(1280, Find<Canvas>("canvas1").Height);
            Run("tap btnSave");
            Assert.Equal("960x1280", PictureSize(SavedPictures().Single()));
        }
    }
}
