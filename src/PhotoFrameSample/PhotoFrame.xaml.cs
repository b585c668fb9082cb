#region Using Directives

using PhotoFrameSample;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Diagnostics;
using System.Text;
using AppObjectsAndFunctions;
using KenBurnsEffect;

#endregion

namespace PhotoFrameSample
{
   /// <summary>
   /// A frame that displays images like a slideshow with a Ken-Burns-Effect.
   /// </summary>
   public partial class PhotoFrame : UserControl
   {
        #region Variables

        KenBurnsEffect.AppLocalDefs.PHOTO_PHRAME_WORKING_MODE workingMode;
        AppError error;
        double scaleFromMin, scaleFromMax, scaleFromDividingFactor, scaleToMin, scaleToMax, scaleToDividingFactor;
        int moveFromMin, moveFromMax, moveMin, moveMax;
        ucPhotoPhrame parentUcPhotoPhrame;

        #endregion

        #region Public Properties

       /// <summary>
       /// Identifies the Interval dependency property.
       /// </summary>
       public static readonly DependencyProperty IntervalProperty =
           DependencyProperty.Register("Interval", typeof(TimeSpan), typeof(PhotoFrame),
               new UIPropertyMetadata(TimeSpan.FromSeconds(5), 
                   new PropertyChangedCallback(HandleIntervalChanged)));

      /// <summary>
      /// Gets or sets the interval of switching images
      /// </summary>
      public TimeSpan Interval
      {
         get { return (TimeSpan)GetValue(IntervalProperty); }
         set { SetValue(IntervalProperty, value); }
      }

       /// <summary>
       /// Identifies the ImageFolder dependency property.
       /// </summary>
       public static readonly DependencyProperty ImageFolderProperty =
           DependencyProperty.Register("ImageFolder", typeof(string), typeof(PhotoFrame),
               new UIPropertyMetadata(null,
                   new PropertyChangedCallback(HandleImageFolderChanged)));

      /// <summary>
      /// Gets or sets the image folder to display on the frame
      /// </summary>
      public string ImageFolder
      {
         get { return (string)GetValue(ImageFolderProperty); }
         set { SetValue(ImageFolderProperty, value); }
      }

      static void HandleIntervalChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
      {
          PhotoFrame frame = (PhotoFrame)sender;
          frame.InitializeStoryboards();
          frame.m_switchImageTimer.Interval = frame.Interval;
          // This switches at once, so the new duration takes effect without waiting for the next
          // tick.
          frame.LoadNextImage();
      }

      static void HandleImageFolderChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
      {
          PhotoFrame frame = (PhotoFrame)sender;
          // A folder that does not exist, including null, leaves the current pictures in place.
          frame.LoadFolder((string)e.NewValue);
          frame.LoadNextImage();
      }

      #endregion

        #region Private Fields

      static string[] ValidExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".gif" };

      List<ImageSource> m_images = new List<ImageSource>();
      int m_currentSourceIndex;
      int m_currentCtrlIndex;
      Image[] m_imageControls;

      Storyboard m_moveStoryboard;

      DispatcherTimer m_switchImageTimer;

        #endregion

        #region Constructors

      /// <summary>
      ///  Constructs a PhotoFrame
      /// </summary>
      public PhotoFrame()
      {
          this.InitializeComponent();

          scaleFromMin = 1100;
           scaleFromMax = 1500;
           scaleFromDividingFactor = 1000;

           scaleToMin = 1100;
           scaleToMax = 1500;
           scaleToDividingFactor = 1000;

           moveFromMin = -50;
           moveFromMax = 50;

           moveMin = 0;
           moveMax = 0;
          
          InitializeStoryboards();

          //Values of the ctrl indices: 0,1,0,1, ... wobbling
          m_imageControls = new[] { c_image1, c_image2 };

          //Create Intervall timer
          m_switchImageTimer = new DispatcherTimer();
          // This holds the default 5 s until Interval changes. HandleIntervalChanged keeps the
          // timer in sync after that.
          m_switchImageTimer.Interval = Interval;
          m_switchImageTimer.Tick += (s, e) => LoadNextImage();

          // Ensure we are not doing stuff in Design-Time
          if (DesignerProperties.GetIsInDesignMode(this) == false)
          {
              // Start-Stop the timer depending on the visibility
              this.Loaded += (s, e) => { m_switchImageTimer.Start(); };
              // The timer only runs while the control is loaded, so a frame that has been removed
              // stops switching.
              this.Unloaded += (s, e) => { m_switchImageTimer.Stop(); };
          }
      }

