/*
 * Lets the user draw a freehand signature in ink over a photo taken from ImageStore.imageStream,
 * then pass the drawing and its settings on to the PhotoAutographDraw page. OnNavigatedTo loads
 * the photo, resets the colour to gray and the position to centre, and wires the three mouse
 * handlers that build strokes on inkPresenter1. Undo and redo move strokes between the presenter
 * and a stack. Colour and position buttons update both the visible labels and the fields that the
 * create step reads. btnCreate_Click validates the inputs, writes the colour, message, word size
 * and a position value into static ColorStore fields, renders the ink layer to a JPEG in
 * ImageStore.image2Stream, and then navigates.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using System.Windows.Resources;
using System.Windows.Navigation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Controls;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

namespace PostCard2U
{
    public partial class PhotoAutographLongSelect : PhoneApplicationPage
    {
        // Autograph Position
        string g_strPositionSignature;
        /// <summary>
        /// Language code copied from the App instance when the page is shown. Every localized label
        /// below branches on "ja-JP", "zh-CN" or anything else, which falls back to English.
        /// </summary>
        string g_strLanCode;

        //Photo width and height
        int IntWidth;
        /// <summary>
        /// Pixel size of the loaded photo. The width/height comparison chooses the orientation
        /// label here and the position value table in DoPositionSetting; a square photo is handled
        /// like a landscape one.
        /// </summary>
        int IntHeight;

        //Color of the user
        Color g_UserColor;

        /// <summary>
        /// Pen thickness in pixels, parsed from txtFontSize. It is used as both the width and the
        /// height of each new stroke's drawing attributes.
        /// </summary>
        int FontSz;
        /// <summary>
        /// Message text captured from txtMsg only when the settings popup is closed with btnClose.
        /// Until then it stays null, and that null is what DoSettings stores.
        /// </summary>
        string strPhotoMsg;


        /// <summary>
        /// Strokes taken off by btnClear, kept newest-first so btnRedraw can put them back in
        /// reverse order of removal. Nothing in this page empties it, so strokes stay redoable
        /// after Clear All and after new drawing.
        /// </summary>
        private Stack<Stroke> _removedStrokes = new Stack<Stroke>();
        /// <summary>
        /// The stroke being drawn. It is non-null only between a successful pen-down and the next
        /// pen-up, and MouseMove appends points only while it is set.
        /// </summary>
        private Stroke _currentStroke;

        /// <summary>
        /// Set on the first accepted pen-down and never reset. This is why btnCreate_Click also
        /// checks the live stroke count: strokes drawn and then all undone leave this true with
        /// zero strokes.
        /// </summary>
        private bool HasSomethingBeenDrawn;

        // Constructor
        public PhotoAutographLongSelect()
        {
            InitializeComponent();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The base call comes first; the rest re-runs on every arrival at the page, so colour
            // and position return to gray/centre each time, while typed sizes and drawn strokes
            // are not reset here.
            base.OnNavigatedTo(e);

            try
            {
                SupportedOrientations = SupportedPageOrientation.Landscape;

                // The cast yields null if Application.Current is not App; reading LanCode would
                // then throw and send the user to MainPage through the catch below.
                App m = App.Current as App;
                g_strLanCode = m.LanCode;

                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "グレー色";
                    txtColor.Text = "グレー色";
                    g_UserColor = Colors.Gray;

                    // The position key is always the English word, whatever the display language,
                    // because DoPositionSetting switches on these exact strings.
                    g_strPositionSignature = "Center";

                    txtPosition.Text = "センター";
                    txtBlkPositionSelected.Text = "センター";
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "灰色";
                    txtColor.Text = "灰色";
                    g_UserColor = Colors.Gray;

                    g_strPositionSignature = "Center";

                    txtPosition.Text = "中";
                    txtBlkPositionSelected.Text = "中";

                }
                else
                {
                    txtBlkColor.Text = "Gray";
                    txtColor.Text = "Gray";
                    g_UserColor = Colors.Gray;

                    g_strPositionSignature = "Center";

                    txtPosition.Text = "Center";
                    txtBlkPositionSelected.Text = "Center";
                }

                // Without a stored photo there is nothing to sign, so the page redirects to
                // MainPage instead of showing an empty canvas.
                if (ImageStore.imageStream != null)
                {
                    //Displaying the photo on image control
                    BitmapImage bmp = new BitmapImage();
                    // DelayCreation is set before SetSource; PixelWidth and PixelHeight are read
                    // straight after SetSource to classify the photo.
                    bmp.CreateOptions = BitmapCreateOptions.DelayCreation;
                    bmp.SetSource(ImageStore.imageStream);

                    IntWidth = bmp.PixelWidth;
                    IntHeight = bmp.PixelHeight;

                    //Orientation of photo
                    if (IntWidth > IntHeight)
                    {
                        if (g_strLanCode == "ja-JP")
                        {
                            txtBlkPhotoMode.Text = "風景";
                        }
                        else if (g_strLanCode == "zh-CN")
                        {
                            txtBlkPhotoMode.Text = "景观";
                        }
                        else 
                        {
                            txtBlkPhotoMode.Text = "Landscape";
                        }
                    }
                    else if (IntWidth < IntHeight)
                    {
                        if (g_strLanCode == "ja-JP")
                        {
                            txtBlkPhotoMode.Text = "ポートレート"; 
                        }
                        else if (g_strLanCode == "zh-CN")
                        {
                            txtBlkPhotoMode.Text = "肖像"; 
                        }
                        else
                        {
                            txtBlkPhotoMode.Text = "Portrait"; 
                        }
                    }
                    else
                    {
                        // Equal width and height get the same label as landscape, matching the
                        // square case in DoPositionSetting.
                        txtBlkPhotoMode.Text = g_strLanCode == "ja-JP" ? "風景" : g_strLanCode == "zh-CN" ? "景观" : "Landscape";
                    }

                    //Registering mouse events
                    inkPresenter1.MouseMove -= inkPresenter1_MouseMove;
                    // Each handler is removed before it is added so that returning to this page
                    // does not attach it twice; a doubled MouseLeftButtonDown would start two
                    // strokes per touch.
                    inkPresenter1.MouseLeftButtonDown -= inkPresenter1_MouseLeftButtonDown;
                    inkPresenter1.MouseLeftButtonUp -= inkPresenter1_MouseLeftButtonUp;
                    inkPresenter1.MouseMove += new MouseEventHandler(inkPresenter1_MouseMove);
                    inkPresenter1.MouseLeftButtonDown += new MouseButtonEventHandler(inkPresenter1_MouseLeftButtonDown);
                    inkPresenter1.MouseLeftButtonUp += new MouseButtonEventHandler(inkPresenter1_MouseLeftButtonUp);

                    this.image1.Source = bmp;
                }
                else
                {
                    this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                    return;
                }
            }
            catch (Exception)
            {
                // Any failure while loading, such as an unreadable image stream, is handled the
                // same way as a missing photo.
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                return;
            }

        }
        void inkPresenter1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clearing the current stroke ends it; later MouseMove events add nothing until
                // the next pen-down creates a new stroke.
                _currentStroke = null;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }
        void inkPresenter1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Moves without a pressed pen, or after a pen-down that failed validation, leave
                // _currentStroke null and are ignored.
                if (_currentStroke != null) // Mouse down means user started drawing
                {
                    // Current stroke is just a collection of StylusPoint objects
                    _currentStroke.StylusPoints.Add(GetStylusPoint(e.GetPosition(inkPresenter1)));
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }
        void inkPresenter1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Both a colour label and a pen size are needed before drawing. An empty
                // txtFontSize is possible because txtFontSize_TextChanged lets the box be cleared.
                if (txtColor.Text == string.Empty || txtFontSize.Text == string.Empty)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectColorAndNo, "", MessageBoxButton.OK);
                    return;
                }
                else
                {
                    // A non-numeric size throws here, so no stroke is started and the catch shows
                    // the generic retry message.
                    FontSz = int.Parse(txtFontSize.Text);

                    // Capturing the mouse keeps move events arriving while the finger is dragged
                    // outside the presenter, so the stroke does not stop at the edge.
                    inkPresenter1.CaptureMouse();

                    // The stroke gets its first point and is added to the presenter at once, so
                    // even a tap with no movement leaves a visible dot.
                    _currentStroke = new Stroke();
                    _currentStroke.StylusPoints.Add(GetStylusPoint(e.GetPosition(inkPresenter1)));

                    // Font width
                    _currentStroke.DrawingAttributes.Width = FontSz;
                    // Font height
                    _currentStroke.DrawingAttributes.Height = FontSz;

                    // The colour is copied into this stroke, so later colour changes affect only
                    // strokes started afterwards.
                    _currentStroke.DrawingAttributes.Color = g_UserColor;
                    inkPresenter1.Strokes.Add(_currentStroke);
                    HasSomethingBeenDrawn = true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        StylusPoint GetStylusPoint(Point position)
        {
            // Only X and Y are carried over; the StylusPoint gets its default pressure.
            return new StylusPoint(position.X, position.Y);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Undo works on the newest stroke only; with no strokes, repeated presses do
                // nothing.
                if (inkPresenter1.Strokes != null && inkPresenter1.Strokes.Count > 0)
                {
                    //Push last stroke into _removedstroke
                    _removedStrokes.Push(inkPresenter1.Strokes.Last());
                    //Remove last stroke from _inkPresenter
                    inkPresenter1.Strokes.RemoveAt(inkPresenter1.Strokes.Count - 1);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }

        private void btnRedraw_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_removedStrokes != null && _removedStrokes.Count > 0)
                {
                    // The popped stroke goes back at the end of the collection and keeps its own
                    // colour and thickness. Example: draw A, B, C; undo twice leaves A with the
                    // stack holding C over B; redo once restores B.
                    inkPresenter1.Strokes.Add(_removedStrokes.Pop());
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // First check: the word size box must be empty or hold an integer. An empty box
                // gets past this check but is rejected further down, after the colour and drawing
                // checks.
                if (IsNumeric(txtWordSize.Text) || txtWordSize.Text == string.Empty)
                {
                    if (txtColor.Text != string.Empty)
                    {
                        if (HasSomethingBeenDrawn == true)
                        {
                            int numberOfSignatures = inkPresenter1.Strokes.Count;
                            // Stroke count, not the flag alone, decides whether a signature
                            // exists, since undo and Clear All can remove every stroke.
                            if (numberOfSignatures > 0)
                            {
                                if (IsNumeric(txtWordSize.Text))
                                {
                                    int selectedSz = int.Parse(txtWordSize.Text);
                                    // Accepted word sizes are 19 to 100. Example: "18" shows the
                                    // suggestion and stops; "25" goes on to save and navigate.
                                    if (selectedSz <= 18)
                                    {
                                        // The OK/Cancel result is not read, so either answer
                                        // simply leaves the page as it is.
                                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSizeSuggestion, "", MessageBoxButton.OKCancel);
                                        return;
                                    }
                                    else if (selectedSz > 100)
                                    {
                                        // A size over 100 is replaced with 33 without navigating;
                                        // the user must press create again, and 33 then falls in
                                        // the accepted range.
                                        txtWordSize.Text = "33";
                                        
                                    }
                                    else
                                    {
                                        // The order matters: settings are written to ColorStore
                                        // and the ink is rendered to ImageStore before the next
                                        // page is opened. Both helpers catch their own exceptions,
                                        // so navigation still happens after a failure inside
                                        // either one.
                                        DoSettings();
                                        ConvertToImg();
                                        this.NavigationService.Navigate(new Uri("/PhotoAutographDraw.xaml", UriKind.Relative));
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSizeSuggestion, "", MessageBoxButton.OK);
                                    return;
                                }

                            }
                            else
                            {
                                MessageBox.Show(PostCard2U.Resources.AppResources.MsgDrawSomething, "", MessageBoxButton.OK);
                            }
                        }
                        else
                        {
                            MessageBox.Show(PostCard2U.Resources.AppResources.MsgAddSignature, "", MessageBoxButton.OK);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgColorForDrawing, "", MessageBoxButton.OK);
                        return;
                    }

                }
                else
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSizeSuggestion, "", MessageBoxButton.OK);
                    return;
                }
            }
            catch (Exception)
            {
                // Exceptions not caught inside the helpers, for example from Navigate, end up here
                // with the photo-creation error message.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "", MessageBoxButton.OK);
                return;
            }
        }

        private void DoSettings()
        {
            try
            {
                // ColorStore is a set of static fields shared across pages; these values remain
                // after this page is left.
                ColorStore.m_Color = g_UserColor;
                ColorStore.m_EnterMsg = strPhotoMsg;
                // The word size is stored as the raw text; btnCreate_Click has already limited it
                // to an integer from 19 to 100.
                ColorStore.m_WordFontSize = txtWordSize.Text;

                DoPositionSetting();
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        private void DoPositionSetting()
        {
            try
            {
                // The photo's orientation picks which table of position values is used. Both the
                // landscape and square branches use 300/640/40; the portrait branch uses
                // 230/420/40. An unknown key gets the centre value of its table.
                if (IntWidth > IntHeight)
                {
                    switch (g_strPositionSignature)
                    {
                        case "Center":
                            // Example: a 1600x1200 photo with "Center" stores "300"; a 1200x1600
                            // photo with "Left" stores "420". The value is stored as a string.
                            ColorStore.m_SignPosition = "300";
                            break;
                        case "Left":
                            ColorStore.m_SignPosition = "640";
                            break;
                        case "Right":
                            ColorStore.m_SignPosition = "40";
                            break;
                        default:
                            ColorStore.m_SignPosition = "300";
                            break;
                    }

                }
                else if (IntWidth < IntHeight)
                {
                    switch (g_strPositionSignature)
                    {
                        case "Center":
                            ColorStore.m_SignPosition = "230";
                            break;
                        case "Left":
                            ColorStore.m_SignPosition = "420";
                            break;
                        case "Right":
                            ColorStore.m_SignPosition = "40";
                            break;
                        default:
                            ColorStore.m_SignPosition = "230";
                            break;
                    }
                }
                else
                {
                    switch (g_strPositionSignature)
                    {
                        case "Center":
                            ColorStore.m_SignPosition = "300";
                            break;
                        case "Left":
                            ColorStore.m_SignPosition = "640";
                            break;
                        case "Right":
                            ColorStore.m_SignPosition = "40";
                            break;
                        default:
                            ColorStore.m_SignPosition = "300";
                            break;
                    }
                }

            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        //Convert the autograph to image
        private void ConvertToImg()
        {
            try
            {
                // The JPEG size is taken from the presenter's Width and Height properties, not
                // from the photo's pixel size.
                int imageWidth = (int)inkPresenter1.Width;
                int imageHeight = (int)inkPresenter1.Height;
                // The WriteableBitmap is built from a render of the ink presenter with no
                // transform, so the image holds the drawn strokes and not the photo underneath.
                WriteableBitmap wbimage = new WriteableBitmap(inkPresenter1, null);
                MemoryStream stream1 = new MemoryStream();
                // Orientation argument 0 and quality 100 are passed. After writing, the stream's
                // position stays at the end of the JPEG bytes.
                wbimage.SaveJpeg(stream1, imageWidth, imageHeight, 0, 100);
                // The new stream replaces whatever ImageStore.image2Stream held before; this page
                // does not dispose it.
                ImageStore.image2Stream = stream1;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        private void txtFontSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            //If it contains blank or special character
            try
            {
                // An empty box is allowed without a message, so the user can delete the text
                // before typing a new number. Pen-down refuses to draw while it is empty.
                if (txtFontSize.Text == string.Empty)
                {
                    return;
                }

                if (!IsNumeric(txtFontSize.Text))
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgYouEnterthisForLine + txtFontSize.Text, " ", MessageBoxButton.OK);
                    // Writing "8" raises TextChanged again, and that pass accepts it as a valid
                    // size.
                    txtFontSize.Text = "8";
                }
                else
                {
                    FontSz = int.Parse(txtFontSize.Text);
                    // Resulting ranges: 0 or less shows a message and resets to 8; 1 to 230 is
                    // accepted; 231 to 250 asks for confirmation; over 250 resets to 8 without a
                    // message. Example: "240" prompts, "260" silently becomes 8.
                    if (FontSz <= 0)
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgGreaterThanZero, "", MessageBoxButton.OK);
                        txtFontSize.Text = "8";
                    }
                    else if (FontSz > 250)
                    {
                        txtFontSize.Text = "8";
                        FontSz = 8;
                    }
                    else if (FontSz > 230)
                    {
                        MessageBoxResult result = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToTry, "", MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            // On OK the box is set to the same number again, so the larger size
                            // stays in place.
                            txtFontSize.Text = FontSz.ToString();
                        }
                        else
                        {
                            txtFontSize.Text = "8";
                            FontSz = 8;
                        }
                    }

                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        public bool IsNumeric(string s)
        {
            try
            {
                // The parsed value is thrown away; only success or failure matters. int.Parse
                // accepts a leading sign and surrounding whitespace, so "-5" and " 12" count as
                // numeric, while "12.5", "", null and values beyond Int32 range do not.
                int.Parse(s);
            }
            catch
            {
                return false;
            }
            return true;
        }

        //For Popup Menu
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the popup that holds the message text box. OnBackKeyPress also closes it.
                ContextMenuPopup.IsOpen = true;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message is saved only on this close path; closing the popup with the back
                // key leaves strPhotoMsg unchanged.
                strPhotoMsg = txtMsg.Text;

                // Focus moves to txtColor before the popup closes.
                txtColor.Focus();

                ContextMenuPopup.IsOpen = false;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }


        private void btnBlue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each colour button sets the same localized text on both labels and the matching
                // color. txtColor's text must stay identical to a case in
                // lsColor_SelectionChanged, or that handler will fall back to gray.
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "青の色";
                    txtColor.Text = "青の色";
                    g_UserColor = Colors.Blue;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "蓝色";
                    txtColor.Text = "蓝色";
                    g_UserColor = Colors.Blue;
                }
                else
                {
                    txtBlkColor.Text = "Blue";
                    txtColor.Text = "Blue";
                    g_UserColor = Colors.Blue;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        private void btnGreen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "緑の色";
                    txtColor.Text = "緑の色";
                    g_UserColor = Colors.Green;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "绿色";
                    txtColor.Text = "绿色";
                    g_UserColor = Colors.Green;
                }
                else
                {
                    txtBlkColor.Text = "Green";
                    txtColor.Text = "Green";
                    g_UserColor = Colors.Green;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }
        private void btnOrange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "オレンジ色";
                    txtColor.Text = "オレンジ色";
                    g_UserColor = Colors.Orange;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "橙色";
                    txtColor.Text = "橙色";
                    g_UserColor = Colors.Orange;
                }
                else
                {
                    txtBlkColor.Text = "Orange";
                    txtColor.Text = "Orange";
                    g_UserColor = Colors.Orange;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        private void btnGray_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The texts here match the defaults set in OnNavigatedTo, so choosing gray gives
                // the same state as a freshly shown page.
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "グレー色";
                    txtColor.Text = "グレー色";
                    g_UserColor = Colors.Gray;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "灰色";
                    txtColor.Text = "灰色";
                    g_UserColor = Colors.Gray;
                }
                else
                {
                    txtBlkColor.Text = "Gray";
                    txtColor.Text = "Gray";
                    g_UserColor = Colors.Gray;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }
        private void btnBlack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sets both labels and Colors.Black; each label string also appears in the black
                // case of lsColor_SelectionChanged.
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "ブラックカラー";
                    txtColor.Text = "ブラックカラー";
                    g_UserColor = Colors.Black;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "黑色";
                    txtColor.Text = "黑色";
                    g_UserColor = Colors.Black;
                }
                else
                {
                    txtBlkColor.Text = "Black";
                    txtColor.Text = "Black";
                    g_UserColor = Colors.Black;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        private void btnBrown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sets both labels and Colors.Brown using the label strings listed in the brown
                // case of lsColor_SelectionChanged.
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "ブラウン色";
                    txtColor.Text = "ブラウン色";
                    g_UserColor = Colors.Brown;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "棕色";
                    txtColor.Text = "棕色";
                    g_UserColor = Colors.Brown;
                }
                else
                {
                    txtBlkColor.Text = "Brown";
                    txtColor.Text = "Brown";
                    g_UserColor = Colors.Brown;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }

        private void btnMagenta_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    // The Japanese label starts with a space; the matching case in
                    // lsColor_SelectionChanged includes that space, so both must be changed
                    // together.
                    txtBlkColor.Text = " ピンクカラー";
                    txtColor.Text = " ピンクカラー";
                    g_UserColor = Colors.Magenta;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "粉红色";
                    txtColor.Text = "粉红色";
                    g_UserColor = Colors.Magenta;
                }
                else
                {
                    txtBlkColor.Text = "Magenta";
                    txtColor.Text = "Magenta";
                    g_UserColor = Colors.Magenta;
                }

            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }

        private void btnRed_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sets both labels and Colors.Red using the label strings listed in the red case
                // of lsColor_SelectionChanged.
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "レッドカラー";
                    txtColor.Text = "レッドカラー";
                    g_UserColor = Colors.Red;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "红色";
                    txtColor.Text = "红色";
                    g_UserColor = Colors.Red;
                }
                else
                {
                    txtBlkColor.Text = "Red";
                    txtColor.Text = "Red";
                    g_UserColor = Colors.Red;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }

        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the English key is stored whatever the language; the labels below are for
                // display only. The ja-JP and zh-CN branches write the same label text.
                this.g_strPositionSignature = "Right";

                if (g_strLanCode == "ja-JP")
                {
                    txtBlkPositionSelected.Text = "右";
                    txtPosition.Text = "右";
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkPositionSelected.Text = "右";
                    txtPosition.Text = "右";
                }
                else
                {
                    txtBlkPositionSelected.Text = "Right";
                    txtPosition.Text = "Right";
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }

        private void btnCenter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Restores the same key and labels that OnNavigatedTo sets by default.
                g_strPositionSignature = "Center";

                if (g_strLanCode == "ja-JP")
                {
                    txtBlkPositionSelected.Text = "センター";
                    txtPosition.Text = "センター";
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkPositionSelected.Text = "中";
                    txtPosition.Text = "中";
                }
                else
                {
                    txtBlkPositionSelected.Text = "Center";
                    txtPosition.Text = "Center";
                }

            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }

        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "Left" picks the largest value in each DoPositionSetting table: 640 for
                // landscape or square photos, 420 for portrait.
                g_strPositionSignature = "Left";

                if (g_strLanCode == "ja-JP")
                {
                    txtBlkPositionSelected.Text = "左";
                    txtPosition.Text = "左";
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkPositionSelected.Text = "左";
                    txtPosition.Text = "左";
                }
                else
                {
                    txtBlkPositionSelected.Text = "Left";
                    txtPosition.Text = "Left";
                }



            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only OK clears. Strokes removed here do not go onto the undo stack, so btnRedraw
                // cannot bring them back; strokes undone earlier can still be redone afterwards.
                MessageBoxResult result = MessageBox.Show(PostCard2U.Resources.AppResources.MsgToClearAll, "", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    inkPresenter1.Strokes.Clear();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }

        }

        private void btnDrawingTips_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the drawing tips popup; btnClose2 or the back key closes it.
                CorrectionPopUp.IsOpen = true;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        private void btnClose2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CorrectionPopUp.IsOpen = false;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The base handler runs first and the cancel flag is set afterwards, so the
                // decision made here is the one that stands.
                base.OnBackKeyPress(e);
                bool isPopUpOpenAny = ContextMenuPopup.IsOpen;
                bool isPopUpOpenDrawingTips = CorrectionPopUp.IsOpen;

                // When either popup is open, the back key only closes both popups and the page
                // stays. Only with both closed does back navigation go ahead.
                if (isPopUpOpenAny || isPopUpOpenDrawingTips)
                {
                    e.Cancel = true;
                    ContextMenuPopup.IsOpen = false;
                    CorrectionPopUp.IsOpen = false;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                return;
            }
        }

        private void lsColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The colour is worked out from the text in txtColor, not from the selected list
                // item. The text is matched against English, Japanese and Chinese labels; several
                // English-only cases have no localized form, and any text not listed becomes gray.
                switch (txtColor.Text)
                {
                    case "Gray":
                    case "グレー色":
                    case "灰色":
                        g_UserColor = Colors.Gray;
                        break;
                    case "Blue":
                    case "青の色":
                    case "蓝色":
                        g_UserColor = Colors.Blue;
                        break;
                    case "Green":
                    case "緑の色":
                    case "绿色":
                        g_UserColor = Colors.Green;
                        break;
                    case "Brown":
                    case "ブラウン色":
                    case "棕色":
                        g_UserColor = Colors.Brown;
                        break;
                    case "Black":
                    case "ブラックカラー":
                    case "黑色":
                        g_UserColor = Colors.Black;
                        break;
                    case "Yellow":
                        g_UserColor = Colors.Yellow;
                        break;
                    case "Purple":
                        g_UserColor = Colors.Purple;
                        break;
                    case "Orange":
                    case "オレンジ色":
                    case "橙色":
                        g_UserColor = Colors.Orange;
                        break;
                    case "Magenta":
                    case " ピンクカラー":
                    case "粉红色":
                        g_UserColor = Colors.Magenta;
                        break;
                    case "Red":
                    case "レッドカラー":
                    case "红色":
                        g_UserColor = Colors.Red;
                        break;
                    case "DarkGray":
                        g_UserColor = Colors.DarkGray;
                        break;
                    case "LightGray":
                        g_UserColor = Colors.LightGray;
                        break;
                    // Unknown or empty text gives gray, the same colour OnNavigatedTo sets by
                    // default.
                    default:
                        g_UserColor = Colors.Gray;
                        break;
                }
            }
            catch (Exception)
            {
            }

        }



    }
}
