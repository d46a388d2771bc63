/*
 * Lets the user draw freehand ink over a photo, then renders the photo and ink into a JPEG for the
 * next page. OnNavigatedTo runs first: it reads the language code and the photo stream, sizes the
 * image and ink surface, and resets the colour and mode. After that, the manipulation handlers
 * share b_DrawMode, oneStroke, LastPoint, FontSz and g_UserColor. In draw mode a drag becomes a
 * stroke; in pan mode it moves the InkTrans transform within the visible grid. Undo and redo move
 * strokes between the ink surface and _removedStrokes. btnCreate_Click stores the message settings
 * in ImgMsgStore, calls ConvertToImg to put the JPEG in ImageStore.image2Stream, and navigates to
 * Photo_ViewAndMsg.xaml.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq; //need for manipulation
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging; //need for image, saving image to source
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace PostCard2U
{
    public partial class SignSketchOnPhoto : PhoneApplicationPage
    {
        /// <summary>
        /// Language code copied from App.LanCode on navigation; the three-way branches below test
        /// for "ja-JP", "zh-CN" and treat anything else as English.
        /// </summary>
        string g_strLanCode;
        /// <summary>
        /// Photo stream read from ImageStore.imageStream; a null value sends the user back to
        /// MainPage.
        /// </summary>
        System.IO.Stream g_strm;
        /// <summary>
        /// True while drags draw ink, false while they pan the canvas; set by the toggle button and
        /// reset to false on every navigation to the page.
        /// </summary>
        bool b_DrawMode;
        /// <summary>
        /// Created in ManipulationStarted and extended in ManipulationDelta, so a delta only adds
        /// points to the stroke begun by the latest start in draw mode.
        /// </summary>
        private Stroke oneStroke;  // current active stroke
        /// <summary>
        /// StylusPoint is a struct, so each Add in ManipulationDelta stores a copy of the current
        /// position rather than a shared reference.
        /// </summary>
        private StylusPoint LastPoint; //previous location
        /// <summary>
        /// Undo stack: btnClear_Click pushes the removed last stroke and btnReDraw_Click pops it
        /// back, so redo restores strokes in reverse order of removal.
        /// </summary>
        private readonly Stack<Stroke> _removedStrokes = new Stack<Stroke>();
        //set the default color to white at start
        System.Windows.Media.Color g_UserColor;
        /// <summary>
        /// intW/intH hold the decoded photo's pixel size; FontSz is the stroke thickness parsed
        /// from txtSize and FontSz2 is the message font size parsed from txtSize2.
        /// </summary>
        int intW, intH, FontSz, FontSz2;
        /// <summary>
        /// Set when a stroke is started and cleared only by Clear All, so undoing every stroke
        /// still leaves it true; btnCreate_Click refuses to continue while it is false.
        /// </summary>
        bool HasSomethingBeenDrawn = false;
        // Constructor
        public SignSketchOnPhoto()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Restores the page state each time it is shown: labels in the current language, white
        /// ink, pan mode, default size ticked, and the photo loaded at a fixed canvas size.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Any failure while reading the language or loading the photo navigates back to
            // MainPage instead of leaving a half-set-up page.
            try
            {
                //get the language code from previous page
                App app = Application.Current as App;
                g_strLanCode = app.LanCode;
                //initialize draw mode
                b_DrawMode = false;
                // The label is set in English whatever the language; btnModeToggle_Click compares
                // this text to choose the next mode.
                btnModeToggle.Content = "Pan Mode";

                //configure the draw color
                if (g_strLanCode == "ja-JP")
                {
                    // The colour name goes into both the visible text block and txtColor, whose
                    // non-empty text the draw handlers require before inking.
                    txtBlkColor.Text = "ホワイト";
                    txtColor.Text = "ホワイト";
                    g_UserColor = System.Windows.Media.Colors.White;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "白色";
                    txtColor.Text = "白色";
                    g_UserColor = System.Windows.Media.Colors.White;
                }
                else
                {
                    txtBlkColor.Text = "White";
                    txtColor.Text = "White";
                    g_UserColor = System.Windows.Media.Colors.White;
                }

                //configure the photo size
                chkDefaultSize.IsChecked = true;
                // Only one of the two size boxes is ticked at a time; the Checked handlers below
                // keep them exclusive, and btnCreate_Click reads chkDefaultSize.
                chkUserSize.IsChecked = false;

                //get the image from ImageStore
                g_strm = ImageStore.imageStream;

                if (g_strm != null)
                {
                    BitmapImage bi = new BitmapImage();
                    // With None the bitmap decodes at once on SetSource, so PixelWidth and
                    // PixelHeight below hold real values instead of zero from delayed creation.
                    bi.CreateOptions = BitmapCreateOptions.None;
                    bi.SetSource(ImageStore.imageStream);
                    image1.Source = bi;
                    intW = bi.PixelWidth;
                    intH = bi.PixelHeight;
                    // Only the aspect decides the canvas size, not the pixel count; for example
                    // 3264x2448 is wider than tall and gets a 1280x960 canvas, while 2448x3264
                    // gets 960x1280.
                    if (intW > intH)  //hoizontal
                    {
                        imagePassIn.Source = bi;
                        imagePassIn.Width = 1280;
                        imagePassIn.Height = 960;
                        // The ink surface is given the same size as the image so strokes line up
                        // with the photo and ConvertToImg renders the whole picture.
                        myInk.Width = 1280;
                        myInk.Height = 960;
                    }
                    else if (intW < intH)  //vertical
                    {
                        //give a hight that is greater than width
                        imagePassIn.Source = bi;
                        imagePassIn.Width = 960;
                        imagePassIn.Height = 1280;
                        myInk.Width = 960;
                        myInk.Height = 1280;

                    }
                    else  //square
                    {
                        // A square photo gets the landscape 1280x960 canvas, so its image is
                        // stretched or fitted into a 4:3 area according to the image control's
                        // Stretch setting.
                        imagePassIn.Source = bi;
                        imagePassIn.Width = 1280;
                        imagePassIn.Height = 960;
                        myInk.Width = 1280;
                        myInk.Height = 960;
                    }
                }
                else
                {
                    // With no photo there is nothing to draw on, so the page returns to MainPage.
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.RelativeOrAbsolute));
                }
            }
            catch (Exception)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// Switches between drawing and panning by reading the button's current text; the label
        /// itself holds the mode, so the text must match the localized pan label exactly.
        /// </summary>
        private void btnModeToggle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //pan mode
                if (g_strLanCode == "ja-JP")
                {
                    // With ja-JP the label first set by OnNavigatedTo is "Pan Mode", which does
                    // not match here, so the first tap sets the Japanese pan label and stays in
                    // pan mode; the next tap turns on drawing.
                    if ("パンモード" == btnModeToggle.Content.ToString())
                    {
                        btnModeToggle.Content = "描画";
                        b_DrawMode = true;
                    }
                    else
                    {
                        btnModeToggle.Content = "パンモード";
                        b_DrawMode = false;
                    }
                }
                else if (g_strLanCode == "zh-CN")
                {
                    if ("平移模式" == btnModeToggle.Content.ToString())
                    {
                        btnModeToggle.Content = "绘图";
                        b_DrawMode = true;
                    }
                    else
                    {
                        btnModeToggle.Content = "平移模式";
                        b_DrawMode = false;
                    }
                }
                else
                {
                    if ("Pan Mode" == btnModeToggle.Content.ToString())
                    {
                        btnModeToggle.Content = "Draw Mode";
                        b_DrawMode = true;
                    }
                    else
                    {
                        btnModeToggle.Content = "Pan Mode";
                        b_DrawMode = false;
                    }
                }

            }
            catch (Exception)
            {
                // Any error in the toggle leaves the mode as it was and only shows a retry
                // message.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Starts a new stroke at the touch origin when in draw mode; in pan mode it does nothing,
        /// because panning is handled entirely in ManipulationDelta.
        /// </summary>
        private void myInk_ManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
            try
            {
                //draw mode
                if (b_DrawMode == true)
                {
                    // A colour must have been chosen (txtColor filled in by a colour button or
                    // OnNavigatedTo) before any ink is added.
                    if(txtColor.Text != string.Empty)
                    {
                        // The thickness text must parse as an int; otherwise no stroke is created
                        // and the mode falls back as below.
                        if ((IsNumeric(txtSize.Text)) && txtSize.Text != string.Empty)
                        {
                            oneStroke = new System.Windows.Ink.Stroke();
                            // Width and height both take FontSz, giving a round pen; FontSz comes
                            // from the last accepted txtSize value.
                            oneStroke.DrawingAttributes.Width = FontSz;
                            oneStroke.DrawingAttributes.Height = FontSz;
                            oneStroke.DrawingAttributes.Color = g_UserColor;
                            // The manipulation origin is relative to the ink surface, so it is the
                            // stroke's first point in ink coordinates.
                            LastPoint = new StylusPoint(e.ManipulationOrigin.X, e.ManipulationOrigin.Y);
                            oneStroke.StylusPoints.Add(LastPoint);
                            // The stroke is added to the surface before any delta arrives, so it
                            // is visible and later points extend it in place.
                            myInk.Strokes.Add(oneStroke);

                            HasSomethingBeenDrawn = true; 
                        }
                        else
                        {
                            // The mode is forced off first; the branch below then sets the final
                            // mode from the button's English label.
                            b_DrawMode = false;
                            //pan mode
                            if ("Pan Mode" == btnModeToggle.Content.ToString())
                            {
                                // When the label reads "Pan Mode" this branch switches into draw
                                // mode; otherwise the localized pan label is set and drawing stays
                                // off.
                                btnModeToggle.Content = "Draw Mode";
                                b_DrawMode = true;
                            }
                            else
                            {
                                // Chooses the pan label for the current language: Japanese,
                                // Chinese, or English as the fallback.
                                btnModeToggle.Content = g_strLanCode == "ja-JP" ? "パンモード" : g_strLanCode == "zh-CN" ? "平移模式" : "Pan Mode";
                                b_DrawMode = false;
                            }
                            MessageBox.Show(PostCard2U.Resources.AppResources.MsgNumberForLineThickness);
                        }
                    }
                    else
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgColorForDrawing);
                    }                    
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void myInk_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Each delta either extends the current stroke (draw mode) or moves the ink surface's
        /// translate transform (pan mode), then clamps the pan so the canvas edges stay outside the
        /// visible grid.
        /// </summary>
        private void myInk_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            try
            {
                //draw mode
                if (b_DrawMode == true)
                {
                    // The colour gate is checked again here, so clearing txtColor in the middle of
                    // a drag shows a message on every delta instead of adding points.
                    if (txtColor.Text != string.Empty)
                    {
                        // DeltaManipulation.Translation is the movement since the previous delta,
                        // so adding it to LastPoint gives the new position; for example origin
                        // (100,200) with deltas (5,-3) and (2,4) adds points (105,197) and
                        // (107,201).
                        LastPoint.X += e.DeltaManipulation.Translation.X;
                        LastPoint.Y += e.DeltaManipulation.Translation.Y;
                        oneStroke.StylusPoints.Add(LastPoint);
                    }
                    else
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgColorForDrawing);
                    }                 
                }
                else
                {
                    //pan mode
                    InkTrans.X += e.DeltaManipulation.Translation.X;
                    // Panning adds the same incremental translation to the transform, so the
                    // canvas follows the finger.
                    InkTrans.Y += e.DeltaManipulation.Translation.Y;

                    //constraint on the left and right
                    if (InkTrans.X < ContentGrid.ActualWidth - myInk.Width)
                    {
                        InkTrans.X = (ContentGrid.ActualWidth) - myInk.Width;
                    }
                    else if (InkTrans.X > 0)
                    {
                        InkTrans.X = 0;
                    }
                    //constraint on the top and bottom
                    if (InkTrans.Y < ContentGrid.ActualHeight - myInk.Height)
                    {
                        // The vertical limit works the same way: with a 696-high grid and a
                        // 960-high canvas, Y stays between -264 and 0.
                        InkTrans.Y = (ContentGrid.ActualHeight) - myInk.Height;
                    }
                    else if (InkTrans.Y > 0)
                    {
                        InkTrans.Y = 0;
                    }

                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Undo: removes the most recently added stroke and pushes it onto _removedStrokes so
        /// btnReDraw_Click can put it back; with no strokes it does nothing.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {            
            try
            {
                if (myInk.Strokes != null && myInk.Strokes.Count > 0)
                {
                    // The stroke is pushed before removal so it stays reachable; RemoveAt(Count -
                    // 1) then drops the same last stroke.
                    _removedStrokes.Push(myInk.Strokes.Last());
                    myInk.Strokes.RemoveAt(myInk.Strokes.Count - 1);
                }                
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Redo: pops the most recently undone stroke and appends it to the ink surface; an empty
        /// stack does nothing.
        /// </summary>
        private void btnReDraw_Click(object sender, RoutedEventArgs e)
        {           
            try
            {
                if (_removedStrokes != null && _removedStrokes.Count > 0)
                {
                    // The restored stroke goes to the end of the collection, so a later undo
                    // removes it again first.
                    myInk.Strokes.Add(_removedStrokes.Pop());
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
         
        }

        /// <summary>
        /// Asks for confirmation and then removes every stroke and resets HasSomethingBeenDrawn;
        /// strokes already on the undo stack are kept, so redo can still bring them back.
        /// </summary>
        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult ok = MessageBox.Show(PostCard2U.Resources.AppResources.MsgToClearAll, "",MessageBoxButton.OKCancel);
                if (ok == MessageBoxResult.OK)
                {
                    myInk.Strokes.Clear();
                    HasSomethingBeenDrawn = false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
       

        }

        /// <summary>
        /// Returns true when int.Parse accepts the text, for example "12", "-3" or " 7 ", and false
        /// for text it rejects, such as "1.5", "abc", null, or a value outside the Int32 range.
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

        /// <summary>
        /// Checks the thickness text on each change and stores it in FontSz when it is between 1
        /// and 500; invalid input is replaced with "8", which raises this handler again and sets
        /// FontSz to 8.
        /// </summary>
        private void txtSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Empty text is left alone so the user can clear the box while typing; FontSz
                // keeps its previous value meanwhile.
                if (txtSize.Text != string.Empty)
                {
                    //make sure the string can be convert to integer before converting
                    if (!IsNumeric(txtSize.Text))
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgYouEnterthisForLine + " " + txtSize.Text, "Line", MessageBoxButton.OK);
                        txtSize.Text = "8";
                    }
                    else
                    {
                        FontSz = int.Parse(txtSize.Text);

                        // Zero and negative thicknesses are refused: "0" shows a message and is
                        // replaced with "8".
                        if (FontSz <= 0)
                        {
                            MessageBox.Show(PostCard2U.Resources.AppResources.MsgGreaterThanZero);
                            txtSize.Text = "8";
                        }
                        else if (FontSz > 500)
                        {
                            //ignore the change and don't update the font size
                            txtSize.Text = "8";
                        }
                        else if (FontSz > 300)
                        {
                            // The box offers only OK, so in practice the typed value is written
                            // back and kept.
                            MessageBoxResult confirmResult = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToTry, "", MessageBoxButton.OK);
                            if (confirmResult == MessageBoxResult.OK)
                            {
                                txtSize.Text = FontSz.ToString();
                            }
                            else
                            {
                                txtSize.Text = "8";
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
           
        }

        /// <summary>
        /// Opens the colour and thickness popup; btnClose2_Click and the back key close it.
        /// </summary>
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = true;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
            
        }

        private void btnClose2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = false;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
            
        }

        /// <summary>
        /// Each colour button follows the same pattern: set the localized colour name in both text
        /// fields and the matching Color, used by strokes started afterwards.
        /// </summary>
        private void btnBlue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "青の色";
                    txtColor.Text = "青の色";
                    // Strokes already drawn keep the colour they were created with; only
                    // g_UserColor changes.
                    g_UserColor = System.Windows.Media.Colors.Blue;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "蓝色";
                    txtColor.Text = "蓝色";
                    g_UserColor = System.Windows.Media.Colors.Blue;
                }
                else
                {
                    txtBlkColor.Text = "Blue";
                    txtColor.Text = "Blue";
                    g_UserColor = System.Windows.Media.Colors.Blue;
                }
            }
            catch (Exception)
            {
                // A failure while setting a colour shows the colour-selection error, and whatever
                // was set before the failure stays set.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Same pattern as btnBlue_Click, with green.
        /// </summary>
        private void btnGreen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "緑の色";
                    txtColor.Text = "緑の色";
                    g_UserColor = System.Windows.Media.Colors.Green;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "绿色";
                    txtColor.Text = "绿色";
                    g_UserColor = System.Windows.Media.Colors.Green;
                }
                else
                {
                    txtBlkColor.Text = "Green";
                    txtColor.Text = "Green";
                    g_UserColor = System.Windows.Media.Colors.Green;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Same pattern as btnBlue_Click, with orange.
        /// </summary>
        private void btnOrange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "オレンジ色";
                    txtColor.Text = "オレンジ色";
                    g_UserColor = System.Windows.Media.Colors.Orange;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "橙色";
                    txtColor.Text = "橙色";
                    g_UserColor = System.Windows.Media.Colors.Orange;
                }
                else
                {
                    txtBlkColor.Text = "Orange";
                    txtColor.Text = "Orange";
                    g_UserColor = System.Windows.Media.Colors.Orange;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Same pattern as btnBlue_Click, with gray.
        /// </summary>
        private void btnGray_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "グレー色";
                    txtColor.Text = "グレー色";
                    g_UserColor = System.Windows.Media.Colors.Gray;
                }
                else if (g_strLanCode == "zh-CN")
                {                                    
                    txtBlkColor.Text = "灰色";
                    txtColor.Text = "灰色";
                    g_UserColor = System.Windows.Media.Colors.Gray;
                }
                else
                {                    
                    txtBlkColor.Text = "Gray";
                    txtColor.Text = "Gray";
                    g_UserColor = System.Windows.Media.Colors.Gray;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Same pattern as btnBlue_Click, with black.
        /// </summary>
        private void btnBlack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "ブラックカラー";
                    txtColor.Text = "ブラックカラー";
                    g_UserColor = System.Windows.Media.Colors.Black;
                }
                else if (g_strLanCode == "zh-CN")
                {                 
                    txtBlkColor.Text = "黑色";
                    txtColor.Text = "黑色";
                    g_UserColor = System.Windows.Media.Colors.Black;
                }
                else
                {                   
                    txtBlkColor.Text = "Black";
                    txtColor.Text = "Black";
                    g_UserColor = System.Windows.Media.Colors.Black;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Same pattern as btnBlue_Click, with brown.
        /// </summary>
        private void btnBrown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "ブラウン色";
                    txtColor.Text = "ブラウン色";
                    g_UserColor = System.Windows.Media.Colors.Brown;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "棕色";
                    txtColor.Text = "棕色";
                    g_UserColor = System.Windows.Media.Colors.Brown;
                }
                else
                {
                    txtBlkColor.Text = "Brown";
                    txtColor.Text = "Brown";
                    g_UserColor = System.Windows.Media.Colors.Brown;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Same pattern as btnBlue_Click, with magenta; the Japanese label starts with a space,
        /// which still counts as non-empty for the draw handlers.
        /// </summary>
        private void btnMagenta_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {

                    txtBlkColor.Text = " ピンクカラー";
                    txtColor.Text = " ピンクカラー";
                    g_UserColor = System.Windows.Media.Colors.Magenta;
                }
                else if (g_strLanCode == "zh-CN")
                {                 
                    txtBlkColor.Text = "粉红色";
                    txtColor.Text = "粉红色";
                    g_UserColor = System.Windows.Media.Colors.Magenta;
                }
                else
                {                   
                    txtBlkColor.Text = "Magenta";
                    txtColor.Text = "Magenta";
                    g_UserColor = System.Windows.Media.Colors.Magenta;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Same pattern as btnBlue_Click, with red.
        /// </summary>
        private void btnRed_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "レッドカラー";
                    txtColor.Text = "レッドカラー";
                    g_UserColor = System.Windows.Media.Colors.Red;
                }
                else if (g_strLanCode == "zh-CN")
                {                 
                    txtBlkColor.Text = "红色";
                    txtColor.Text = "红色";
                    g_UserColor = System.Windows.Media.Colors.Red;
                }
                else
                {                   
                    txtBlkColor.Text = "Red";
                    txtColor.Text = "Red";
                    g_UserColor = System.Windows.Media.Colors.Red;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Same pattern as btnBlue_Click, with white; this is also the colour OnNavigatedTo sets on
        /// each visit.
        /// </summary>
        private void btnWhite_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "ホワイト";
                    txtColor.Text = "ホワイト";
                    g_UserColor = System.Windows.Media.Colors.White;
                }
                else if (g_strLanCode == "zh-CN")
                {                  
                    txtBlkColor.Text = "白色";
                    txtColor.Text = "白色";
                    g_UserColor = System.Windows.Media.Colors.White;
                }
                else
                {                    
                    txtBlkColor.Text = "White";
                    txtColor.Text = "White";
                    g_UserColor = System.Windows.Media.Colors.White;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
            
        }

        /// <summary>
        /// Finishes the picture: it needs at least one stroke started since the last Clear All and
        /// an OK confirmation, then saves the message settings, renders the JPEG, and navigates to
        /// the viewing page.
        /// </summary>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A message needs a font size, so with text present an empty txtSize2 stops here;
                // with no message the size is not checked.
                if (txtMsg.Text != string.Empty)
                {
                    if (txtSize2.Text == string.Empty)
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSize);
                    }
                    else
                    {
                        if (HasSomethingBeenDrawn == true)
                        {
                            MessageBoxResult newConfirmResult = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToSavePhoto, "", MessageBoxButton.OKCancel);
                            if (newConfirmResult == MessageBoxResult.OK)
                            {
                                // The size choice goes to ImgMsgStore as the string "Default" or
                                // "NonDefault"; an unticked or null default box counts as
                                // "NonDefault".
                                if (chkDefaultSize.IsChecked == true && chkDefaultSize.IsChecked != null)
                                {
                                    ImgMsgStore.m_WhatSize = "Default";
                                    ImgMsgStore.m_EnterMsg = txtMsg.Text;
                                    ImgMsgStore.m_WordFontSize = txtSize2.Text;
                                    // The settings are stored before rendering, and the render
                                    // runs before navigation so image2Stream is already set when
                                    // the next page loads.
                                    ConvertToImg();
                                    NavigationService.Navigate(new Uri("/Photo_ViewAndMsg.xaml", UriKind.RelativeOrAbsolute));
                                }
                                else
                                {
                                    ImgMsgStore.m_WhatSize = "NonDefault";
                                    ImgMsgStore.m_EnterMsg = txtMsg.Text;
                                    ImgMsgStore.m_WordFontSize = txtSize2.Text;
                                    ConvertToImg();
                                    NavigationService.Navigate(new Uri("/Photo_ViewAndMsg.xaml", UriKind.RelativeOrAbsolute));
                                }
                            }
                        } //end confirmation
                        else
                        {
                            MessageBox.Show(PostCard2U.Resources.AppResources.MsgDrawSomething);
                        }
                    }
                }
                else
                {
                    // Same flow as the message branch above, with the empty message and the
                    // current size text passed along unchanged.
                    if (HasSomethingBeenDrawn == true)
                    {
                        MessageBoxResult newConfirmResult = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToSavePhoto, "", MessageBoxButton.OKCancel);
                        if (newConfirmResult == MessageBoxResult.OK)
                        {
                            if (chkDefaultSize.IsChecked == true && chkDefaultSize.IsChecked != null)
                            {
                                ImgMsgStore.m_WhatSize = "Default";
                                ImgMsgStore.m_EnterMsg = txtMsg.Text;
                                ImgMsgStore.m_WordFontSize = txtSize2.Text;
                                ConvertToImg();
                                NavigationService.Navigate(new Uri("/Photo_ViewAndMsg.xaml", UriKind.RelativeOrAbsolute));
                            }
                            else
                            {
                                ImgMsgStore.m_WhatSize = "NonDefault";
                                ImgMsgStore.m_EnterMsg = txtMsg.Text;
                                ImgMsgStore.m_WordFontSize = txtSize2.Text;
                                ConvertToImg();
                                NavigationService.Navigate(new Uri("/Photo_ViewAndMsg.xaml", UriKind.RelativeOrAbsolute));
                            }
                        }
                    } //end confirmation
                    else
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgDrawSomething);
                    }  
                }             
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr);
            }
      
        }

        /// <summary>
        /// Renders the ink surface, with the photo under it, into a JPEG at the canvas size and
        /// quality 100, and stores the stream in ImageStore.image2Stream for the next page.
        /// </summary>
        private void ConvertToImg()
        {
            try
            {
                //crucial for width and height, this is the width and height of what you draw in the ink presenter which contains the original image
                int intWidthSave = (int)myInk.Width;
                int intHeightSave = (int)myInk.Height;
                // Passing null as the transform renders the element without its pan translation,
                // so the saved image is the whole canvas, not just the visible area.
                WriteableBitmap wb = new WriteableBitmap(myInk, null);
                MemoryStream ms = new MemoryStream();
                // Orientation 0 keeps the image unrotated; the target size equals the canvas size,
                // so 1280x960 is saved at 1280x960.
                wb.SaveJpeg(ms, intWidthSave, intHeightSave, 0, 100);
                //save the photo path, name and format to switch between pages
                ImageStore.image2Stream = ms;                
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr);
            }
        }

        /// <summary>
        /// Opens the message popup and focuses the text box so the keyboard appears right away.
        /// </summary>
        private void btnAddMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMsgMenu.IsOpen = true;
                txtMsg.Focus();
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
          
        }

        /// <summary>
        /// Closes the message popup; the text entered so far stays in txtMsg for btnCreate_Click.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMsgMenu.IsOpen = false;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
           
        }

        /// <summary>
        /// Same int.Parse check as IsNumeric.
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

        /// <summary>
        /// Applies the last accepted font size to the message box preview and writes it back into
        /// txtSize2, which runs txtSize2_TextChanged again.
        /// </summary>
        private void btnAnyNo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // FontSz2 is only current while txtSize2 holds a value, so an empty box shows a
                // message instead of applying a size.
                if (txtSize2.Text != string.Empty)
                {
                    txtMsg.FontSize = FontSz2;
                    txtSize2.Text = FontSz2.ToString();
                }
                else
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgNumberForLineThickness);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
            
        }

        /// <summary>
        /// Same int.Parse check as IsNumeric: true when parsing succeeds, false when it throws.
        /// </summary>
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

        /// <summary>
        /// Shows the number of characters in the message as "Total: n", counting every character
        /// including spaces and line breaks.
        /// </summary>
        private void txtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {
                int count;
                count = txtMsg.Text.Length;
                txtBlkCounter.Text = "Total: " + count.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Enter msg error :" + ex.Message);
            }

        }

        /// <summary>
        /// Checks the message font size on each change and stores it in FontSz2; non-numbers and
        /// values of zero or less are replaced with "26", which re-runs the handler and sets
        /// FontSz2 to 26.
        /// </summary>
        private void txtSize2_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // An empty size shows the word-size message at once, so clearing the box to retype
                // a number prompts the user first.
                if (txtSize2.Text == string.Empty)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSize);
                    txtSize2.Text = "";
                }
                else
                {
                    //make sure the string can be convert to integer before converting
                    if (!IsNumber(txtSize2.Text))
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgYouEnterthis + " " + txtSize2.Text, "Message", MessageBoxButton.OK);
                        txtSize2.Text = "26";
                    }
                    else
                    {
                        FontSz2 = int.Parse(txtSize2.Text);
                        if (FontSz2 <= 0)
                        {
                            MessageBox.Show(PostCard2U.Resources.AppResources.MsgGreaterThanZero);
                            txtSize2.Text = "26";
                        }
                        else if (FontSz2 > 50)
                        {
                            MessageBoxResult confirmResult = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToTry, "", MessageBoxButton.OK);
                            if (confirmResult == MessageBoxResult.OK)
                            {
                                txtSize2.Text = FontSz2.ToString();
                            }
                            else
                            {
                                txtSize2.Text = "26";
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
             
        }


        /// <summary>
        /// Keeps the two size boxes exclusive: ticking one unticks the other, but unticking one
        /// does not tick the other, so both can end up unticked.
        /// </summary>
        private void chkDefaultSize_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                chkUserSize.IsChecked = false;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
            
        }

        /// <summary>
        /// Counterpart of chkDefaultSize_Checked; with the default box unticked, btnCreate_Click
        /// stores "NonDefault".
        /// </summary>
        private void chkUserSize_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                chkDefaultSize.IsChecked = false;
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        //for back button
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // If either popup is open, the back key closes both popups and stays on the page;
            // otherwise the normal back navigation goes ahead.
            try
            {
                //set a boolean variable and check in backkeypress if true
                base.OnBackKeyPress(e);
                // Both states are read before anything is closed, so one back press closes
                // whichever popup is open.
                bool bl_SettingMenu = ContextMenuPopup.IsOpen;
                bool bl_AddMsgMenu = ContextMsgMenu.IsOpen;
                if (bl_SettingMenu || bl_AddMsgMenu)
                {
                    e.Cancel = true;
                    ContextMenuPopup.IsOpen = false;
                    ContextMsgMenu.IsOpen = false;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
            
        }
    }
}