      void InitializeStoryboards()
      {
          m_moveStoryboard = (Storyboard)FindResource("MoveStoryboard");
          
          //Set the storyboard duration to the selected interval
          m_moveStoryboard.Duration = new Duration(Interval.Add(TimeSpan.FromSeconds(1)));
          foreach (Timeline timeline in m_moveStoryboard.Children)
          {
              timeline.Duration = m_moveStoryboard.Duration;
              // Prohibit resolving the storyboard to a specific target
              Storyboard.SetTargetName(timeline, "");
          }
      }

        #endregion

        #region Public Methods

        public void LoadNextImage() 
      {
          // With no images the timer keeps ticking but nothing changes.
          if (m_images.Count == 0)
          {
              return;
          }

          int oldCtrlIndex = m_currentCtrlIndex;
          // The control index alternates 0, 1, 0, 1, so the outgoing picture stays visible while
          // it fades.
          m_currentCtrlIndex = (m_currentCtrlIndex + 1) % 2;
          // The index is advanced before use, so the first picture shown after a fresh start is
          // index 1 when there are at least two. A stale index from an earlier list is brought
          // back into range by the modulo.
          m_currentSourceIndex = (m_currentSourceIndex + 1) % m_images.Count;

          Image oldImage = m_imageControls[oldCtrlIndex];
          Image newImage = m_imageControls[m_currentCtrlIndex];

          ImageSource imageSource = m_images[m_currentSourceIndex];

          newImage.Source = imageSource;

          //Ensure we are not doing stuff in Designtime
          if (DesignerProperties.GetIsInDesignMode(this) == false)
          {
              // BeginAnimation replaces any opacity animation still running on that control. If
              // the interval is shorter than the 2 s fades, the opacity jumps to the From value.
              BeginFadeInImage(newImage);
              BeginFadeOutImage(oldImage);
              CreateAndStartKenBurnsEffect(newImage);
          }
      }

