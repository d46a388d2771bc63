/*
 * Composes a postcard on canvas1 from the photo in ImageStore.imageStream, the autograph image in
 * ImageStore.image2Stream, and the message, font size and signature position held in ColorStore,
 * then saves the canvas as a JPEG to the media library. OnNavigatedTo picks a file name, resets
 * the canvas to image1 and calls CheckImageSize. That method decodes the photo into g_bmi and
 * picks the landscape or portrait layout by comparing pixel width and height. Each layout sizes
 * canvas1 and records that size in g_IntWidth and g_IntHeight, which getStreamFromCanvas uses as
 * bitmap and JPEG dimensions, so a layout must run before saving.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using Microsoft.Xna.Framework.Media;
using System.Windows.Shapes;
using PostCard2U.Resources;

namespace PostCard2U
{
   public partial class PhotoAutographDraw : PhoneApplicationPage
   {
       /// <summary>
       /// Decoded photo, shared between CheckImageSize, which measures it, and both draw methods,
       /// which use it as imgPhoto's source.
       /// </summary>
       BitmapImage g_bmi = null;
       private int ChkImgH;
       private int ChkImgW;

       /// <summary>
       /// Canvas size set by the last layout (1024x770 or 720x1280); zero until a draw method runs,
       /// and used as both render and JPEG size on save.
       /// </summary>
       int g_IntWidth;
       int g_IntHeight;
       /// <summary>
       /// Base name for the saved picture, also passed on to the next page as the fn query value.
       /// </summary>
       private string strFilenm;
       private string strFontSize;
       private int intFontsize;

       public PhotoAutographDraw()
       {
         InitializeComponent();
       }
       protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
       {
           base.OnNavigatedTo(e);
           try
           {
               SupportedOrientations = SupportedPageOrientation.Landscape;

               // The name is "Pcard_", today's date in short weekday-month-day-year form, "_" and
               // a number from 1 to 99, since Next excludes its upper bound; the suffix lowers but
               // does not remove the chance of a repeated name on the same day.
               Random r = new Random();
               int n = r.Next(1, 100);
               strFilenm = "Pcard_" + string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today)+"_"+ n;

               // Clearing drops elements added on an earlier visit; image1 is re-added so it is
               // the first child and sits beneath everything the draw methods add.
               canvas1.Children.Clear();
               canvas1.Children.Add(image1);
               CheckImageSize();
           }
           catch (Exception ex)
           {
              // Any failure during setup, including in the image check, sends the user back to the
              // main page.
              NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
           }
       }
      private void CheckImageSize()
      {
        try
        {
          g_bmi = new BitmapImage();
          g_bmi.CreateOptions = BitmapCreateOptions.DelayCreation;
          g_bmi.SetSource(ImageStore.imageStream);
          ChkImgH = g_bmi.PixelHeight;
          ChkImgW = g_bmi.PixelWidth;
          // A wider-than-tall photo, such as 1600x1200, gets the landscape layout, and a taller
          // one, such as 1200x1600, gets portrait; square photos also fall through to the
          // landscape layout.
          if (ChkImgW > ChkImgH)
          {
             DrawPhotoNow();
          }
          else if (ChkImgW < ChkImgH)
          {
            DrawPortraitPhotoNow();
          }
          else
          {
            DrawPhotoNow();
          }
        }
        catch (Exception ex)
        {
          NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }
      }
      private void DrawPhotoNow()
      {
      try
       {
        // Int32.Parse throws on null or non-numeric text; the catch then shows the Landscape error
        // and nothing is added to the canvas.
        int setPosition = Int32.Parse(ColorStore.m_SignPosition);
        int setFontsize = Int32.Parse(ColorStore.m_WordFontSize);
        //Create rectangle
        Rectangle r = new Rectangle();
        //Assign a picture for PostCard2U person signature
        BitmapImage bmiAutograph = new BitmapImage();
        bmiAutograph.SetSource(ImageStore.image2Stream);
        Image imgPhoto = new Image();
        Image imgAutograph = new Image();

        //Resize and customize imgPhoto
        imgPhoto.Stretch = Stretch.Fill;
        // Stretch.Fill forces the photo to 944x565 whatever its own aspect ratio.
        imgPhoto.Width = 944;
        imgPhoto.Height = 565;
        imgPhoto.Source = g_bmi;

        //Resize and customize imgAutograph
        imgAutograph.Stretch = Stretch.Fill;
        imgAutograph.Width = 240;
        imgAutograph.Height = 80;
        imgAutograph.Source = bmiAutograph;

        // The canvas and the border rectangle share the 1024x770 size, so the gray 4-unit stroke
        // outlines the whole card.
        canvas1.Width = 1024;
        canvas1.Height = 770;
        g_IntWidth = (int)canvas1.Width;
        g_IntHeight = (int)canvas1.Height;
        //Customize canvas size
        r.Width = 1024;
        r.Height = 770;

        //Customize SolidColorBrush
        SolidColorBrush s = new SolidColorBrush();
        s.Color = Colors.Gray;
        r.StrokeThickness = 4;
        r.Stroke = s;

        //Customize datetextblock
        TextBlock datetextblock = new TextBlock();
        datetextblock.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
        datetextblock.FontSize = 18;
        datetextblock.TextWrapping = System.Windows.TextWrapping.Wrap;
        datetextblock.Foreground = new SolidColorBrush(Colors.Gray);
        datetextblock.Width = 300;
        datetextblock.Height = 26;

        //Customize writetextblock
        TextBlock writetextblock = new TextBlock();
        writetextblock.Text = ColorStore.m_EnterMsg;
        writetextblock.FontSize = setFontsize;
        writetextblock.TextWrapping = System.Windows.TextWrapping.Wrap;
        writetextblock.Foreground = new SolidColorBrush(Colors.DarkGray);
        writetextblock.Width = 944;
        writetextblock.Height = 45;

        //Arrange positions for imgPhoto
       Canvas.SetLeft(imgPhoto, 40);
       Canvas.SetTop(imgPhoto, 15);

       //Arrange positions for writetextblock
       Canvas.SetLeft(writetextblock, 40);
       // Offsets count from the canvas top: the photo spans 15 to 580, the date starts at 585, the
       // message at 605, and the 80-high autograph at 665, ending at 745 inside the 770 canvas.
       Canvas.SetTop(writetextblock, (imgPhoto.Height +40));

       //Arrange positions for imgAutograph
       Canvas.SetLeft(imgAutograph, setPosition);
       Canvas.SetTop(imgAutograph, (imgPhoto.Height+100));

       //Arrange positions for datetextblock
       Canvas.SetLeft(datetextblock, 40);
       Canvas.SetTop(datetextblock, (imgPhoto.Height + 20));

       //Arrange positions for rectangle
       Canvas.SetLeft(r, 0);
       Canvas.SetTop(r, 0);

       //Set colors to canvas1
       canvas1.Background = new SolidColorBrush(Colors.White);

       //Add all contents in to canvas1
       canvas1.Children.Add(imgPhoto);
       canvas1.Children.Add(imgAutograph);
       canvas1.Children.Add(datetextblock);
       canvas1.Children.Add(writetextblock);
       canvas1.Children.Add(r);
       }
       catch
       {
         MessageBox.Show(AppResources.MsgCreatingPhotoErr, "Landscape", MessageBoxButton.OK);
       }

    }
      private void DrawPortraitPhotoNow()
      {
      try
      {
      int setPosition = Int32.Parse(ColorStore.m_SignPosition);
      int setFontsize = Int32.Parse(ColorStore.m_WordFontSize);
      //Create rectangle
       Rectangle r = new Rectangle();
       //Assign a picture for PostCard2U person signature
       BitmapImage bmiAutograph = new BitmapImage();
       bmiAutograph.SetSource(ImageStore.image2Stream);
       Image imgPhoto = new Image();
       Image imgAutograph = new Image();

       //Resize and customize imgPhoto
       imgPhoto.Stretch = Stretch.Fill;
       // In portrait, the photo is filled to 640x1067 on a 720x1280 canvas.
       imgPhoto.Height = 1067;
       imgPhoto.Width = 640;
       imgPhoto.Source = g_bmi;

       //Resize and customize imgAutograph
       imgAutograph.Stretch = Stretch.Fill;
       imgAutograph.Width = 240;
       imgAutograph.Height = 80;
       imgAutograph.Source = bmiAutograph;

       canvas1.Height = 1280;
       canvas1.Width = 720;
       g_IntWidth = (int)canvas1.Width;
       g_IntHeight = (int)canvas1.Height;
       //Customize canvas size
       r.Height = 1280;
       r.Width = 720;

       //Customize SolidColorBrush
       SolidColorBrush s = new SolidColorBrush();
       s.Color = Colors.Gray;
       r.StrokeThickness = 4;
       r.Stroke = s;

       //Customize datetextblock
       TextBlock datetextblock = new TextBlock();
       datetextblock.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
       datetextblock.FontSize = 18;
       datetextblock.TextWrapping = System.Windows.TextWrapping.Wrap;
       datetextblock.Foreground = new SolidColorBrush(Colors.Gray);
       datetextblock.Width = 300;
       datetextblock.Height = 30;

       //Customize writetextblock
       TextBlock writetextblock = new TextBlock();
       writetextblock.Text = ColorStore.m_EnterMsg;
       writetextblock.FontSize = setFontsize;
       writetextblock.TextWrapping = System.Windows.TextWrapping.Wrap;
       writetextblock.Foreground = new SolidColorBrush(Colors.DarkGray);
       writetextblock.Width = 640;
       writetextblock.Height = 45;

       //Arrange positions for imgPhoto
       Canvas.SetLeft(imgPhoto, 40);
       Canvas.SetTop(imgPhoto, 15);

       //Arrange positions for writetextblock
       Canvas.SetLeft(writetextblock, 40);
       // The photo spans 15 to 1082, the date starts at 1087, the message at 1105, and the
       // autograph at 1177, ending at 1257 within 1280.
       Canvas.SetTop(writetextblock,(imgPhoto.Height + 38));

       //Arrange positions for imgAutograph
       Canvas.SetLeft(imgAutograph, setPosition);
       Canvas.SetTop(imgAutograph, imgPhoto.Height + 110);

       //Arrange positions for datetextblock
       Canvas.SetLeft(datetextblock, 40);
       Canvas.SetTop(datetextblock, (imgPhoto.Height + 20));

       //Arrange positions for rectangle
       Canvas.SetLeft(r, 0);
       Canvas.SetTop(r, 0);

       //Set colors to canvas1
       canvas1.Background = new SolidColorBrush(Colors.White);

       //Add all contents in to canvas1
       canvas1.Children.Add(imgPhoto);
       canvas1.Children.Add(imgAutograph);
       canvas1.Children.Add(datetextblock);
       canvas1.Children.Add(writetextblock);
       canvas1.Children.Add(r);
       }
       catch
       {
         MessageBox.Show(AppResources.MsgCreatingPhotoErr, "Portrait", MessageBoxButton.OK);
       }
       }

       /// <summary>
       /// Saving runs only after the user confirms with OK; Cancel leaves the canvas and the media
       /// library untouched.
       /// </summary>
       private void btnSave_Click(object sender, RoutedEventArgs e)
       {
         try
         {
           //ask person want to save
             MessageBoxResult dr = MessageBox.Show(AppResources.MsgWantToSavePhoto, "Photo", MessageBoxButton.OKCancel);
             if (dr == MessageBoxResult.OK)
             {
                 getStreamFromCanvas(canvas1);
             }
         }
         catch
         {
             MessageBox.Show(AppResources.MsgSavingErr, "Message", MessageBoxButton.OK);
         }
       }

       /// <summary>
       /// Renders cn into a bitmap of the size recorded by the last layout, encodes it as a JPEG at
       /// quality 100, stores it as strFilenm plus ".jpg", and then moves to the next page.
       /// </summary>
       public void getStreamFromCanvas(UIElement cn)
       {
         try
         {
             //Create writeablebitmap
             WriteableBitmap wbm = new WriteableBitmap(g_IntWidth, g_IntHeight);
             // An empty TranslateTransform draws cn at its own origin, and Invalidate makes the
             // rendered pixels show up in the bitmap.
             wbm.Render(cn, new TranslateTransform());
             wbm.Invalidate();

             //Save photo to Media Library
             MemoryStream st = new MemoryStream();
             wbm.SaveJpeg(st, g_IntWidth, g_IntHeight, 0, 100);
             // SaveJpeg leaves the stream position at the end, so it is rewound to let the library
             // read the JPEG from its first byte.
             st.Seek(0, SeekOrigin.Begin);
           
             //Media Library
             MediaLibrary mLibrary = new MediaLibrary();

             mLibrary.SavePicture(strFilenm + ".jpg", st);
             MessageBox.Show(AppResources.MsgSavePhotoOK, "Saved", MessageBoxButton.OK);

             //goto next page
             NavigationService.Navigate(new Uri("/PhotoNotificationMsgDraw.xaml?fn="+ strFilenm, UriKind.Relative));
        }
        catch
         {
              MessageBox.Show(AppResources.MsgTryAgain, "Message", MessageBoxButton.OK);
        }
    }
  }
}
