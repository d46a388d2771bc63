/*
 * Lets the user draw coloured ink over a photo taken from ImageStore.imageStream. It then renders
 * the ink panel to a JPEG and hands it to the view page through ImageStore, along with an optional
 * text message and font size through ImgMsgStore. OnNavigatedTo loads the picture and gives the
 * image and the ink panel the same size. Touch manipulation events either pan the panel or grow
 * the current stroke, depending on b_DrawMode, which ModeToggle flips. Undo and redo move strokes
 * between the ink panel and _removedStrokes. The colour buttons set g_UserColor, and the two size
 * boxes validate FontSz and FontSz2 before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Windows.Resources;
using System.IO;

namespace PostCard2U
{
    public partial class DescribeByDrawing1 : PhoneApplicationPage
    {
        /// <summary>
        /// Incoming photo stream; its null check decides whether the page loads or goes back to the
        /// main page.
        /// </summary>
        Stream g_strm;
        /// <summary>
        /// True in draw mode, where manipulation events add ink points; false in pan mode, where
        /// they move the ink panel.
        /// </summary>
        bool b_DrawMode;
        /// <summary>
        /// Stroke being drawn right now; it is created on ManipulationStarted and extended by each
        /// ManipulationDelta.
        /// </summary>
        Stroke oneStroke;
        /// <summary>
        /// Running finger position for the current stroke. Touch deltas are relative, so each one
        /// is added to this point rather than used directly.
        /// </summary>
        StylusPoint LastPoint;

        /// <summary>
        /// Colour copied into each new stroke. Navigation sets it to White, and the colour buttons
        /// change it.
        /// </summary>
        Color g_UserColor;
        /// <summary>
        /// Pixel size of the loaded photo, used only to choose between the landscape and portrait
        /// panel sizes.
        /// </summary>
        int intW;
        int intH;

        /// <summary>
        /// Stroke width and height in pixels, accepted from txtSize after validation: 1 to 50
        /// freely, above 50 only if the user confirms.
        /// </summary>
        int FontSz;
        /// <summary>
        /// Message font size parsed from txtSize2, which btnAnyNo_Click applies to txtMsg.
        /// </summary>
        int FontSz2;
        /// <summary>
        /// Controls whether saving is allowed. It is set when a stroke starts and reset only by
        /// Clear All.
        /// </summary>
        bool HasSomethingBeenDrawn = false;

        /// <summary>
        /// Strokes removed by undo, newest on top, so redo brings them back in the reverse order of
        /// removal.
        /// </summary>
        private Stack<Stroke> _removedStrokes = new Stack<Stroke>();

        public DescribeByDrawing1()
        {
            InitializeComponent();


        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            try
            {
                g_strm = ImageStore.imageStream;

                // A missing photo leaves nothing to draw on, so the else branch returns to the
                // main page.
                if (g_strm != null)
                {
                    // UI state is reset every time the page is shown: pan mode, white ink and the
                    // default size option.
                    ModeToggle.Content = "Pan Mode";
                    txtColor.Text = "White";
                    g_UserColor = Colors.White;

                    b_DrawMode = false;
                    chkDefaultSize.IsChecked = true;
                    chkUserSize.IsChecked = false;
                    BitmapImage bimg = new BitmapImage();
                    bimg.SetSource(ImageStore.imageStream);
                    intW = bimg.PixelWidth;
                    intH = bimg.PixelHeight;
                    // need to make sure the picture is big enough for the draw panel /same size
                    if (intW > intH)
                    {
                        // Landscape photos, for example 3264 x 2448, get a 1280 x 960 image and
                        // ink panel. The two share one size so strokes line up with the picture,
                        // and the saved JPEG takes that size.
                        imagePassIn.Source = bimg;
                        imagePassIn.Width = 1280;
                        imagePassIn.Height = 960;
                        myInk.Width = 1280;
                        myInk.Height = 960;
                    }
                    else if (intW < intH)
                    {
                        // Portrait photos, for example 2448 x 3264, get a 960 x 1280 image and ink
                        // panel.
                        imagePassIn.Source = bimg;
                        imagePassIn.Width = 960;
                        imagePassIn.Height = 1280;
                        myInk.Width = 960;
                        myInk.Height = 1280;

                    }
                    else // equal width and height
                    {
                        // Square photos use the landscape panel size.
                        imagePassIn.Source = bimg;
                        imagePassIn.Width = 1280;
                        imagePassIn.Height = 960;
                        myInk.Width = 1280;
                        myInk.Height = 960;

                    }



                }
                else
                {
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));

                }
            }
            catch (Exception ed)
            {

                // Any failure while loading, such as a stream that SetSource cannot decode, sends
                // the user back to the main page.
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));

            }
        }


 

        private void myInk_ManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
            try
            {
                // In pan mode the start of a touch adds nothing; ManipulationDelta does the
                // panning.
                if (b_DrawMode)
                {
                    // An empty colour label blocks drawing. Navigation sets it to White, so this
                    // check normally passes.
                    if (txtColor.Text != string.Empty)
                    {
                        // Add new stroke and wait for it to grow with manipulation movements
                        oneStroke = new Stroke();
                        oneStroke.DrawingAttributes.Width = FontSz; // change according to user selection
                        oneStroke.DrawingAttributes.Height = FontSz;
                        oneStroke.DrawingAttributes.Color = g_UserColor;
                        // The stroke begins at the touch origin, and ManipulationDelta builds
                        // every later point from this one.
                        LastPoint = new StylusPoint(e.ManipulationOrigin.X, e.ManipulationOrigin.Y);
                        oneStroke.StylusPoints.Add(LastPoint);
                        // Adding the stroke to the panel right away makes it visible at once and
                        // lets it grow on screen as points are appended.
                        myInk.Strokes.Add(oneStroke);
                        HasSomethingBeenDrawn = true;
                    }
                    else
                    {
                        MessageBox.Show("Please select a color for drawing first.");
                    }
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }
        }

        /// <summary>
        /// Nothing is needed when a touch ends: the stroke is already in myInk.Strokes, and the
        /// next touch starts a new stroke.
        /// </summary>
        private void myInk_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            // do nothing

        }

        private void myInk_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            try
            {
                if (b_DrawMode)
                {
                    if (txtColor.Text != string.Empty)
                    {
                        // Example: origin (100, 50) followed by deltas (5, 0) and (3, 2) gives
                        // points (105, 50) and (108, 52). StylusPoint is a struct, so each Add
                        // stores the current value while LastPoint keeps moving.
                        LastPoint.X += e.DeltaManipulation.Translation.X;
                        LastPoint.Y += e.DeltaManipulation.Translation.Y;
                        oneStroke.StylusPoints.Add(LastPoint);
                    }
                    else
                    {
                        MessageBox.Show("Please select a color first.");
                    }
                }
                else
                {
                    // Pan mode moves the whole ink panel through its translate transform by the
                    // touch delta.
                    InkTrans.X += e.DeltaManipulation.Translation.X;
                    InkTrans.Y += e.DeltaManipulation.Translation.Y;

                    // Keeps the panel covering the view. With a 480-wide grid and a 1280-wide
                    // panel, X stays between -800 and 0, so no edge of the panel moves inside the
                    // visible area. Y is clamped the same way.
                    if (InkTrans.X < ContentGrid.ActualWidth - myInk.Width)
                        InkTrans.X = ContentGrid.ActualWidth - myInk.Width;
                    else if (InkTrans.X > 0) InkTrans.X = 0;
                    if (InkTrans.Y < ContentGrid.ActualHeight - myInk.Height)
                        InkTrans.Y = ContentGrid.ActualHeight - myInk.Height;
                    else if (InkTrans.Y > 0) InkTrans.Y = 0;
                }

            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }
        }

        private void ModeToggle_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The button's caption holds the current mode. Comparing it decides which way to
                // flip, and b_DrawMode follows the new caption.
                if ("Pan Mode" == ModeToggle.Content.ToString())
                {
                    ModeToggle.Content = "Draw Mode";
                    b_DrawMode = true;
                }
                else
                {
                    ModeToggle.Content = "Pan Mode";
                    b_DrawMode = false;
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Undo takes the most recently added stroke off the panel.
                if (myInk.Strokes != null && myInk.Strokes.Count > 0)
                {
                    // The stroke is pushed before it is removed, so btnReDraw_Click can add the
                    // same object back later.
                    _removedStrokes.Push(myInk.Strokes.Last());
                    myInk.Strokes.RemoveAt(myInk.Strokes.Count - 1);
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Drawing error. Start it again.");
            }
        }

        private void btnReDraw_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Redo re-adds the most recently undone stroke at the end of the collection, so it
                // draws on top again.
                if (_removedStrokes != null && _removedStrokes.Count > 0)
                {
                    myInk.Strokes.Add(_removedStrokes.Pop());
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Drawing error. Start it again.");
            }

        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {  //delete all
                MessageBoxResult answer = MessageBox.Show("Do you want to clear all?", "Drawing", MessageBoxButton.OKCancel);
                if (answer == MessageBoxResult.OK)
                {
                    // _removedStrokes is not emptied here, so strokes undone before Clear All can
                    // still be restored with redo.
                    myInk.Strokes.Clear();
                    HasSomethingBeenDrawn = false;
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Clear All error. Try it again.  " + ed.Message);
            }
        }
    
        /// <summary>
        /// Returns true only when int.Parse accepts the whole text as an integer. Input such as
        /// "3.5", "abc" or "99999999999" (beyond int range) throws, so the method returns false.
        /// </summary>
        public bool IsNumeric(string s)
        {
            try
            {
                int.Parse(s);
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void txtSize_TextChanged(object sender, TextChangedEventArgs e) // for line thickness
        {
            try
            {
                // Empty text returns early, which also lets the resets to "" below re-enter this
                // handler without side effects.
                if (txtSize.Text == string.Empty)
                {
                    return;
                }
                if (!IsNumeric(txtSize.Text))
                {

                    MessageBox.Show("Please enter number for line thickness for drawing.");
                    txtSize.Text = "";
                }
                else
                {
                    // The previous size is kept so that rejected input leaves the stroke size
                    // unchanged.
                    int lastSz = FontSz;
                    FontSz = int.Parse(txtSize.Text);

                    // Example: "0" or "-3" is rejected and FontSz reverts. "60" prompts the user:
                    // Cancel reverts, OK keeps 60.
                    if (FontSz <= 0)
                    {
                        MessageBox.Show("Please enter number greater than 0 for line Size.");
                        FontSz = lastSz;
                        txtSize.Text = "";
                    }
                    else if (FontSz > 50)
                    {
                        MessageBoxResult answer = MessageBox.Show("The Line looks too big. " + txtSize.Text + "  See result first to decide. Do you want to use it anyway?", "Line Size", MessageBoxButton.OKCancel);
                        if (answer == MessageBoxResult.OK)
                        {
                            txtSize.Text = FontSz.ToString();

                        }
                        else
                        {
                            FontSz = lastSz;
                            txtSize.Text = "";
                        }

                    }

                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Changing Line Thickness error. Try again. " + ed.Message);
            }
        }

        private void btnColorPanel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the colour popup. btnClose2_Click or the back key closes it.
                ContextMenuPopup.IsOpen = true;
            }
             catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }

        }


        private void btnClose2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = false;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }
        }

        private void btnBlue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The popup label and the page label are both updated along with g_UserColor.
                // Strokes already drawn keep their colour, because ManipulationStarted copies the
                // colour into each new stroke.
                txtBlkColor.Text = "Blue";
                txtColor.Text = "Blue";
                g_UserColor = Colors.Blue;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnGreen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Green";
                txtColor.Text = "Green";
                g_UserColor = Colors.Green;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnOrange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Orange";
                txtColor.Text = "Orange";
                g_UserColor = Colors.Orange;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnGray_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Gray";
                txtColor.Text = "Gray";
                g_UserColor = Colors.Gray;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnBlack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Black";
                txtColor.Text = "Black";
                g_UserColor = Colors.Black;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnBrown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Brown";
                txtColor.Text = "Brown";
                g_UserColor = Colors.Brown;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnMagenta_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Magenta";
                txtColor.Text = "Magenta";
                g_UserColor = Colors.Magenta;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnRed_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Red";
                txtColor.Text = "Red";
                g_UserColor = Colors.Red;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnWhite_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // White is also the colour set when the page is navigated to.
                txtBlkColor.Text = "White";
                txtColor.Text = "White";
                g_UserColor = Colors.White;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Popup error :" + ed.Message);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Saving needs a stroke drawn since page load or the last Clear All; undo does not
                // reset this flag.
                if (HasSomethingBeenDrawn == true)
                {
                    MessageBoxResult answer = MessageBox.Show("Do you want to save this Photo Message?", "Photo", MessageBoxButton.OKCancel);
                    if (answer == MessageBoxResult.OK)
                    {

                        // Both branches store the same message and font size text and differ only
                        // in the m_WhatSize value, "Default" or "NonDefault".
                        if (chkDefaultSize.IsChecked == true)
                        {
                            ImgMsgStore.m_WhatSize = "Default";
                            ImgMsgStore.m_EnterMsg = txtMsg.Text;
                            ImgMsgStore.m_WordFontSize = txtSize2.Text;
                            // ConvertToImg must run before Navigate so ImageStore.image2Stream
                            // holds the rendered drawing. It catches its own errors, so navigation
                            // still happens if conversion fails.
                            ConvertToImg();
                            NavigationService.Navigate(new Uri("/Photo_ViewAndMsg.xaml", UriKind.Relative));

                        }
                        else
                        {
                            ImgMsgStore.m_WhatSize = "NonDefault";
                            ImgMsgStore.m_EnterMsg = txtMsg.Text;
                            ImgMsgStore.m_WordFontSize = txtSize2.Text;
                            ConvertToImg();
                            NavigationService.Navigate(new Uri("/Photo_ViewAndMsg.xaml", UriKind.Relative));


                        }

                    }
                }
                else
                {
                    MessageBox.Show("Please draw something first before saving it.");
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show(" saving photo error :" + ed.Message);
            }
        }

        private void ConvertToImg() // use the ink panel itself for converting to picture
        {

            try
            {
                // The panel's assigned size, 1280 x 960 or 960 x 1280, becomes the JPEG's pixel
                // size.
                int w = (int)myInk.Width;
                int h = (int)myInk.Height;
                // Renders the ink panel's visual into a bitmap, so the output comes from what the
                // panel shows rather than from the original photo stream.
                WriteableBitmap wr = new WriteableBitmap(myInk, null);
                MemoryStream ms2 = new MemoryStream();

                // Encodes with orientation 0 and quality 100, and the resulting stream is shared
                // through ImageStore for the next page.
                wr.SaveJpeg(ms2, w, h, 0, 100);
                ImageStore.image2Stream = ms2;

    }
            catch (Exception ed)
            {
                MessageBox.Show("Conversion error. Try again.  " + ed.Message);
            }

        }

        private void btnAddMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the message panel, where txtMsg, txtSize2 and btnAnyNo are used;
                // btnClose_Click or the back key closes it.
                ContextMsgMenu.IsOpen = true;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMsgMenu.IsOpen = false;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }

        }

        /// <summary>
        /// Same integer test as IsNumeric: true only if int.Parse succeeds.
        /// </summary>
        public bool IsNumeric2(string s)
        {
            try
            {
                int.Parse(s);
            }
            catch
            {
                return false;
            }
            return true;
        }


        private void btnAnyNo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // FontSz2 holds the last parsed value. It is applied only while txtSize2 is
                // non-empty, because rejected entries clear the box.
                if (txtSize2.Text != string.Empty)
                {
                    txtMsg.FontSize = FontSz2;
                    txtSize2.Text = FontSz2.ToString();
                }
                else
                {
                    MessageBox.Show("Please enter a number for font size.");
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. Error :" + ed.Message);
            }

        }


        public bool IsNumber(string s)
        {
            try
            {
                int.Parse(s);
            }
            catch
            {
                return false;
            }
            return true;
        }

       

        private void txtSize2_TextChanged(object sender, TextChangedEventArgs e) // for char size
        {
            try
            {
                if (txtSize2.Text == string.Empty)
                {
                    return;
                }
                if (!IsNumber(txtSize2.Text))
                {

                    MessageBox.Show("You entered  " + txtSize2.Text + "     Please enter number for font size.");
                    txtSize2.Text = "";
                }
                else
                {

                    // Unlike txtSize, a rejected value is not reverted here. FontSz2 keeps the
                    // parsed number while the box is cleared, and btnAnyNo_Click then declines to
                    // apply it because the box is empty.
                    FontSz2 = int.Parse(txtSize2.Text);

                    if (FontSz2 <= 0)
                    {
                        MessageBox.Show("Please enter number greater than 0 for FontSize.");
                        txtSize2.Text = "";
                    }
                    else if (FontSz2 > 50)
                    {
                        MessageBoxResult answer = MessageBox.Show("The FontSize looks too big. " + txtSize2.Text + "  See result first to decide. Do you want to use it anyway?", "Font Size", MessageBoxButton.OKCancel);
                        if (answer == MessageBoxResult.OK)
                        {
                            txtSize2.Text = FontSz2.ToString();

                        }
                        else
                        {
                            txtSize2.Text = "";
                        }

                    }

                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Changing FontSize error. Try Again. " + ed.Message);
            }
        }

        private void txtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                int intLen = txtMsg.Text.Length;
                // Shows the live length of the message, counting every character including spaces.
                txtBlkCounter.Text = "Total characters entered: " + intLen.ToString();
            }
            catch (Exception ed)
            {
                MessageBox.Show("Enter msg error :" + ed.Message);
            }

        }

        /// <summary>
        /// Checking either box unchecks the other. Unchecking one does not check the other, so both
        /// can end up unchecked, and btnSave_Click then takes the "NonDefault" branch.
        /// </summary>
        private void chkDefaultSize_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                chkUserSize.IsChecked = false;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }

        }

        private void chkUserSize_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                chkDefaultSize.IsChecked = false;
            }
            catch (Exception ed)
            {
                MessageBox.Show("Try it again. error :" + ed.Message);
            }
        }
        #region Hardware BackButtonHandle
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                base.OnBackKeyPress(e);

                // A back press first closes any open popup and stays on the page; back navigation
                // proceeds only when both popups are closed.
                bool menuOpen = this.ContextMenuPopup.IsOpen == true;
                bool menu2Open = this.ContextMsgMenu.IsOpen == true;
                if (menuOpen || menu2Open)
                {
                    e.Cancel = true;
                    this.ContextMenuPopup.IsOpen = false;
                    this.ContextMsgMenu.IsOpen = false;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Please try again.");
            }

        }
        #endregion
    }
}
