/*
 * Checks the photo picker that three menu items lead to. Picking a photo moves on to that item's
 * next page, which reports whether the photo is portrait or landscape. Cancelling keeps the picker
 * open with nothing stored.
 */
using System.Windows.Controls;
using Xunit;

namespace PostCard2U.Tests
{
    public class PickTests : PhoneTest
    {
        [Fact]
        public void PickingAPhotoGoesOnToTheNextPageWithIt()
        {
            phone.Start();
            Run("tap btnOneMsg");
            Assert.Equal("Signature on photo", Find<TextBlock>("txtBlkTitle").Text);
            Run("tap btnSelect", "pick " + Portrait);
            Assert.Equal("/PivotPhotoSelectAndSign.xaml", phone.PageUri);
            Assert.Equal("Portrait", Find<TextBlock>("txtBlkPhotoSize").Text);
        }

        [Fact]
        public void CancellingThePickerStaysOnIt()
        {
            phone.Start();
            // A pick command with no path cancels the picker, so ImageStore.imageStream, which the
            // base constructor sets to null, must still be null.
            Run("tap btnWaterMark", "tap btnSelect", "pick");
            Assert.Equal("/PhotoMsgPicSelect.xaml?TN=Watermark&PN=PivotOnelinePhotoMsg.xaml", phone.PageUri);
            Assert.Null(ImageStore.imageStream);
        }

        [Fact]
        public void TheLongAutographPickerGoesOnToTheSignaturePage()
        {
            phone.Start();
            Run("tap btnLongSig", "tap btnSelect", "pick " + Landscape);
            Assert.Equal("/PhotoAutographLongSelect.xaml", phone.PageUri);
            Assert.Equal("Landscape", Find<TextBlock>("txtBlkPhotoMode").Text);
        }
    }
}
