/*
 * Code-behind for a page with handlers wired for colour buttons, font buttons, a close button, a
 * white button and medium or large size checks. Only the constructor does any work, loading the
 * page's markup through InitializeComponent. Every handler body is empty, so no click or check
 * reads its sender, changes the page, or touches the shared ColorStore settings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using PostCard2U.Resources;

namespace PostCard2U
{
 public partial class Test5_MultilineMsg : PhoneApplicationPage
 {
  public Test5_MultilineMsg()
  {
   InitializeComponent();
  }

  /// <summary>
  /// Like each colour handler below, this one does nothing when clicked, so the selected colour
  /// stays as it was.
  /// </summary>
  private void btnBlue_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnGreen_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnOrange_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnGray_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnClose_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnBlack_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnBrown_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnMagenta_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnRed_Click(object sender, RoutedEventArgs e)
  {
  }

  /// <summary>
  /// The font handlers are empty too, so the stored font family is not changed from this page.
  /// </summary>
  private void btnArial_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnSegoeWP_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnSegoeWPBold_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnVerdana_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnCalibri_Click(object sender, RoutedEventArgs e)
  {
  }
  private void btnComicSansMS_Click(object sender, RoutedEventArgs e)
  {
  }

  private void btnWhite_Click(object sender, RoutedEventArgs e)
  {
  }
  /// <summary>
  /// Checking either size box runs an empty handler, so the message font size stays unchanged.
  /// </summary>
  private void chkMedium_Checked(object sender, RoutedEventArgs e)
  {
  }
  private void chkLarge_Checked(object sender, RoutedEventArgs e)
  {
  }
 }
}
