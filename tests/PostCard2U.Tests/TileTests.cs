/*
 * Pins tiles from the quick access menu and checks what each tile holds and which page it starts
 * the app on.
 */
using System.Globalization;
using System.Windows.Controls;
using PostCard2U.Resources;
using Xunit;

namespace PostCard2U.Tests
{
    public class TileTests : PhoneTest
    {
        [Fact]
        public void PinnedTilesStartTheAppAtTheirPages()
        {
            phone.Start();
            Run("tap btnQuickAccess", "tap btnAutograph", "tap btnSignature");
            // The tiles command lists each pinned tile as its number and four bar-separated
            // fields, the last being the page it opens, followed by the current page line.
            Assert.Equal("1: Autograph | Quick Access | Photo Autograph | /PhotoMsgPicSelect.xaml?TN=Autograph&PN=SignSketchOnPhoto.xaml\n"
                + "2: Signature | Quick Access | Signature | /PhotoAutographLongSelectPic.xaml\n"
                + "page: /QuickAccessMenu.xaml\n", Run("tiles"));

            // Starting from a tile opens its picker page, and picking a photo continues to that
            // flow's next page, as if it had been reached from the menu.
            Run("tile 1");
            Assert.Equal("Autograph", Find<TextBlock>("txtBlkTitle").Text);
            Run("tap btnSelect", "pick " + Landscape);
            Assert.Equal("/SignSketchOnPhoto.xaml", phone.PageUri);

            Run("tile 2", "tap btnSelect", "pick " + Portrait);
            Assert.Equal("/PhotoAutographLongSelect.xaml", phone.PageUri);
        }

        [Fact]
        public void ASecondPinIsRefusedAndJapaneseTilesHaveJapaneseTexts()
        {
            // The UI culture is set before Start, so the tile's texts come from Japanese
            // resources; pinning the same tile twice shows the already-created message.
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            phone.Start();
            Run("tap btnQuickAccess", "tap btnAutograph", "tap btnAutograph");
            Assert.Equal(new[] { AppResources.LiveTileServiceCreated }, phone.Messages);
            Assert.StartsWith("1: 写真の署名 |  クイックコネクト | 写真の自筆 | /PhotoMsgPicSelect.xaml?TN=写真の上にサインするやスケッチする&", Run("tiles"));
        }
    }
}