      void BeginFadeInImage(Image img)
      {
          DoubleAnimation animation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(2)));
          animation.Freeze();
          img.BeginAnimation(OpacityProperty, animation);
      }

      void BeginFadeOutImage(Image img)
      {
          DoubleAnimation animation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(2)));
          animation.Freeze();
          img.BeginAnimation(OpacityProperty, animation);
      }

      void CreateAndStartKenBurnsEffect(Image img)
      {
          // A new Random is seeded from the clock on every call, so switches made in quick
          // succession can draw the same values.
          Random rnd = new Random();
          // Scale bounds are integers that are divided afterwards, and the upper bound of Next is
          // exclusive. With 1100, 1500 and 1000 the scale is 1.100 to 1.499, for example 1234 /
          // 1000 = 1.234. The image is enlarged past the clipped bounds of the control.
          double scaleFrom = rnd.Next((int)scaleFromMin, (int)scaleFromMax) / scaleFromDividingFactor;
          double scaleTo = rnd.Next((int)scaleToMin, (int)scaleToMax) / scaleToDividingFactor;

          double moveFrom = 0;
          double moveTo = 0;

          foreach (Timeline timeline in m_moveStoryboard.Children)
          {
              DoubleAnimation animation = timeline as DoubleAnimation;
              if (animation != null)
              {
                  if (animation.Name == "moveX" || animation.Name == "moveY")
                  {
                      moveFrom = rnd.Next(moveFromMin, moveFromMax);
                      animation.From = moveFrom;

                      // moveMin and moveMax are both 0 by default, and Next(0, 0) returns 0, so
                      // every pan ends centred. A minimum larger than the maximum throws.
                      moveTo = rnd.Next(moveMin, moveMax);
                      animation.To = moveTo;
                  }
                  else if (animation.Name == "scaleX" || animation.Name == "scaleY")
                  {
                      animation.To = scaleTo;
                      animation.From = scaleFrom;
                  }
                  animation.Duration = m_moveStoryboard.Duration;
              }
              Storyboard.SetTarget(timeline, img);
          }
          m_moveStoryboard.Begin(img, true);

          // ParentUcPhotoPhrame must be set before the first switch with images loaded, or
          // this throws. The values are formatted with the current culture.
          parentUcPhotoPhrame.lblScaleFromValue.Text = scaleFrom.ToString();
          parentUcPhotoPhrame.lblScaleToValue.Text = scaleTo.ToString();
          // moveFrom and moveTo are overwritten for moveX and then moveY. The labels therefore
          // show only the moveY values, because moveY comes last in the storyboard.
          parentUcPhotoPhrame.lblMoveFromValue.Text = moveFrom.ToString();
          parentUcPhotoPhrame.lblMoveToValue.Text = moveTo.ToString();
      }

        ImageSource CreateImageSource(string file, bool forcePreLoad)
      {
          if (forcePreLoad)
          {
              BitmapImage image = new BitmapImage();
              image.BeginInit();
              image.UriSource = new Uri(file, UriKind.Absolute);
              // OnLoad decodes the whole file during EndInit. The file is not held open
              // afterwards, and a bad file throws here, inside the caller's try.
              image.CacheOption = BitmapCacheOption.OnLoad;
              image.EndInit();
              // The bitmaps are created on PLINQ worker threads and shown on the UI thread, which
              // is only possible once they are frozen.
              image.Freeze();

              return image;
          }

          else
          {
              BitmapImage image = new BitmapImage(new Uri(file, UriKind.Absolute));
              image.Freeze();

              return image;
          }
      }

        /// <summary>
        /// Like CreateImageSource, but a file that cannot be loaded is added to failedFiles and
        /// null is returned, so that one bad file does not stop the parallel query.
        /// </summary>
        ImageSource CreateImageSourceOrNull(string file, ConcurrentBag<string> failedFiles)
        {
            try
            {
                return CreateImageSource(file, true);
            }
            catch (Exception)
            {
                failedFiles.Add(file);
                return null;
            }
        }

        /// <summary>
        /// Load a folder with images. 
        /// The pictures are loaded in parallel and put into a random order.
        /// </summary>
        /// <param name="folder">parent folder of the pictures, has to exist</param>
      void LoadFolder(string folder)
      {
          if (Directory.Exists(folder) == true)
          {
              this.c_errorText.Visibility = Visibility.Hidden;

              Stopwatch sw = Stopwatch.StartNew();

              //Ensure we got an absolute path
              if (Path.IsPathRooted(folder) == false)
              {
                  // A relative path is resolved against the process's current directory.
                  folder = Path.Combine(Environment.CurrentDirectory, folder);
              }
              if (Directory.Exists(folder) == false)
              {
                  this.c_errorText.Text = "The specified folder does not exist: " + Environment.NewLine + folder;
                  this.c_errorText.Visibility = Visibility.Visible;
                  return;
              }

              ConcurrentBag<string> failedFiles = new ConcurrentBag<string>();

              // Access the parallel Extensions by using AsParallel 
              // The sort keys are made on several threads at once, so they come from Guid, which
              // is thread-safe, and not from a shared Random.
              var files = from file in new DirectoryInfo(folder).GetFiles().AsParallel()
                          where ValidExtensions.Contains(file.Extension, StringComparer.InvariantCultureIgnoreCase)
                          orderby Guid.NewGuid() // Importen fo Effect
                          select CreateImageSourceOrNull(file.FullName, failedFiles);

              //Save all files to our list
              m_images.Clear();
              // The query runs only here, after Clear. A file that fails to load is left out and
              // reported below, as LoadFiles does.
              m_images.AddRange(files.Where(image => image != null));

              sw.Stop();

              if (failedFiles.Count > 0)
              {
                  string errors = AppDefs.NEWLINE + string.Join(AppDefs.NEWLINE, failedFiles) + AppDefs.NEWLINE;
                  error = new AppError(AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED, AppPrimaryDefs.ERROR_TYPE_WARNING,
                      AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_DETAILS + AppDefs.NEWLINE + errors,
                      AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_DETAILS + AppDefs.NEWLINE + errors, AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_TEXT);
                  error.HandleError(true, false);
              }
          }
      }

      /// <summary>
      /// Load the selected Files
      /// </summary>
      /// <param name="files">array of full path names, which should exist</param>
      // Has a logic similar to LoadFolder, but needs to much effort to prevent overweich of code
      //Here are selected names passed over, so a random order is not necessary.
      public void LoadFiles(string[] files)
      {
          this.c_errorText.Visibility = Visibility.Hidden;

          Stopwatch sw = Stopwatch.StartNew();

          bool atLeastOneExceptionHappened = false;
          StringBuilder errors = new StringBuilder();
          // The error list starts with a newline so that each file name sits on its own line after
          // the details text.
          errors.Append(AppDefs.NEWLINE);

          List<ImageSource> files_to_load = new List<ImageSource>();

          foreach (string file in files)
          {
              // Missing files are skipped silently and are not listed in the warning. Only files
              // that exist but fail to load are reported.
              if (File.Exists(file))
              {
                  try
                  {
                      files_to_load.Add(CreateImageSource(file, true));
                  }
                    catch(Exception)
                   {
                       // Not critical, later on we take the files which the procedure can load
                       atLeastOneExceptionHappened = true;
                        errors.Append(file + AppDefs.NEWLINE);
                    }
                }
            }

            // LoadNextImage is not called here, so the new set appears on the next tick.
            m_images.Clear();
            // The previous pictures are replaced even when none could be loaded. An empty array
            // leaves the slideshow empty.
            m_images.AddRange(files_to_load);

            sw.Stop();

            if (atLeastOneExceptionHappened == true)
            {
                error = new AppError(AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED, AppPrimaryDefs.ERROR_TYPE_WARNING, 
                    AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_DETAILS + AppDefs.NEWLINE + errors,
                    AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_DETAILS + AppDefs.NEWLINE + errors,AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_TEXT);
                error.HandleError(true, false);
            }
        }

      #endregion

        #region Properties

      public KenBurnsEffect.AppLocalDefs.PHOTO_PHRAME_WORKING_MODE WorkingMode
      {
          get { return workingMode; }
          set { workingMode = value; }
      }

      /// <summary>
      /// Binding relevant for display reason
      /// </summary>
      public DispatcherTimer SwitchImageTimer
      {
          get { return m_switchImageTimer; }
          set { m_switchImageTimer = value; }
      }

      /// <summary>
      /// Binding relevant for display reason
      /// </summary>
      public double ScaleFromMin
      {
          get { return scaleFromMin; }
          set { scaleFromMin = value; }
      }

      /// <summary>
      /// Binding relevant for display reason
      /// </summary>
      public double ScaleFromMax
      {
          get { return scaleFromMax; }
          set { scaleFromMax = value; }
      }      

      public double ScaleFromDividingFactor
      {
          get { return scaleFromDividingFactor; }
          set { scaleFromDividingFactor = value; }
      }

      /// <summary>
      /// Binding relevant for display reason
      /// </summary>
      public double ScaleToMin
      {
          get { return scaleToMin; }
          set { scaleToMin = value; }
      }

      /// <summary>
      /// Binding relevant for display reason
      /// </summary>
      public double ScaleToMax
      {
          get { return scaleToMax; }
          set { scaleToMax = value; }
      }

      public double ScaleToDividingFactor
      {
          get { return scaleToDividingFactor; }
          set { scaleToDividingFactor = value; }
      }

      /// <summary>
      /// Binding relevant for display reason
      /// </summary>
      public int MoveMin
      {
          get { return moveMin; }
          set { moveMin = value; }
      }

      /// <summary>
      /// Binding relevant for display reason
      /// </summary>
      public int MoveMax
      {
          get { return moveMax; }
          set { moveMax = value; }
      }

      public ucPhotoPhrame ParentUcPhotoPhrame
      {
          get { return parentUcPhotoPhrame; }
          set { parentUcPhotoPhrame = value; }
      }

      #endregion

      #region ImageSources

          /// <summary>
          ///  For saving the order of the effect, we need the frames order to save and reconstruct the effect later
          /// </summary>
          public List<ImageSource> ImageSources
          {
              get { return m_images; }
              // The list is shared by reference, so changes made through this property affect the
              // running slideshow directly.
              set { m_images = value; }
          }

          #endregion

          #region Public Methods

          /// <summary>
          /// Alwas ok, if we should not be able to do the randomizing, we will not randomize
          /// </summary>
          public void RandomizeImageSources()
          {
              try
              {
                  m_switchImageTimer.IsEnabled = false;

                  if (m_images.Count > 0)
                  {
                      Random random = new Random();

                      int index1;
                      int index2;
                      ImageSource imageTemp;

                      // This makes one random pair swap per picture. Swaps where both indices are
                      // equal are skipped, so a single picture is left unchanged.
                      for (int i = 0; i < m_images.Count; i++)
                      {
                          index1 = random.Next(0, m_images.Count);
                          index2 = random.Next(0, m_images.Count);

                          if (index1 != index2)
                          {
                              imageTemp = m_images[index1];

                              m_images[index1] = m_images[index2];
                              m_images[index2] = imageTemp;
                          }
                      }
                  }
              }
              catch (Exception) { }
              finally
              {
                  // The timer is always enabled afterwards, even if it was stopped before the
                  // call, and its countdown restarts.
                  m_switchImageTimer.IsEnabled = true;
              }
          }

          #endregion

          /// <summary>
          /// Binding relevant for display reason
          /// </summary>
          public int MoveFromMax
          {
              get { return moveFromMax; }
              set { moveFromMax = value; }
          }

          /// <summary>
          /// Binding relevant for display reason
          /// </summary>
          public int MoveFromMin
          {
              get { return moveFromMin; }
              set { moveFromMin = value; }
          }
    }
}
