/*
 * Lets the user draw ink strokes on an InkPresenter with a chosen color and line thickness, then
 * hands the result and the chosen settings to the next page. On load, the shared
 * ImageStore.imageStream is decoded only to read the photo's pixel size, which sets an orientation
 * label and later selects a position table. Mouse down, move and up build one Stroke at a time in
 * _currentStroke, and btnClear_Click and btnRedo_Click move strokes between the presenter and the
 * _removedStrokes stack. The settings popup fills the txtColor, txtFontSize and txtPosition text
 * fields and g_UserColor, and closing it captures the message text. On Enter, the inputs are
 * validated, DoSettings writes color, message, word size and position into ColorStore,
 * ConvertToImg renders the strokes to a JPEG in ImageStore.image2Stream, and the page navigates to
 * PhotoAutographDraw, which runs in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;
using System.Windows.Input;

using System.Windows.Media.Imaging;
using System.Windows.Navigation;

namespace PostCard2U
{
    public partial class PhotoAutographLongSelect2a : PhoneApplicationPage
    {
        /// <summary>
        /// Pixel size of the shared photo, set in the Loaded handler; DoPositionSetting compares
        /// the two, so until Loaded succeeds both are 0 and the equal-size branch applies.
        /// </summary>
        int IntWidth, IntHeight;
        /// <summary>
        /// Color given to each new stroke; changing it does not recolor strokes already drawn.
        /// </summary>
        Color g_UserColor;
        /// <summary>
        /// FontSz is the stroke width and height, parsed again from txtFontSize on every mouse
        /// down; strPhotoMsg is set only when the settings popup is closed by btnClose_Click, so it
        /// stays null until then.
        /// </summary>
        int FontSz; string strPhotoMsg;

        public PhotoAutographLongSelect2a()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SupportedOrientations = SupportedPageOrientation.Portrait;
                // The decoded bitmap is used only for its dimensions and is not displayed here; if
                // the stream is missing or unreadable, the catch sends the user back to MainPage.
                BitmapImage imgSource = new BitmapImage();
                imgSource.SetSource(ImageStore.imageStream);
                IntWidth = imgSource.PixelWidth;
                IntHeight = imgSource.PixelHeight;

                // Example: 800x600 gives Landscape, 600x800 gives Portrait, and a square 600x600
                // also gives Landscape, matching DoPositionSetting, where the equal case uses the
                // landscape values.
                if (IntWidth > IntHeight) { txtBlkPhotoSize.Text = "Landscape"; }
                else if (IntWidth < IntHeight) { txtBlkPhotoSize.Text = "Portrait"; }
                else  { txtBlkPhotoSize.Text = "Landscape"; }

                //sign on pic
                inkPresenter1.MouseMove -= inkPresenter1_MouseMove;
                // Loaded can fire again when the page is shown again, so each handler is removed
                // before being added, keeping exactly one subscription per event and stopping a
                // single move from adding duplicate points.
                inkPresenter1.MouseLeftButtonDown -= inkPresenter1_MouseLeftButtonDown;
                inkPresenter1.MouseLeftButtonUp -= inkPresenter1_MouseLeftButtonUp;
                inkPresenter1.MouseMove +=inkPresenter1_MouseMove;
                inkPresenter1.MouseLeftButtonDown+=inkPresenter1_MouseLeftButtonDown;
                inkPresenter1.MouseLeftButtonUp+=inkPresenter1_MouseLeftButtonUp;
            }
            catch (Exception)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        private void inkPresenter1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clearing the current stroke makes later MouseMove events do nothing until the
                // next mouse down starts a new stroke.
                _currentStroke = null;
            }
            catch (Exception )
            { MessageBox.Show("Drawing error. Start it again."); }
        }

        private void inkPresenter1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Moves with no active stroke, such as those after a refused mouse down because
                // settings were missing, are ignored.
                if (_currentStroke != null)
                {
                    // Positions are taken relative to inkPresenter1, so the points share the
                    // coordinate space the strokes are drawn in.
                    _currentStroke.StylusPoints.Add(GetStylusPoint(e.GetPosition(inkPresenter1)));
                }
            }
            catch (Exception )
            { MessageBox.Show("Drawing error. Start it again."); }
        }

        private void inkPresenter1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Drawing is refused until both a color name and a thickness are present in the
                // text fields that the settings buttons fill.
                if ((txtColor.Text == "") || (txtFontSize.Text == "")) { MessageBox.Show("Please use the setting-button to select color and Line Thickness for drawing."); }
                else
                {
                    // int.Parse throws on a non-numeric thickness, and the catch below reports it
                    // without starting a stroke.
                    FontSz = int.Parse(txtFontSize.Text);
                    // Capturing the mouse keeps move and up events arriving even when the finger
                    // leaves the presenter, so the stroke continues and ends normally.
                    inkPresenter1.CaptureMouse();
                    _currentStroke = new Stroke();
                    _currentStroke.StylusPoints.Add(GetStylusPoint(e.GetPosition(inkPresenter1)));
                    _currentStroke.DrawingAttributes.Width = FontSz;
                    _currentStroke.DrawingAttributes.Height = FontSz;
                    _currentStroke.DrawingAttributes.Color =g_UserColor;
                    // The stroke is added to the presenter at once, so each point appended during
                    // MouseMove appears as it is drawn.
                    inkPresenter1.Strokes.Add(_currentStroke);
                    // This flag is never reset on this page, so btnEnter_Click also checks the
                    // stroke count to catch strokes removed later.
                    HasSomethingBeenDrawn = true;
                }
            }
            catch (Exception g)
            { MessageBox.Show("Mouse down error. Try again. " + g.Message); }
        }
        private StylusPoint GetStylusPoint(Point position)
        {
            return new StylusPoint(position.X, position.Y);
        }
        /// <summary>
        /// Undoes the most recent stroke. It is pushed before it is removed so redo can bring it
        /// back. Example: with strokes A, B, C, two clicks leave A and a stack with B on top of C,
        /// and two redos restore B and then C in their original order.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (inkPresenter1.Strokes != null)
                {
                    if (inkPresenter1.Strokes.Count > 0)
                    {
                        _removedStrokes.Push(inkPresenter1.Strokes.Last());
                        inkPresenter1.Strokes.RemoveAt(inkPresenter1.Strokes.Count - 1);
                    }
                }
            }
            catch (Exception )
            { MessageBox.Show("Drawing error. Start it again."); }
        }

        /// <summary>
        /// Last-in, first-out store of undone strokes. Drawing a new stroke does not empty it, so a
        /// redo can place an older stroke after newer ones.
        /// </summary>
        private Stack<Stroke> _removedStrokes = new Stack<Stroke>();
        /// <summary>
        /// Non-null only between a mouse down that passed the settings check and the following
        /// mouse up.
        /// </summary>
        private Stroke _currentStroke;

        private void btnRedo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_removedStrokes != null)
                {
                    if (_removedStrokes.Count > 0)
                    {
                        // The restored stroke is appended to the end of the collection, so it is
                        // drawn above any strokes added after it was undone.
                        inkPresenter1.Strokes.Add(_removedStrokes.Pop());
                    }
                }
            }
            catch (Exception )
            { MessageBox.Show("Drawing error. Start it again."); }
        }
        bool HasSomethingBeenDrawn;
        /// <summary>
        /// Checks run in a fixed order: thickness is an integer, color is chosen, something was
        /// drawn, strokes remain, and word size is a positive integer. Only when all pass are the
        /// settings stored, the drawing rendered and the next page opened.
        /// </summary>
        private void btnEnter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(IsNumeric(txtFontSize.Text) )
                {
                    if (txtColor.Text != "")
                    {
                        if (txtFontSize.Text != "")
                        {
                            if (HasSomethingBeenDrawn == true)
                            {
                                int strokes = inkPresenter1.Strokes.Count;
                                // Strokes may have been removed by undo or Clear All after
                                // drawing, so a count of zero is refused even though the flag is
                                // set.
                                if (strokes <= 0) { MessageBox.Show("You have cleared the Signature in the Box." +
                                    "Please sign again."); }
                                else 
                                {
                                    if (IsNumeric(txtWordSize.Text))
                                    {
                                        // Example: "28" passes, while "0" or "-5" is refused here
                                        // and "28.5" fails IsNumeric; ColorStore later receives
                                        // the text as typed, not this parsed number.
                                        int WordSize = int.Parse(txtWordSize.Text);
                                        if (WordSize <= 0) { MessageBox.Show("Please enter fontsize for word. Suggestion : 26-30."); }
                                        else
                                        {
                                            // DoSettings must run before navigating because the
                                            // next page reads ColorStore and
                                            // ImageStore.image2Stream. Both helpers catch and
                                            // report their own errors and then return, so
                                            // navigation still follows.
                                            DoSettings();
                                            ConvertToImg();
                                             NavigationService.Navigate(new Uri("/PhotoAutographDraw.xaml", UriKind.Relative));
                                        }
                                    }
                                    else { MessageBox.Show("Please enter fontsize for word. Suggestion : 26-30."); }
                                }
                            }
                            else
                            { String strMsg = "Please sign with your signature to begin. Use creativity. You can add drawing here.";
                                MessageBox.Show(strMsg);
                            }
                        }
                        else { MessageBox.Show("Please select a number for line thickness to draw."); }
                    }
                    else { MessageBox.Show("Please select a Line Color."); }
                }
                else { MessageBox.Show("Please enter number for Line thickness to draw."); }
            }
            catch (Exception g)
            { MessageBox.Show("Photo creation error. Try again.  " + g.Message); }
        }
        /// <summary>
        /// Maps the color name in txtColor to ColorStore.m_Color and stores the message and word
        /// size; any unknown or empty name falls back to Gray.
        /// </summary>
        private void DoSettings()
        {
            try
            {
                switch (txtColor.Text)
                {
                    case "Gray": ColorStore.m_Color = Colors.Gray; break;
                    case "Blue": ColorStore.m_Color = Colors.Blue; break;
                    case "Green": ColorStore.m_Color = Colors.Green; break;
                    case "Brown": ColorStore.m_Color = Colors.Brown; break;
                    case "Black": ColorStore.m_Color = Colors.Black; break;
                    case "Yellow": ColorStore.m_Color = Colors.Yellow; break;
                    case "Purple": ColorStore.m_Color = Colors.Purple; break;
                    case "Orange": ColorStore.m_Color = Colors.Orange; break;
                    case "Magenta": ColorStore.m_Color = Colors.Magenta; break;
                    case "Red": ColorStore.m_Color = Colors.Red; break;
                    case "DarkGray": ColorStore.m_Color = Colors.DarkGray; break;
                    case "LightGray": ColorStore.m_Color = Colors.LightGray; break;
                    default: ColorStore.m_Color = Colors.Gray; break;
                }
                
                // Carries the message captured when the settings popup was last closed, which is
                // null if it was never closed.
                ColorStore.m_EnterMsg = strPhotoMsg;
                ColorStore.m_WordFontSize = txtWordSize.Text;
                // Position is resolved last, using the photo dimensions read at load.
                DoPositionSetting();
            }
            catch (Exception e)
            { MessageBox.Show(" Font Settings error. Try again:" + e.Message); }
        }

        /// <summary>
        /// Chooses one of three tables by comparing the photo's width and height, then maps the
        /// chosen position name to a string in ColorStore.m_SignPosition. Any unrecognized or empty
        /// name gets the Center value. Example: a 1024x768 photo with Left gives "640", and a
        /// 768x1024 photo with Left gives "320".
        /// </summary>
        private void DoPositionSetting()
        {
            try
            {
                if (IntWidth > IntHeight)
                {
                    switch (txtPosition.Text)
                    {
                        case "Center": 
                            { ColorStore.m_SignPosition = "300"; }
                            break;
                        case "Left":
                            { ColorStore.m_SignPosition = "640"; }
                            break;
                        case "Right":
                            { ColorStore.m_SignPosition = "40"; }
                            break;
                        default: ColorStore.m_SignPosition = "300"; break;
                    }
                }
                else if (IntWidth < IntHeight)
                {
                    switch (txtPosition.Text)
                    {
                        case "Center":
                             { ColorStore.m_SignPosition = "230"; }
                            break;
                        case "Left":
                            { ColorStore.m_SignPosition = "320"; }
                            break;
                        case "Right":
                           { ColorStore.m_SignPosition = "40"; }
                            break;
                        default: ColorStore.m_SignPosition = "230"; break;
                    }
                }
                else
                {
                    // A square photo uses the same values as the landscape branch, consistent with
                    // the Landscape label set at load.
                    switch (txtPosition.Text)
                    {
                        case "Center":
                             { ColorStore.m_SignPosition = "300"; }
                            break;
                        case "Left":
                              { ColorStore.m_SignPosition = "640"; }
                            break;
                        case "Right":
                            { ColorStore.m_SignPosition = "40"; }
                            break;
                        default: ColorStore.m_SignPosition = "300"; break;
                    }
                }
            }
            catch (Exception e)
            { MessageBox.Show("Position setting error. Try again.  " + e.Message); }
        }
        /// <summary>
        /// Renders the presenter's current visual, including all its strokes, into a
        /// WriteableBitmap and encodes it as a JPEG the size of the presenter.
        /// </summary>
        private void ConvertToImg()
        {
            try
            {
                // The cast truncates fractional sizes; for example, a width of 456.7 becomes 456.
                int Width = (int)inkPresenter1.Width;
                int Height = (int)inkPresenter1.Height;
                var writeableBitmap = new WriteableBitmap(inkPresenter1, null);
                MemoryStream stream = new MemoryStream();
                // The arguments are orientation 0 and quality 100. The stream is not closed here
                // because it is handed to ImageStore.image2Stream for the next page to read.
                writeableBitmap.SaveJpeg(stream, Width, Height, 0, 100);    
                ImageStore.image2Stream = stream;
            }
            catch (Exception e)
            { MessageBox.Show("Conversion error. Try again.  " + e.Message); }
        }

        #region "Process Controls"

        /// <summary>
        /// Validates the thickness as it is typed. An empty field is accepted quietly, so clearing
        /// the text, including the resets below, raises this handler again and it returns at once.
        /// Non-numbers and values of 0 or less are cleared; values above 10 need confirmation, and
        /// Cancel clears the field.
        /// </summary>
        private void txtFontSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if(txtFontSize.Text =="" )
                { return;}

                if (IsNumeric(txtFontSize.Text)==false)
                {
                    MessageBox.Show("Please enter number for line thickness for drawing.");
                    txtFontSize.Text = "";
                }
                else
                {
                    FontSz = int.Parse(txtFontSize.Text);
                    if (FontSz <= 0)
                    {
                        MessageBox.Show("Please enter number greater than 0 for line Size.");
                        txtFontSize.Text = "";
                    }
                    else
                    {
                        if (FontSz > 10)
                        {
                            MessageBoxResult result = MessageBox.Show("The Line looks too big. " + txtFontSize.Text +
                                "  See result first to decide. Do you want to use it anyway?",
                                    "Line Size", MessageBoxButton.OKCancel);
                            if (result == MessageBoxResult.OK)
                            { txtFontSize.Text = FontSz.ToString(); }
                            else { txtFontSize.Text = ""; }
                        }
                    }
                }
            }
            catch (Exception o)
            { MessageBox.Show("Changing Line Thickness error. Try again. " + o.Message); }

        }
        /// <summary>
        /// Returns true when s parses as an Int32 under the current culture, and false for null,
        /// empty text, decimals like "2.5", or values outside the int range, because int.Parse
        /// throws in each of those cases.
        /// </summary>
        public bool IsNumeric(string s)
        {
            try
            {
                int.Parse(s);
                return true;
            }
            catch { return false; }
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the settings popup that holds the color, position, thickness, word size
                // and message inputs.
                ContextMenuPopup.IsOpen = true;
            }
            catch (Exception g){ MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is the only place the message text is captured, so edits take effect only
                // after the popup is closed with this button.
                strPhotoMsg = txtMsg.Text;
                txtColor.Focus();
                ContextMenuPopup.IsOpen = false;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again. " + g.Message); }
        }

        /// <summary>
        /// Each color button sets the visible label, the txtColor text read by the mouse-down check
        /// and DoSettings, and g_UserColor for the strokes that follow.
        /// </summary>
        private void btnBlue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Blue"; txtColor.Text = "Blue";
                g_UserColor = Colors.Blue;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again. " + g.Message); }
        }

        private void btnGreen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Green"; txtColor.Text = "Green";
                g_UserColor = Colors.Green;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again. " + g.Message); }
        }

        private void btnOrange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Orange"; txtColor.Text = "Orange";
                g_UserColor = Colors.Orange;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnGray_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Gray"; txtColor.Text = "Gray";
                g_UserColor = Colors.Gray;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnBlack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Black"; txtColor.Text = "Black";
                g_UserColor = Colors.Black;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnBrown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Brown"; txtColor.Text = "Brown";
                g_UserColor = Colors.Brown;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnMagenta_Click(object sender,RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Magenta"; txtColor.Text = "Magenta";
                g_UserColor = Colors.Magenta;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnRed_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkColor.Text = "Red"; txtColor.Text = "Red";
                g_UserColor = Colors.Red;
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        /// <summary>
        /// The position buttons only record a name in txtPosition; it is turned into a value by
        /// DoPositionSetting when Enter is pressed.
        /// </summary>
        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkPositionSelected.Text = "Right"; txtPosition.Text = "Right";
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnCenter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkPositionSelected.Text = "Center"; txtPosition.Text = "Center";
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtBlkPositionSelected.Text = "Left"; txtPosition.Text = "Left";
            }
            catch (Exception g)
            { MessageBox.Show("Setting error. Try Again." + g.Message); }
        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cleared strokes are not pushed onto _removedStrokes, so redo cannot restore
                // them, though strokes undone earlier stay on the stack and can still be redone.
                inkPresenter1.Strokes.Clear();
            }
            catch (Exception g)
            { MessageBox.Show("Clear All error. Try it again.  " + g.Message); }
        }


        private void btnDrawingTips_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the tips popup; the back key and btnClosePopUp2_Click close it.
                CorrectionPopUp.IsOpen = true;
            }
            catch (Exception )
            { MessageBox.Show("Try again..."); }

        }
     

        private void btnClosePopUp2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CorrectionPopUp.IsOpen = false;
            }
            catch (Exception )
            { MessageBox.Show("Try again...");}
        }
       
        /// <summary>
        /// The back key first closes any open popup and keeps the user on this page; both popups
        /// are closed together. Only when neither popup is open does back navigation go ahead.
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                base.OnBackKeyPress(e);
                bool IsPopUpOpen = ContextMenuPopup.IsOpen;
                bool CorrectPopUpIsOpen = CorrectionPopUp.IsOpen;

                if (IsPopUpOpen || CorrectPopUpIsOpen)
                {
                    // Set the Cancel property to true to prevent
                    // the NavigationContexts from navigating to the previous
                    // page in the Back stack.
                    e.Cancel = true;
                    ContextMenuPopup.IsOpen = false;
                    CorrectionPopUp.IsOpen = false;
                }
                else
                {
                    // Set the Cancel property to false to allow
                    // the NavigationContexts to navigate freely in 
                    // the Back stack.
                    e.Cancel = false;
                }  
            }
            catch (Exception)
            {
                MessageBox.Show("Please try again.");
            }
        }

   #endregion

        /// <summary>
        /// Sets g_UserColor from the name currently in txtColor rather than from the list's
        /// selected item, so it follows whatever that text field holds. Unknown names give Gray,
        /// and any exception is ignored without a message.
        /// </summary>
        private void lsColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                switch (txtColor.Text)
                {
                    case "Gray": g_UserColor = Colors.Gray; break;
                    case "Blue": g_UserColor = Colors.Blue; break;
                    case "Green": g_UserColor = Colors.Green; break;
                    case "Brown": g_UserColor = Colors.Brown; break;
                    case "Black": g_UserColor = Colors.Black; break;
                    case "Yellow": g_UserColor = Colors.Yellow; break;
                    case "Purple": g_UserColor = Colors.Purple; break;
                    case "Orange": g_UserColor =Colors.Orange; break;
                    case "Magenta": g_UserColor =Colors.Magenta; break;
                    case "Red": g_UserColor =Colors.Red; break;
                    case "DarkGray": g_UserColor =Colors.DarkGray; break;
                    case "LightGray": g_UserColor =Colors.LightGray; break;
                    default: g_UserColor =Colors.Gray; break;
                }
            }
            catch (Exception )
            {}
        }
  }
}
