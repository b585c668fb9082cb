using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Shapes;
using AppObjectsAndFunctions;
using WPFAnimatedWaterEffectResources;
using PhotoFrameSample;
using System.Diagnostics;
using Keyboard = System.Windows.Input.Keyboard;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;

namespace KenBurnsEffect
{

    public partial class MainWindow : Window, InterfaceMainWindow
    {
        /// <summary>
        /// Shared helper for ruler bitmaps, canvas snapshots, size queries, bitmap disposal and
        /// export conversions. It is created in the constructor after the start-up check passes, so
        /// it stays null if the window shuts down early.
        /// </summary>
        private AppBitmapOperations bitmapOps;
        private AppTools tools;
        private bool tmpBoolShowCoordinates = true;
        /// <summary>
        /// Cached copies of canvasTop's fixed size, set once in the constructor.
        /// UpdateTopAndLeftIndicators uses them as the scrollable extent when it turns a scroll
        /// offset into a percentage.
        /// </summary>
        private double canvasWidth;
        private double canvasHeight;
        /// <summary>
        /// Holds the most recently generated GUID string. Drop and paste hand it to
        /// AddNewPointWithThisSpecification as the control's key, which OnControlDeleted later
        /// compares.
        /// </summary>
        private string guid;
        private AppError error;
        /// <summary>
        /// The control that keyboard shortcuts, photo-frame toggles and clipboard copy act on. It
        /// is set by a click, a hover, a duplication or the interface setter. It is reset to null
        /// whenever that control is deleted, so every command checks it for null first.
        /// </summary>
        private ucDraggableForApps lastUcClicked;
        /// <summary>
        /// Running counter stamped into each new control's ObjectToStoreValue. The first control
        /// added gets 1, the next 2, and so on. Only clearEverything_Click resets it to zero.
        /// </summary>
        private int orderOfPoint;
        /// <summary>
        /// Both flags default to true in the constructor and can be turned off by the settings
        /// file. Window_Closing writes them back to the local context.
        /// </summary>
        private bool showTextsAtTheTop = false;
        private bool showInitialImagesAtTheTop = false;
        private int showActionLabelCounter;
        /// <summary>
        /// Re-entrancy latch for ShowActionLabel: 1 means free and 0 means a fade is running. It
        /// matters because the fade pumps the message loop, which can deliver another key press
        /// that calls ShowActionLabel again.
        /// </summary>
        private int enterShowActionLabel = 1;

        private AppWinFormsOperations winFormsOps = null;

        /// <summary>
        /// Vignette and blend settings are seeded with defaults, overridden from the settings file,
        /// exposed through the properties near the end of the class and copied to the local context
        /// on close. The three channel bytes exist only to build vignetteColor.
        /// </summary>
        private short initialRadius;
        private byte vignetteShape;
        private short rotationDegrees;
        private short vignetteCoverage;
        private short blendZoneWidth;
        private short blendSmoothness;
        private byte vignetteColorR;
        private byte vignetteColorG;
        private byte vignetteColorB;
        private System.Windows.Media.Color vignetteColor;

        /// <summary>
        /// Scratch references to the photo frame stored in the selected control's
        /// ObjectToStoreTenthValue. They are reassigned on each use and own nothing.
        /// </summary>
        private ucPhotoPhrame tmpUcPhotoFrame = null;
        private ucPhotoPhrame tmpPhotoPhrame = null;

        private ucDraggableForApps forOnControlMoved;

        public MainWindow()
        {
            InitializeComponent();

            // APPLICATION_NAME still holding this placeholder text means start-up initialization
            // did not run. The window reports it, asks the application to shut down and returns
            // before tools, bitmapOps or any control is set up.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("To be Initialized At Program Start up"))
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_PLEASE_START_THE_APP_FROM_THE_SOURCEAPPLICATION1EXE_FILE,
                    AppPrimaryDefs.ERROR_TYPE_INFO,
                    AppDefs.ERROR_GUI_PLEASE_START_THE_APP_FROM_THE_SOURCEAPPLICATION1EXE_FILE_DETAILS,
                    AppDefs.ERROR_GUI_PLEASE_START_THE_APP_FROM_THE_SOURCEAPPLICATION1EXE_FILE_DETAILS,
                    AppDefs.ERROR_GUI_PLEASE_START_THE_APP_FROM_THE_SOURCEAPPLICATION1EXE_FILE_TEXT);

                error.HandleError(true, false);
                App.Current.Shutdown();

                return;
            }

            tools = new AppTools();
            bitmapOps = new AppBitmapOperations();

            // First and second thing to do put the window state to fullscreen
            this.WindowState = System.Windows.WindowState.Normal; // First make the window not maximized
            this.Top = 0; // Then position it at the top left
            this.Left = 0;

            // Vertical shift subtracted from the sample images' top positions. It is 45 for the
            // free edition, -15 for the full edition (which moves the images 15 px down), and 170
            // when the top texts are hidden, which overrides both.
            int verticalOffsetIfNoTextsAreShown = 0;

            winFormsOps = new AppWinFormsOperations();

            try
            {
                // The two edition names lead to different titles, label layouts and offsets. A
                // name matching neither keeps the default title and an offset of 0.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect Free"))
                {
                    this.Title = "Ken Burns Effect Free Version";
                    Canvas.SetLeft(lblVisitUs, Canvas.GetLeft(lblVisitUs) + 115);
                    label1.Visibility = System.Windows.Visibility.Hidden;
                    btnRegister.Visibility = System.Windows.Visibility.Hidden;

                    verticalOffsetIfNoTextsAreShown = 45;
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
                {
                    this.Title = AppPrimaryDefs.APPLICATION_CAPTION_TITLE_TEXT + " " + AppPrimaryDefs.APPLICATION_VERSION;

                    // The title shows the license type only when both the primary value and the
                    // active license key are non-empty. If either is empty, the title asks for a
                    // key. The same two-part test gates the paste, drop, settings and export
                    // features below.
                    if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                    AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                    {
                        this.Title = this.Title + " ∞ Please provide a valid license key to use all the features of the application!";
                    }
                    else if (!AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) &&
                        !AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                    {
                        this.Title = this.Title + " ∞ " + AppPrimaryCurrentContext.GetInstance().PrimaryBType + " License";
                    }

                    verticalOffsetIfNoTextsAreShown = -15;
                }
                // The icon is decoded from the packaged resource stream and stored in the shared
                // AppPrimaryDefs.ICON, so other windows can use the same frame.
                AppPrimaryDefs.ICON = BitmapFrame.Create(System.Windows.Application.GetResourceStream(new Uri("imageZoomPanIcon.ico", UriKind.RelativeOrAbsolute)).Stream);
                this.Icon = AppPrimaryDefs.ICON;

                string workingFolder = AppPrimaryCurrentContext.GetInstance().WorkingFolder;

                // Defaults are assigned before the settings file is read. A missing file, a null
                // table or a missing key therefore leaves these values in force.
                showTextsAtTheTop = true;
                showInitialImagesAtTheTop = true;

                initialRadius = 30;
                vignetteShape = 1;
                rotationDegrees = 45;
                vignetteCoverage = 100;
                blendZoneWidth = 40;
                blendSmoothness = 40;
                vignetteColorR = 20;
                vignetteColorG = 20;
                vignetteColorB = 240;
                vignetteColor =
                    System.Windows.Media.Color.FromArgb(255, vignetteColorR, vignetteColorG, vignetteColorB);

                string settingsFileName = AppDefs.FILES_APPLICATION_SETTINGS_FILE;
                string pathToMainFileApplicationSettings = System.IO.Path.Combine(workingFolder, settingsFileName);

                // Each setting is read on its own. A missing key keeps the default set above, and
                // a value that cannot be read or parsed falls back to that same default, so one
                // bad entry never blocks the rest.
                if (File.Exists(pathToMainFileApplicationSettings))
                {
                    AppStringOperations stringOps = new AppStringOperations();
                    Hashtable ht = stringOps.ReadPropertiesFromFileInHashTable(
                        pathToMainFileApplicationSettings, AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR);

                    if (ht != null)
                    {
                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP];
                                // The comparison ignores case but not other wording. "True" or
                                // "true" becomes "TRUE" and turns the flag on, while "yes", "1" or
                                // "TRUE " with a trailing space turn it off. A failure reading the
                                // value also turns the flag off.
                                if (value.ToString().ToUpper().Equals("TRUE"))
                                {
                                    showTextsAtTheTop = true;
                                }
                                else
                                {
                                    showTextsAtTheTop = false;
                                }
                            }
                            catch
                            {
                                showTextsAtTheTop = false;
                            }
                        }

                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP];
                                if (value.ToString().ToUpper().Equals("TRUE"))
                                {
                                    showInitialImagesAtTheTop = true;
                                }
                                else
                                {
                                    showInitialImagesAtTheTop = false;
                                }
                            }
                            catch
                            {
                                showInitialImagesAtTheTop = false;
                            }
                        }

                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_SHAPE))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_SHAPE];
                                // byte.Parse accepts only 0 to 255. A stored "300" throws an
                                // overflow and "abc" throws a format error, and both restore the
                                // shape value 1.
                                vignetteShape = byte.Parse(value.ToString());
                            }
                            catch
                            {
                                vignetteShape = 1;
                            }
                        }

                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_INITIAL_RADIUS))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_INITIAL_RADIUS];
                                // The short fields accept -32768 to 32767. A stored "40000"
                                // overflows and falls back to that setting's default, here 30. The
                                // same pattern repeats for rotation, coverage and both blend
                                // values.
                                initialRadius = short.Parse(value.ToString());
                            }
                            catch
                            {
                                initialRadius = 30;
                            }
                        }

                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_ROTATION_DEGREES))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_ROTATION_DEGREES];
                                rotationDegrees = short.Parse(value.ToString());
                            }
                            catch
                            {
                                rotationDegrees = 45;
                            }
                        }

                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COVERAGE))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COVERAGE];
                                vignetteCoverage = short.Parse(value.ToString());
                            }
                            catch
                            {
                                vignetteCoverage = 100;
                            }
                        }

                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_BLEND_ZONE_WIDTH))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_BLEND_ZONE_WIDTH];
                                blendZoneWidth = short.Parse(value.ToString());
                            }
                            catch
                            {
                                blendZoneWidth = 40;
                            }
                        }
                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_BLEND_SMOOTHNESS))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_BLEND_SMOOTHNESS];
                                blendSmoothness = short.Parse(value.ToString());
                            }
                            catch
                            {
                                blendSmoothness = 40;
                            }
                        }

                        // Each colour channel is parsed as a byte, so a channel stored as "256"
                        // reverts to its default (20, 20 or 240) while the other two keep their
                        // parsed values.
                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_R))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_R];
                                vignetteColorR = byte.Parse(value.ToString());
                            }
                            catch
                            {
                                vignetteColorR = 20;
                            }
                        }
                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_G))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_G];
                                vignetteColorG = byte.Parse(value.ToString());
                            }
                            catch
                            {
                                vignetteColorG = 20;
                            }
                        }
                        if (ht.Contains(AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_B))
                        {
                            try
                            {
                                object value = ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_B];
                                vignetteColorB = byte.Parse(value.ToString());
                            }
                            catch
                            {
                                vignetteColorB = 240;
                            }
                        }

                        // The colour is rebuilt only after a table was read, with alpha fixed at
                        // 255. For example, channels R=10, G=200, B=30 from the file give an
                        // opaque colour (255,10,200,30).
                        vignetteColor =
                            System.Windows.Media.Color.FromArgb(255, vignetteColorR, vignetteColorG, vignetteColorB);
                    }
                }

                // The canvas is given a fixed size far larger than a screen, so the scroll viewer
                // always has room to scroll. Both sizes are cached for the indicator percentage
                // math.
                canvasTop.Width = 6050;
                canvasTop.Height = 4070;

                canvasWidth = canvasTop.Width;
                canvasHeight = canvasTop.Height;

                // Maximizing comes after the window was placed at the top-left in the Normal
                // state. The size change raises Window_SizeChanged, which fits scrollViewer1 to
                // the new window size.
                this.WindowState = System.Windows.WindowState.Maximized;

                WPFAnimatedWaterEffectResources.Class1 animatedWaterEffectResourcesObject =
                        new WPFAnimatedWaterEffectResources.Class1();

                // Hiding the texts frees the band they used, so the sample images move up by 170.
                // Their rows then start at 220-170=50 and 590-170=420.
                if (showTextsAtTheTop == false)
                {
                    verticalOffsetIfNoTextsAreShown = 170;

                    label1.Visibility = System.Windows.Visibility.Hidden;
                    label2.Visibility = System.Windows.Visibility.Hidden;
                    label3.Visibility = System.Windows.Visibility.Hidden;
                    label5.Visibility = System.Windows.Visibility.Hidden;
                }

                // The four samples form a two-by-two grid with 10 px gaps. The left column at x=10
                // is 600 wide and ends at 610, and the right column starts at 620. Rows are 360
                // tall, so the first row ends at 220+360=580 and the second starts at 590, both
                // before the vertical offset is applied.
                if (showInitialImagesAtTheTop)
                {
                    ucDraggableForApps initialImage = AddNewPointWithThisSpecification(
                    string.Empty,
                    string.Empty,
                    10,
                    220 - verticalOffsetIfNoTextsAreShown,
                    "images/water-lily-3504363_640.jpg");

                    initialImage.AllowSizeHigherThan200ForTrial = true;
                    initialImage.Width = 600;
                    initialImage.Height = 360;

                    initialImage = AddNewPointWithThisSpecification(
                    string.Empty,
                    string.Empty,
                    620,
                    220 - verticalOffsetIfNoTextsAreShown,
                    "images/waters-g20f9f0a39_640.jpg");
                    initialImage.AllowSizeHigherThan200ForTrial = true;

                    initialImage.Width = 640;
                    initialImage.Height = 360;

                    initialImage = AddNewPointWithThisSpecification(
                    string.Empty,
                    string.Empty,
                    10,
                    590 - verticalOffsetIfNoTextsAreShown,
                    "images/island-gc01afb8d9_640.png");
                    initialImage.AllowSizeHigherThan200ForTrial = true;

                    initialImage.Width = 600;
                    initialImage.Height = 360;

                    initialImage = AddNewPointWithThisSpecification(
                    string.Empty,
                    string.Empty,
                    620,
                    590 - verticalOffsetIfNoTextsAreShown,
                    "images/tulip-634023_640.jpg");
                    initialImage.AllowSizeHigherThan200ForTrial = true;

                    initialImage.Width = 640;
                    initialImage.Height = 360;
                }

            }
            catch (Exception ex)
            {
                // Any failure while loading settings or placing samples is reported. The window
                // still opens with whatever state was reached before the exception.
                error = new AppError(
                    AppDefs.ERROR_GUI_INITIALIZATION_ERROR,
                    AppDefs.ERROR_GUI_INITIALIZATION_ERROR_DETAILS,
                    ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_INITIALIZATION_ERROR_TEXT);

                error.HandleError(true, false);
            }
        }

        private void btnDraw_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is modeless with this window as owner, so it stays above the main window
            // and closes with it while the canvas remains usable.
            DefaultImages defaultImages = new DefaultImages(this);
            defaultImages.Owner = this;
            defaultImages.Show();
        }

        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            // Registration is offered only in the full edition. In any other edition the button
            // does nothing, and the free edition already hid it in the constructor.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
            {
                EnterLicense enterLicense = new EnterLicense(this);

                enterLicense.ParentWindow = this;
                enterLicense.Owner = this;
                enterLicense.ShowDialog();
            }
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
            {
                // An unlicensed full edition shows an informational message. Execution continues
                // after it, so the Change dialog below opens in both cases.
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {
                    error = new AppError(
                        AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP,
                        AppPrimaryDefs.ERROR_TYPE_INFO,
                        AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS,
                        AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS,
                        AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_TEXT);

                    error.HandleError(true, false);
                }
                Change change = new Change(this);
                change.ShowDialog();

                // After the modal dialog closes, the current values are pushed to every non-copy
                // control on the canvas. This happens only when some control has been selected.
                if (lastUcClicked != null)
                {
                    List<ucDraggableForApps> appDraggablesInThisCanvasAlsoIfWeCameWithMouseEventAndAControl =
                        GetListOfUcDraggablesInThisCanvas(canvasTop);

                    foreach (ucDraggableForApps ucDraggableForApps in appDraggablesInThisCanvasAlsoIfWeCameWithMouseEventAndAControl)
                    {
                        PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(ucDraggableForApps);
                    }
                }
            }
        }

        private void canvasTop_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // The link's absolute URI is handed to the operating system through Process.Start.
                // Any failure, such as no handler for the scheme, shows an error instead of
                // throwing, and the event is marked handled only on success.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION,
                    AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_TEXT);

                error.HandleError(true, false);
            }
        }

        private void scrollViewer1_Drop(object sender, DragEventArgs e)
        {
            
        }

        private void scrollViewer1_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Rulers and position markers are redrawn on every scroll change, so both follow the
            // viewport as it moves.
            UpdateTopAndLeftIndicators();
            UpdateMeasurementImageIndicators();

            // canvas2 stays pinned to the top-right of the visible area by adding the scroll
            // offsets. For example, HorizontalOffset 1000, canvas1 width 1920 and canvas2 width
            // 300 give a left of 1000+1920-300-50=2570 in canvas coordinates.
            Canvas.SetLeft(canvas2, scrollViewer1.HorizontalOffset + canvas1.ActualWidth - canvas2.ActualWidth - 50);
            Canvas.SetTop(canvas2, scrollViewer1.VerticalOffset);
        }

        public void UpdateMeasurementImageIndicators()
        {
            // Each ruler is a 20 px strip as long as canvas1, drawn from the current scroll offset
            // so its marks start at the first visible canvas pixel. The System.Drawing bitmap is
            // disposed right after each conversion to release its GDI+ resources.
            System.Drawing.Bitmap bitmap =
                bitmapOps.BuildMeasurementBitmapForX((int)(canvas1.ActualWidth), 20, (int)scrollViewer1.HorizontalOffset);

            imgMeasurementIndicatorX.Width = canvas1.ActualWidth;
            imgMeasurementIndicatorX.Source = bitmapOps.GetBitmapImageFromBitmap(bitmap);
            bitmap.Dispose();

            bitmap = bitmapOps.BuildMeasurementBitmapForY(20, (int)(canvas1.ActualHeight), (int)scrollViewer1.VerticalOffset);

            imgMeasurementIndicatorY.Height = canvas1.ActualHeight;
            imgMeasurementIndicatorY.Source = bitmapOps.GetBitmapImageFromBitmap(bitmap);
            bitmap.Dispose();
        }

        public void UpdateTopAndLeftIndicators()
        {
            double offsetX = scrollViewer1.HorizontalOffset;
            // The offset becomes a percentage of the scrollable range and is then mapped onto the
            // window width minus 77 px of margins. For example, offset 500 with canvasWidth 6050
            // and viewer width 1885 gives 500*100/4165≈12.0%. With ActualWidth 1920 that is
            // 12.0*1843/100≈221, plus 17 gives a marker at about 238.
            double offsetXPercents = (offsetX * 100.0) / (canvasWidth - scrollViewer1.Width);
            double offsetXPercentOfTotalWidth = offsetXPercents * (this.ActualWidth - 77.0);

            Canvas.SetLeft(imgIndicatorX, (offsetXPercentOfTotalWidth / 100) + 17);

            double offsetY = scrollViewer1.VerticalOffset;
            // The vertical marker follows the same steps with 95 px of margins. For example,
            // offset 300 with canvasHeight 4070 and viewer height 1025 gives 30000/3045≈9.85%.
            // With ActualHeight 1080 that is 9.85*985/100≈97, plus 18 gives about 115.
            double offsetYPercents = (offsetY * 100.0) / (canvasHeight - scrollViewer1.Height);
            double offsetYPercentOfTotalHeight = offsetYPercents * (this.ActualHeight - 55 - 22 - 18);

            Canvas.SetTop(imgIndicatorY, (offsetYPercentOfTotalHeight / 100) + 18);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Each dimension is taken from the actual size when it is non-zero, otherwise from
                // the requested Width or Height, so the 1000 and 750 starting values are always
                // replaced. Any layout exception is swallowed so resizing never raises an error.
                double w = 1000;
                if (this.ActualWidth != 0)
                {
                    w = this.ActualWidth;
                }
                else
                {
                    w = this.Width;
                }

                double h = 750;

                if (this.ActualHeight != 0)
                {
                    h = this.ActualHeight;
                }
                else
                {
                    h = this.Height;
                }

                // The viewer keeps a 35 px margin on the right and 55 px at the bottom for rulers
                // and indicators. For example, a 1920x1080 window gives a 1885x1025 viewer.
                scrollViewer1.Width = w - 35;
                scrollViewer1.Height = h - 55;

                Canvas.SetTop(canvasTop, 0);

                Canvas.SetLeft(canvas2, canvas1.ActualWidth - canvas2.ActualWidth - 35);
                
                Canvas.SetTop(canvas2, scrollViewer1.VerticalOffset);

                canvas1.Width = w;
                canvas1.Height = h;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The view scrolls one pixel per mouse-move event while the pointer is in an edge band:
        /// the bottom 55 px, the top 15 px, the left 15 px or the right 28 px. The vertical and
        /// horizontal checks are independent, so a corner scrolls on both axes. For example, at
        /// height 1080 any y above 1025 scrolls down.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.GetPosition(this).Y > this.ActualHeight - 55)
            {
                if (e.GetPosition(this).X   < this.ActualWidth)
                {
                    scrollViewer1.ScrollToVerticalOffset(scrollViewer1.VerticalOffset + 1);
                }
            }
            else if (e.GetPosition(this).Y < 15)
            {
                scrollViewer1.ScrollToVerticalOffset(scrollViewer1.VerticalOffset - 1);
            }

            if (e.GetPosition(this).X < 15)
            {
                scrollViewer1.ScrollToHorizontalOffset(scrollViewer1.HorizontalOffset - 1);
            }
            else if (e.GetPosition(this).X > this.ActualWidth - 28)
            {
                scrollViewer1.ScrollToHorizontalOffset(scrollViewer1.HorizontalOffset + 1);
            }
        }

        /// <summary>
        /// The following function is called when we want to know if we reached the limit of a trial version of
        /// 10 images in the canvas.
        /// </summary>
        /// <returns></returns>
        public int GetDraggableControlsOnMainCanvas()
        {
            int count = 0;
            // Copy controls sit on the same canvas as their originals but are skipped here. An
            // image and its copy therefore count as one toward the limit of 10.
            foreach (var uiControl in canvasTop.Children)
            {
                if (uiControl is AppObjectsAndFunctions.ucDraggableForApps)
                {
                    if (uiControl is ucDraggableForApps &&
                    !((AppObjectsAndFunctions.ucDraggableForApps)uiControl).IsCopyControl)
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.Z)
                {
                    if (lastUcClicked != null)
                    {
                    }
                }
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.Y)
                {
                }
            }
            catch (Exception ex)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS +
                        ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_TEXT);

                error.HandleError(true, false);
            }
        }

        public void ShowHideImageKenBurnsEffect(AppLocalDefs.PHOTO_PHRAME_WORKING_MODE workingModeParam)
        {
            // With no selection nothing happens. The first call for a control creates its frame,
            // and later calls toggle between the plain image and the running frame.
            if (lastUcClicked != null)
            {
                if (!(lastUcClicked.ObjectToStoreTenthValue is PhotoFrameSample.ucPhotoPhrame))
                {
                    CreateUcVignetteAndShowItInPlaceOfLastUcClicked(lastUcClicked, workingModeParam);
                }
                else
                {
                    tmpUcPhotoFrame = (ucPhotoPhrame)(lastUcClicked.ObjectToStoreTenthValue);

                    if (workingModeParam == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
                    {
                        tmpUcPhotoFrame.ShowHideTopControlBar(System.Windows.Visibility.Visible);
                    }


                    // If the frame's timer is running, this call turns it off: the timer stops,
                    // the new mode is recorded, the frame is hidden and the original image is
                    // shown again.
                    if (tmpUcPhotoFrame.IsTimerStarted())
                    {
                        tmpUcPhotoFrame.StartStopPhotoFrameTimer(false);
                        tmpUcPhotoFrame.WorkingMode = workingModeParam;

                        tmpUcPhotoFrame.Visibility = System.Windows.Visibility.Hidden;
                        lastUcClicked.Image1.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        tmpUcPhotoFrame.WorkingMode = workingModeParam;

                        // Starting again rebuilds the image list for the requested mode, so
                        // switching from a single image to all canvas images takes effect here.
                        // The frame is then resized to the container's current actual size, which
                        // may have changed while it was hidden.
                        tmpUcPhotoFrame.ImageSources = GetListOfImageSources(lastUcClicked, workingModeParam);
                        tmpUcPhotoFrame.LoadNextImageForPhotoPhrame();
                        tmpUcPhotoFrame.StartStopPhotoFrameTimer(true);

                        lastUcClicked.Image1.Visibility = System.Windows.Visibility.Hidden;

                        tmpUcPhotoFrame.Width = lastUcClicked.ActualWidth;
                        tmpUcPhotoFrame.Height = lastUcClicked.ActualHeight;

                        tmpUcPhotoFrame.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The scratch reference is reset on every key release and filled only when the
                // selected control already owns a photo frame.
                tmpPhotoPhrame = null;

                if (lastUcClicked != null && lastUcClicked.ObjectToStoreTenthValue != null &&
                    lastUcClicked.ObjectToStoreTenthValue is ucPhotoPhrame)
                {
                    tmpPhotoPhrame = (ucPhotoPhrame)(lastUcClicked.ObjectToStoreTenthValue);
                }

                // Modifiers are read with Keyboard.IsKeyDown at release time, so Ctrl must still
                // be held when the letter key comes up. Only the left Ctrl counts for these
                // shortcuts.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.H)
                {
                    if (lastUcClicked != null && lastUcClicked.ObjectToStoreTenthValue != null &&
                    lastUcClicked.ObjectToStoreTenthValue is ucPhotoPhrame)
                    {
                        ((ucPhotoPhrame)(lastUcClicked.ObjectToStoreTenthValue)).ShowHideTopControlBar();
                    }
                }
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.W)
                {
                    ShowHideImageKenBurnsEffect(AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.IMAGES_ON_CANVAS);
                }
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.F)
                {
                    ShowHideImageKenBurnsEffect(AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER);
                }
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.I)
                {
                    ShowHideImageKenBurnsEffect(AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.THIS_IMAGE_ONLY);
                }
                else if (e.Key.Equals(Key.B) && Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftShift))
                {
                    try
                    {
                        List<ucDraggableForApps> appDraggablesInThisCanvasAlsoIfWeCameWithMouseEventAndAControl =
                            GetListOfUcDraggablesInThisCanvas(canvasTop);

                        foreach (ucDraggableForApps draggable in appDraggablesInThisCanvasAlsoIfWeCameWithMouseEventAndAControl)
                        {
                            // Each border is flipped from its own state, so a canvas with some
                            // borders shown and some hidden keeps that mix, just inverted.
                            draggable.ShowHideBorderForImage(!draggable.IsImageBorderVisible);
                        }
                    }
                    catch
                    {

                    }
                }
                else if (e.Key.Equals(Key.B) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    try
                    {
                        if (lastUcClicked != null)
                        {
                            lastUcClicked.ShowHideBorderForImage(!lastUcClicked.IsImageBorderVisible);
                        }
                    }
                    catch
                    {

                    }
                }
                else if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && e.Key == Key.Return)
                {
                    // Either Ctrl key with Enter resizes the selected control to its image's
                    // dimensions.
                    AppCanvasOperations cOps = new AppCanvasOperations();
                    cOps.SetUcDraggableToImageWidthAndHeight(lastUcClicked);
                }
                else if (e.Key == Key.Delete)
                {
                    // Make Sure This Does Not Delete Controls Used In Adjusting The Coordinates Only
                    if (lastUcClicked == null)
                        return;

                    // Controls that must not be removed by the Delete key, such as those used only
                    // for adjusting coordinates, opt out through CanBeDeletedFromKey.
                    if (!lastUcClicked.CanBeDeletedFromKey)
                        return;

                    if (lastUcClicked.ObjectToStoreTenthValue is ucPhotoPhrame)
                    {
                        tmpPhotoPhrame = (ucPhotoPhrame)lastUcClicked.ObjectToStoreTenthValue;

                        // Deleting is refused while the control's photo frame is visible. The user
                        // first has to stop the frame with the same Ctrl shortcut that started it.
                        if (tmpPhotoPhrame.Visibility == System.Windows.Visibility.Visible)
                        {
                            // Prevent the deletion if the ucPhotoPhrame is visible
                            return;
                        }
                    }

                    string description = string.Empty;

                    if (lastUcClicked.ObjectToStoreSecondValue != null)
                    {
                        description = lastUcClicked.ObjectToStoreThirdValue.ToString();
                    }

                    // CallCommand detaches events, stops any frame timer, removes the control and
                    // its copy from the canvas and disposes the bitmaps. The selection is then
                    // cleared so no later key acts on the removed control.
                    CallCommand("DELETE", lastUcClicked);
                    lastUcClicked = null;
                }
                else if (e.Key.Equals(Key.Q) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    if (lastUcClicked != null)
                    {
                        // Opacity moves in steps of 5 between bounds set by the checks. An
                        // increase applies only below 100, so 95 becomes 100 and 100 stays 100.
                        // SavedOpacity 75 gives Opacity 0.75.
                        if (lastUcClicked.SavedOpacity < 100)
                        {
                            lastUcClicked.SavedOpacity = lastUcClicked.SavedOpacity + 5;
                        }

                        lastUcClicked.Opacity = ((double)lastUcClicked.SavedOpacity) / 100;

                        ShowActionLabel(
                            lastUcClicked, "OPACITY INCREASED TO " + lastUcClicked.SavedOpacity,
                            5, 10);
                    }
                }
                else if (e.Key.Equals(Key.A) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    if (lastUcClicked != null)
                    {
                        // A decrease applies only above 5, so 10 becomes 5 and 5 stays 5. The
                        // control can therefore never fade away completely through this key.
                        if (lastUcClicked.SavedOpacity > 5)
                        {
                            lastUcClicked.SavedOpacity = lastUcClicked.SavedOpacity - 5;
                        }

                        lastUcClicked.Opacity = ((double)lastUcClicked.SavedOpacity) / 100;

                        ShowActionLabel(
                            lastUcClicked, "OPACITY DECREASED TO " + lastUcClicked.SavedOpacity,
                            5, 10);
                    }
                }
                else if (!Keyboard.IsKeyDown(Key.LeftCtrl) &&
                    (e.Key == Key.W || e.Key == Key.S || e.Key == Key.A || e.Key == Key.D))
                {
                    if (lastUcClicked != null)
                    {
                        if (e.Key == Key.W)
                        {
                            Canvas.SetTop(lastUcClicked, Canvas.GetTop(lastUcClicked) - 1);
                        }
                        else if (e.Key == Key.S)
                        {
                            Canvas.SetTop(lastUcClicked, Canvas.GetTop(lastUcClicked) + 1);
                        }
                        else if (e.Key == Key.A)
                        {
                            Canvas.SetLeft(lastUcClicked, Canvas.GetLeft(lastUcClicked) - 1);
                        }
                        else if (e.Key == Key.D)
                        {
                            Canvas.SetLeft(lastUcClicked, Canvas.GetLeft(lastUcClicked) + 1);
                        }

                        Call_OnControlMoved(lastUcClicked, EventArgs.Empty);
                    }
                }
                else if (e.Key.Equals(Key.V) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    Call_getImageFromClipboard_Click();
                }
                else if (e.Key.Equals(Key.C) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    Call_putImageInClipboard();
                }
                else if (e.Key.Equals(Key.F1))
                {
                    Help helpWindow = new Help();
                    helpWindow.ShowDialog();
                }
                else if (e.Key.Equals(Key.T) && lastUcClicked != null)
                {
                    lastUcClicked.Call_WriteSomething();
                }

                // Focus is taken back so the next key reaches this window. Up and Down are
                // excluded so they can keep working in whatever element currently has focus.
                if (e.Key != Key.Up && e.Key != Key.Down && !this.IsFocused)
                {
                    this.Focus();
                }
            }
            catch (Exception ex)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS +
                        ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_TEXT);

                error.HandleError(true, false);
            }
        }

        public void PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(ucDraggableForApps inThisUcDraggable)
        {
        }

        public void CreateUcVignetteAndShowItInPlaceOfLastUcClicked(ucDraggableForApps currentUcClicked, AppLocalDefs.PHOTO_PHRAME_WORKING_MODE workingModeParam)
        {
            // The frame is created only once per control and stored in ObjectToStoreTenthValue,
            // which is how later toggles, clicks and deletes find it. It is added to the control's
            // own inner canvas at the control's current size, and the original image is hidden
            // while the frame shows.
            if (!(currentUcClicked.ObjectToStoreTenthValue is PhotoFrameSample.ucPhotoPhrame))
            {
                ucPhotoPhrame ucPhotoPhrame = new ucPhotoPhrame();

                ucPhotoPhrame.MainWindowObject = this;
                ucPhotoPhrame.DraggableForAppsContainer = currentUcClicked;
                currentUcClicked.ObjectToStoreTenthValue = ucPhotoPhrame;
                ucPhotoPhrame.WorkingMode = workingModeParam;

                ucPhotoPhrame.ImageSources = GetListOfImageSources(currentUcClicked, workingModeParam);
                ucPhotoPhrame.LoadNextImageForPhotoPhrame();

                ucPhotoPhrame.Width = currentUcClicked.ActualWidth;
                ucPhotoPhrame.Height = currentUcClicked.ActualHeight;

                ucPhotoPhrame.Visibility = System.Windows.Visibility.Visible;
                currentUcClicked.Canvas1.Children.Add(ucPhotoPhrame);

                currentUcClicked.Image1.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        public List<ImageSource> GetListOfImageSources(ucDraggableForApps currentUcClickedParam, AppLocalDefs.PHOTO_PHRAME_WORKING_MODE workingModeParam)
        {
            // FOLDER and THIS_IMAGE_ONLY both start with the selected image alone, and
            // IMAGES_ON_CANVAS gathers every non-copy image on the canvas. Each source is cloned,
            // so the frame works on its own copies and not on the sources the canvas controls
            // display.
            List<ImageSource> imageSources = new List<System.Windows.Media.ImageSource>();

            if (workingModeParam == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
            {
                if (currentUcClickedParam != null)
                {
                    imageSources.Add(currentUcClickedParam.Image1.Source.Clone());
                }
            }
            else if (workingModeParam == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.THIS_IMAGE_ONLY)
            {
                if (currentUcClickedParam != null)
                {
                    imageSources.Add(currentUcClickedParam.Image1.Source.Clone());
                }
            }
            else if (workingModeParam == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.IMAGES_ON_CANVAS)
            {
                // Images are collected in the canvas Children order, which is the order the
                // controls were added, and controls without an image or source are skipped. For
                // example, four sample images plus one drop gives five sources.
                foreach (var ucDraggableControl in canvasTop.Children)
                {
                    if(ucDraggableControl is ucDraggableForApps)
                    {
                        ucDraggableForApps tmpUC = (ucDraggableForApps)ucDraggableControl;

                        if(!tmpUC.IsCopyControl && tmpUC.Image1 != null && tmpUC.Image1.Source != null)
                        {
                            imageSources.Add(tmpUC.Image1.Source.Clone());
                        }
                    }
                }
            }

            return imageSources;
        }
        public void Call_getImageFromClipboard_Click()
        {
            getImageFromClipboard_Click(null, null);
        }

        private void Grid_Drop(object sender, DragEventArgs e)
        {
            try
            {
                // An unlicensed full edition refuses every drop, and the free edition refuses file
                // drops. Both show an informational message and return before anything is added.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
                {
                    if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                    AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                    {
                        error = new AppError(
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE,
                            AppPrimaryDefs.ERROR_TYPE_INFO,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);

                        error.HandleError(true, false);

                        return;
                    }
                }

                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect Free"))
                    {
                        error = new AppError(
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE,
                            AppPrimaryDefs.ERROR_TYPE_INFO,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);

                        error.HandleError(true, false);

                        return;
                    }

                    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                    if (files.Length > 0)
                    {
                        List<string> actualFilesToTreat = new List<string>();

                        string[] tmpPassingArray;
                        // A dropped folder adds only its top-level files, because
                        // Directory.GetFiles does not recurse, and paths that are neither folders
                        // nor files are ignored. Non-image files are not filtered here. They fail
                        // at load time and are reported below.
                        foreach (string fileOrFolder in files)
                        {
                            if (Directory.Exists(fileOrFolder))
                            {
                                tmpPassingArray = Directory.GetFiles(fileOrFolder);

                                foreach (string item in tmpPassingArray)
                                {
                                    actualFilesToTreat.Add(item);
                                }
                            }
                            else if (File.Exists(fileOrFolder))
                            {
                                actualFilesToTreat.Add(fileOrFolder);
                            }
                        }

                        bool problemOccured = false;
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.Append(AppDefs.NEWLINE);

                        foreach (string file in actualFilesToTreat)
                        {
                            try
                            {
                                // Each file gets its own new GUID as its key, so deleting one of
                                // these controls through its delete event removes only that
                                // control.
                                guid = Guid.NewGuid().ToString();

                                BitmapImage bmp = tools.GetBitmapImageFromDiskUsingFileStream(file, 400, true);

                                // The drop point is in window coordinates, so the scroll offsets
                                // are added to get canvas coordinates. For example, a drop at
                                // (200,150) with offsets (1000,400) lands at (1200,550). All files
                                // from one drop share that point and stack on top of each other.
                                ucDraggableForApps uc = AddNewPointWithThisSpecification(
                                string.Empty,
                                guid,
                                (int)(e.GetPosition(this).X + scrollViewer1.HorizontalOffset),
                                (int)(e.GetPosition(this).Y + scrollViewer1.VerticalOffset),
                                string.Empty);

                                uc.Image1.Source = bmp;

                                // The control is resized to the size reported for its loaded
                                // bitmap, with each side at least 30 px. For example, a 20x500
                                // result becomes 30x500, so very thin images can still be grabbed.
                                System.Drawing.Size size = bitmapOps.GetSizeOfBitmapInsideUcDraggable(uc);

                                if (size.Width < 30)
                                {
                                    size.Width = 30;
                                }
                                if (size.Height < 30)
                                {
                                    size.Height = 30;
                                }

                                uc.Width = size.Width;
                                uc.Height = size.Height;
                            }
                            catch (Exception)
                            {
                                // A failing file is recorded and the loop goes on, so one bad file
                                // does not stop the others. All failures are listed together in a
                                // single warning afterwards.
                                stringBuilder.Append(file + AppDefs.NEWLINE);
                                problemOccured = true;
                            }
                        }

                        if(problemOccured)
                        {
                            error = new AppError(
                                AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED,
                                AppPrimaryDefs.ERROR_TYPE_WARNING,
                                AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_DETAILS +
                                AppDefs.NEWLINE + stringBuilder,
                                AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_DETAILS +
                                AppDefs.NEWLINE + stringBuilder,
                                AppDefs.ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_TEXT);

                            error.HandleError(true, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE,
                    AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_DETAILS,
                    ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_TEXT);

                error.HandleError(true, false);
            }
        }

        /// <summary>
        /// Creates a control, wires its four events to this window, stamps order, segment type and
        /// key into its value slots and adds it to canvasTop at the given position. Null
        /// coordinates place it at half the window's actual size. The control is returned even when
        /// setup threw part way through, so callers always receive an object.
        /// </summary>
        public ucDraggableForApps AddNewPointWithThisSpecification(
            string segmentType, string pointGUID, int? positionX, int? positionY, string pathToImage)
        {
            ucDraggableForApps uc = new ucDraggableForApps(canvasTop);

            try
            {
                uc.ControlMovedEvent += new EventHandler<EventArgs>(OnControlMoved);
                uc.ControlDeletedEvent += new EventHandler<EventArgs>(OnControlDeleted);
                uc.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);
                uc.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
                orderOfPoint = orderOfPoint + 1;
                uc.ObjectToStoreValue = orderOfPoint;
                uc.ObjectToStoreSecondValue = segmentType;
                uc.ObjectToStoreThirdValue = pointGUID;
                // The control joins the canvas before it gets its window reference and position.
                // Canvas.SetLeft and SetTop then apply to a live child.
                canvasTop.Children.Add(uc);
                uc.ReferenceToMainWindow = this;

                if (!positionX.HasValue)
                {
                    Canvas.SetLeft(uc, (this.ActualWidth / 2));
                }
                else
                {
                    // For example, the drop handler passes (1200,550), which is used as-is. A null
                    // pair at window size 1920x1080 gives (960,540) without adding the scroll
                    // offset, so with a scrolled view the control can appear outside the visible
                    // area.
                    Canvas.SetLeft(uc, (int)positionX);
                }

                if (!positionY.HasValue)
                {
                    Canvas.SetTop(uc, (this.ActualHeight / 2));
                }
                else
                {
                    Canvas.SetTop(uc, (int)positionY);
                }

                // The control starts at 100x100. Every caller in this window overwrites the size
                // afterwards from the image or fixed sample dimensions.
                uc.Width = 100;
                uc.Height = 100;

                // A non-empty segment type turns off duplication on double-click. All callers here
                // pass an empty type, so their controls keep the default.
                if (!segmentType.Equals(string.Empty))
                {
                    uc.CanBeDuplicatedWhenDoubleClicked = false;
                }

                if (pathToImage != null && !pathToImage.Equals(string.Empty))
                {
                    uc.ImagePathResources = pathToImage;
                }

                // The copy control is created only after the image path and size are set. The
                // rotation update then runs last, once the image is in place.
                uc.CreateCopyControlAfterLoadingProject();

                uc.UpdateImageRotationBasedOnAngle();
            }
            catch (Exception ex)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT,
                    AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS + ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_TEXT);

                error.HandleError(true, false);
            }

            return uc;
        }

        public void Call_OnControlMoved(object source, EventArgs args)
        {
        }

        private void OnControlMoved(object source, EventArgs args)
        {
        }

        private void OnControlDeleted(object source, EventArgs args)
        {
            // Every non-copy control whose key equals the sender's key is removed in one batch,
            // including the sender. Controls sharing a key are therefore deleted together.
            ucDraggableForApps sourceUc = (ucDraggableForApps)source;
            List<ucDraggableForApps> listOfUC = GetListOfUcDraggablesInThisCanvas(canvasTop);
            string guidOrKey = sourceUc.ObjectToStoreThirdValue.ToString();
            List<ucDraggableForApps> toDelete = new List<ucDraggableForApps>();
            foreach (ucDraggableForApps ucCurrent in listOfUC)
            {
                if (ucCurrent.ObjectToStoreThirdValue.Equals(guidOrKey))
                {
                    toDelete.Add(ucCurrent);
                }
            }

            DeleteTheseUCDraggables(toDelete);
        }

        public void DeleteTheseUCDraggables(List<ucDraggableForApps> listToDelete)
        {
            // Removes each control and releases its frame: the timer is stopped and the image list
            // cleared, so no tick runs against a control that is gone. A control owning no frame
            // skips that step.
            foreach (ucDraggableForApps toDelete in listToDelete)
            {
                if (toDelete.ObjectToStoreTenthValue != null)
                {
                    ucPhotoPhrame ucPP = (ucPhotoPhrame)toDelete.ObjectToStoreTenthValue;
                    ucPP.StartStopPhotoFrameTimer(false);
                    ucPP.ImageSources.Clear();
                }


                // Unsubscribing with new delegate instances works because delegate equality
                // compares target and method. Without it the canvas would keep raising events into
                // handlers for removed controls.
                toDelete.ControlMovedEvent -= new EventHandler<EventArgs>(OnControlMoved);
                toDelete.ControlDeletedEvent -= new EventHandler<EventArgs>(OnControlDeleted);
                toDelete.ControlWasClickedEvent -= new EventHandler<EventArgs>(OnControlWasClicked);
                toDelete.ControlWasDuplicatedEvent -= new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
                toDelete.RemoveListeningToMouseDownEventOfImageWarperWinForm();

                canvasTop.Children.Remove(toDelete);

                // If the selected control is among those deleted, the selection is cleared so
                // keyboard commands cannot reach it.
                if (toDelete.Equals(lastUcClicked))
                {
                    lastUcClicked = null;
                }
            }
        }

        private void OnControlWasClicked(object source, EventArgs args)
        {
            // A click pulls focus back to the window so the KeyUp shortcuts act on the control
            // just clicked.
            if (!this.IsFocused)
            {
                this.Focus();
            }

            lastUcClicked = (ucDraggableForApps)source;

            // The frame is resized to the container on every click, so a control resized by
            // dragging also resizes its frame the next time it is clicked.
            if(lastUcClicked != null && lastUcClicked.ObjectToStoreTenthValue is ucPhotoPhrame)
            {
                ((ucPhotoPhrame)(lastUcClicked.ObjectToStoreTenthValue)).Width = lastUcClicked.ActualWidth;
                ((ucPhotoPhrame)(lastUcClicked.ObjectToStoreTenthValue)).Height = lastUcClicked.ActualHeight;
            }
        }

        private void OnControlWasDuplicatedEvent(object source, EventArgs args)
        {
            // The sender becomes the selection and gets only the clicked and duplicated handlers.
            // Moved and deleted handlers are not attached here.
            lastUcClicked = (ucDraggableForApps)source;
            lastUcClicked.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);
            lastUcClicked.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
        }

        void InterfaceMainWindow.SetLastUcClickedFromUcDraggableForApps(Object ucToSetAsLastUcClicked)
        {
            // Lets a control set the selection through the interface without knowing MainWindow.
            // An argument that is not a ucDraggableForApps throws an invalid cast.
            lastUcClicked = (ucDraggableForApps)ucToSetAsLastUcClicked;
        }

        public List<ucDraggableForApps> GetListOfUcDraggablesInThisCanvas(Canvas canvasToLookInto)
        {
            // Returns only original controls, skipping copies, in canvas order.
            // clearEverything_Click builds its own list instead because it also needs the copies.
            List<ucDraggableForApps> returnList = new List<ucDraggableForApps>();

            foreach (UIElement childInCanvasToMove in canvasToLookInto.Children)
            {
                if (childInCanvasToMove is ucDraggableForApps && !((ucDraggableForApps)childInCanvasToMove).IsCopyControl)
                {
                    returnList.Add((ucDraggableForApps)childInCanvasToMove);
                }
            }

            return returnList;
        }

        public void MouseMovedInPictureBox(Object mouseMovedInThisUcDraggableForApps)
        {
            try
            {
                // Hovering over a control's picture makes it the selection, so shortcuts can act
                // on it without a click. A wrong type is ignored and the previous selection kept.
                lastUcClicked = (ucDraggableForApps)mouseMovedInThisUcDraggableForApps;
            }
            catch
            {

            }
        }

        public void ShowActionLabel(
            ucDraggableForApps uc, string message, int moveTop, int waitPeriod)
        {
            try
            {
                // Only the outermost call draws. A nested call made while the fade pumps events
                // finds the latch at 0 and returns at once. The finally block reopens the latch
                // even on an exception.
                if (enterShowActionLabel == 1)
                {
                    enterShowActionLabel = 0;

                    // Labels appear only when the ShowActionLabel option in the current context is
                    // set. The latch is still taken and released when the option is off.
                    if (AppCurrentContext.GetInstance().ShowActionLabel)
                    {
                        Label lblAction = new Label();
                        lblAction.FontWeight = FontWeights.Bold;
                        lblAction.FontFamily = new System.Windows.Media.FontFamily("Verdana");
                        lblAction.FontSize = 18;
                        canvasTop.Children.Add(lblAction);

                        // The label is placed moveTop pixels above the control's top-left corner.
                        // For example, a control at (400,300) with moveTop 30 shows "Pasted From
                        // Clipboard!" at (400,270).
                        Canvas.SetTop(lblAction, Canvas.GetTop(uc) - moveTop);
                        Canvas.SetLeft(lblAction, Canvas.GetLeft(uc));
                        lblAction.Content = message;

                        // The label goes one above the highest image or shape. For example,
                        // z-indexes 3 and 7 give the label 8. On a canvas with none of them it
                        // gets -99999.
                        Canvas.SetZIndex(lblAction, this.GetHighestZIndex(canvasTop) + 1);

                        // The fade takes ten message-pumping waits, stepping opacity from 0.9 to
                        // 0.45 in steps of 0.05, after which the label is removed. The window
                        // stays responsive while this caller waits.
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.9;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.85;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.8;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.75;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.7;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.65;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.6;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.55;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.5;
                        tools.DoEvents(waitPeriod);
                        lblAction.Opacity = 0.45;

                        canvasTop.Children.Remove(lblAction);
                    }

                    enterShowActionLabel = 1;
                }
            }
            catch
            {
                enterShowActionLabel = 1;
            }
            finally
            {
                enterShowActionLabel = 1;
            }
        }

        public int GetHighestZIndex(Canvas parentCanvas)
        {
            // int.MinValue marks that no image or shape was found yet. Labels and other element
            // types do not raise the result.
            int highestZIndex = int.MinValue;
            int currentZIndex = int.MinValue;
            if (parentCanvas != null)
            {
                foreach (UIElement control in parentCanvas.Children)
                {
                    if(control is ucDraggableForApps ||
                        control is System.Windows.Shapes.Shape)
                    {
                        currentZIndex = Canvas.GetZIndex(control);
                        if (highestZIndex < currentZIndex)
                        {
                            highestZIndex = currentZIndex;
                        }
                    }
                }
            }

            // An empty canvas reports -100000, so adding 1 for a new label stays well away from
            // the minimum value.
            if (highestZIndex == int.MinValue)
            {
                highestZIndex = -100000;
            }

            return highestZIndex;
        }

        public void CallCommand(string command, Object obj)
        {
            try
            {
                // Only the DELETE command is handled, in any letter case, and only for a
                // ucDraggableForApps. Any other command or object does nothing.
                if (command.ToUpper().Equals("DELETE") && obj is ucDraggableForApps)
                {
                    ucDraggableForApps uc = (ucDraggableForApps)obj;

                    // The frame timer is stopped and its list cleared before anything is removed,
                    // so the frame stops working with the control's images.
                    if(uc.ObjectToStoreTenthValue != null)
                    {
                        ucPhotoPhrame ucPP = (ucPhotoPhrame)uc.ObjectToStoreTenthValue;
                        ucPP.StartStopPhotoFrameTimer(false);
                        ucPP.ImageSources.Clear();
                    }

                    uc.ControlMovedEvent -= new EventHandler<EventArgs>(OnControlMoved);
                    uc.ControlDeletedEvent -= new EventHandler<EventArgs>(OnControlDeleted);
                    uc.ControlWasClickedEvent -= new EventHandler<EventArgs>(OnControlWasClicked);
                    uc.ControlWasDuplicatedEvent -= new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
                    uc.RemoveListeningToMouseDownEventOfImageWarperWinForm();

                    if(uc.EnableLakeEffect)
                    {
                        uc.EnableLakeEffect = false;
                    }

                    // Controls marked as part of a menu keep their place on the canvas. They still
                    // lose their event handlers and frame timer.
                    if (!uc.IsPartOfMenu)
                    {
                        // The coordinates image and the copy control are separate canvasTop
                        // children owned by this control, so they are removed with it.
                        if (uc.CoordinatesImageControl != null)
                        {
                            canvasTop.Children.Remove(uc.CoordinatesImageControl);
                        }

                        if (uc.CopyControl != null)
                        {
                            canvasTop.Children.Remove(uc.CopyControl);
                        }

                        canvasTop.Children.Remove(uc);

                        // The control is taken out of the shared background and normal image
                        // queues so they no longer hold a reference to it.
                        if (AppCurrentContext.GetInstance().BackgroundQueue.Contains(uc))
                        {
                            AppCurrentContext.GetInstance().BackgroundQueue.Remove(uc);
                        }

                        if (AppCurrentContext.GetInstance().NormalImageQueue.Contains(uc))
                        {
                            AppCurrentContext.GetInstance().NormalImageQueue.Remove(uc);
                        }

                        // Both the displayed image and the stored copy are disposed, but only when
                        // they are BitmapImage instances. Other source types are left alone.
                        if (uc.Image1.Source != null && uc.Image1.Source is BitmapImage)
                        {
                            BitmapImage bitmapImage = (BitmapImage)uc.Image1.Source;
                            bitmapOps.DisposeBitmapImage(bitmapImage);
                        }

                        if (uc.CopyOfImageSource != null && uc.CopyOfImageSource is BitmapImage)
                        {
                            BitmapImage bitmapImage = (BitmapImage)uc.CopyOfImageSource;
                            bitmapOps.DisposeBitmapImage(bitmapImage);
                        }
                    }
                }
            }
            catch (Exception)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY,
                    AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT);

                error.HandleError(true, false);
            }
        }

        /// <summary>
        /// Generate the control from the image on the clipboard
        /// First get Bitmap Image from the Windows Clipboard
        /// Then convert this image to a BitmapImage used for Images inside XAML controls
        /// </summary>
        private void getImageFromClipboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An unlicensed full edition and the free edition both refuse pasting. The checks
                // run in that order, so each edition sees the same message.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
                {
                    if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                        AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                    {
                        error = new AppError(
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE,
                            AppPrimaryDefs.ERROR_TYPE_INFO,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                            AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);

                        error.HandleError(true, false);

                        return;
                    }
                }

                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect Free"))
                {
                    error = new AppError(
                        AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE,
                        AppPrimaryDefs.ERROR_TYPE_INFO,
                        AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                        AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                        AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);

                    error.HandleError(true, false);

                    return;
                }

                // With no valid license, pasting stops once 10 non-copy controls exist. For
                // example, nine controls allow one more paste and ten refuse the next one.
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                    AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {
                    if (GetDraggableControlsOnMainCanvas() >= 10)
                    {
                        error = new AppError(
                            AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                            AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                            AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);

                        error.HandleError(true, false);

                        return;
                    }
                }

                // The image is checked twice, once with ContainsImage and once by confirming
                // GetImage is not null. The source that is used comes from AppClipboardManager.
                if (System.Windows.Clipboard.ContainsImage())
                {
                    BitmapSource bitmapSource = System.Windows.Clipboard.GetImage();
                    if (bitmapSource != null)
                    {
                        AppClipboardManager clipboardManager = new AppClipboardManager();
                        BitmapImage bmi = clipboardManager.GetGetImageFromClipboard();
                        guid = Guid.NewGuid().ToString();

                        ucDraggableForApps uc = AddNewPointWithThisSpecification(
                                            string.Empty,
                                            guid,
                                            (int)(scrollViewer1.HorizontalOffset + (this.ActualWidth / 2)),
                                            (int)(scrollViewer1.VerticalOffset + (this.ActualHeight / 2)),
                                            string.Empty);

                        uc.ShowHideBorderForImage(!uc.IsImageBorderVisible);
                        uc.Image1.Source = bmi;

                        // The control is sized to its image first, and then re-centred on the
                        // middle of the visible window. For example, offset 0, window width 1920
                        // and image width 400 give a left of 960-200=760.
                        AppCanvasOperations cOps = new AppCanvasOperations();
                        cOps.SetUcDraggableToImageWidthAndHeight(uc);

                        Canvas.SetLeft(uc, (int)(scrollViewer1.HorizontalOffset + (this.ActualWidth / 2) - (uc.Width / 2)));
                        Canvas.SetTop(uc, (int)(scrollViewer1.VerticalOffset + (this.ActualHeight / 2) - (uc.Height / 2)));

                        // The copy control is moved to the same spot, because it was placed at the
                        // original position when the control was created.
                        Canvas.SetLeft(uc.CopyControl, Canvas.GetLeft(uc));
                        Canvas.SetTop(uc.CopyControl, Canvas.GetTop(uc));

                        ShowActionLabel(uc, "Pasted From Clipboard!", 30, 50);
                    }
                    else
                    {
                        error = new AppError(
                                AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD,
                                AppPrimaryDefs.ERROR_TYPE_WARNING,
                                AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS,
                                AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS,
                                AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT);

                        error.HandleError(true, false);
                    }
                }
                else
                {
                    error = new AppError(
                                AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD,
                                AppPrimaryDefs.ERROR_TYPE_WARNING,
                                AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS,
                                AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS,
                                AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT);

                    error.HandleError(true, false);
                }
            }
            catch (Exception ex)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE,
                    AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_DETAILS,
                    ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_TEXT);

                error.HandleError(true, false);
            }
        }

        public void Call_putImageInClipboard()
        {
            if (lastUcClicked != null)
            {
                // The copy itself is done by the control's own command handler. The label then
                // confirms it above that control.
                lastUcClicked.CallCommand("SAVE_IMAGE_TO_CLIPBOARD", lastUcClicked);
                ShowActionLabel(lastUcClicked, "Copied To Clipboard!", 30, 50);
            }
        }

        public ucDraggableForApps LastUcClicked
        {
            get { return lastUcClicked; }
            set { lastUcClicked = value; }
        }

        public void AskMainWindowToRegisterToTheEventsOfThisUcDraggableForApps(ucDraggableForApps registerToEventsOfThisUC)
        {
            // Attaches the same four handlers as AddNewPointWithThisSpecification for controls
            // created elsewhere. Calling it twice for one control attaches each handler twice, so
            // its events would run twice.
            registerToEventsOfThisUC.ControlMovedEvent += new EventHandler<EventArgs>(OnControlMoved);
            registerToEventsOfThisUC.ControlDeletedEvent += new EventHandler<EventArgs>(OnControlDeleted);
            registerToEventsOfThisUC.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);
            registerToEventsOfThisUC.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
        }

        public bool ShowTextsAtTheTop
        {
            get { return showTextsAtTheTop; }
            set { showTextsAtTheTop = value; }
        }

        public bool ShowInitialImagesAtTheTop
        {
            get { return showInitialImagesAtTheTop; }
            set { showInitialImagesAtTheTop = value; }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Current display and vignette values are copied into the local context before the
            // settings are saved. Failures are swallowed so the window always closes.
            try
            {
                AppLocalCurrentContext.GetInstance().ShowTextsAtTheTop = showTextsAtTheTop;
                AppLocalCurrentContext.GetInstance().ShowInitialImagesAtTheTop = showInitialImagesAtTheTop;

                AppLocalCurrentContext.GetInstance().VignetteShape = vignetteShape;
                AppLocalCurrentContext.GetInstance().RotationDegrees = rotationDegrees;
                AppLocalCurrentContext.GetInstance().VignetteCoverage = vignetteCoverage;
                AppLocalCurrentContext.GetInstance().BlendZoneWidth = blendZoneWidth;
                AppLocalCurrentContext.GetInstance().BlendSmoothness = blendSmoothness;
                AppLocalCurrentContext.GetInstance().VignetteColor = vignetteColor;

                AppSettingsOperations appSettingOps = new AppSettingsOperations();
                appSettingOps.SaveApplicationSettings();
            }
            catch
            {
            }
        }

        public ArrayList RemoveControlsFromCanvasBeforeSaving()
        {
            // Removes the overlay canvas and the text labels, then hides every remaining child
            // that is neither an image control nor a shape, recording its visibility. The returned
            // list must be passed to AddControlsFromCanvasAfterSaving, which re-adds the removed
            // items.
            canvasTop.Children.Remove(canvas2);

            canvasTop.Children.Remove(label1);
            canvasTop.Children.Remove(label2);
            canvasTop.Children.Remove(label3);
            canvasTop.Children.Remove(label5);

            ArrayList savedList = new ArrayList();

            foreach (var child in canvasTop.Children)
            {
                if (child is System.Windows.UIElement)
                {
                    if (!(child is ucDraggableForApps) &&
                    !(child is System.Windows.Shapes.Shape))
                    {
                        AppGenericObject savedObject = new AppGenericObject();
                        savedObject.GenericObject1 = child;
                        // The original visibility is kept next to each element, so elements that
                        // were already hidden are restored as hidden rather than shown.
                        savedObject.GenericObject2 = ((System.Windows.UIElement)child).Visibility;

                        savedList.Add(savedObject);
                    }
                }
            }

            foreach (AppGenericObject appGenericObject in savedList)
            {
                if(appGenericObject.GenericObject1 is System.Windows.UIElement)
                {
                    ((System.Windows.UIElement)appGenericObject.GenericObject1).
                    Visibility = System.Windows.Visibility.Hidden;
                }

                canvas1.Children.Remove(((System.Windows.UIElement)appGenericObject.GenericObject1));
            }

            return savedList;
        }

        public void AddControlsFromCanvasAfterSaving(ArrayList savedList)
        {
            // Must follow RemoveControlsFromCanvasBeforeSaving. WPF refuses to add an element that
            // still has a parent, so calling this alone would throw on the first label.
            canvasTop.Children.Add(label1);
            canvasTop.Children.Add(label2);
            canvasTop.Children.Add(label3);
            canvasTop.Children.Add(label5);
            canvasTop.Children.Add(canvas2);

            foreach (AppGenericObject savedObject in savedList)
            {
                // An element is re-added only if it is no longer a child, and then gets its saved
                // visibility back.
                if (!canvasTop.Children.Contains((System.Windows.UIElement)savedObject.GenericObject1))
                {
                    canvasTop.Children.Add((System.Windows.UIElement)savedObject.GenericObject1);
                }

                if (savedObject.GenericObject1 is UIElement && savedObject.GenericObject2 is System.Windows.Visibility)
                {
                    ((UIElement)savedObject.GenericObject1).
                        Visibility = (System.Windows.Visibility)savedObject.GenericObject2;
                }
            }
        }

        public void GetImageOfCanvasOnlyFinalImagesIntoUC()
        {
            try
            {
                // The canvas is captured with overlays, labels and backgrounds removed, leaving
                // only the images and shapes. The overlays are restored straight after capture so
                // the window does not stay stripped.
                ArrayList removedList = RemoveControlsFromCanvasBeforeSaving();

                canvas1.Background = null;
                canvasTop.Background = null;

                BitmapSource bitmapSourceToBitmap = bitmapOps.GetBitmapSourceBitmapFromVisual(canvasTop);

                AddControlsFromCanvasAfterSaving(removedList);

                if (bitmapSourceToBitmap != null)
                {
                    guid = Guid.NewGuid().ToString();
                    // With null coordinates the snapshot control lands at half the window's actual
                    // size. Its size is then set to the snapshot's dimensions.
                    ucDraggableForApps uc = AddNewPointWithThisSpecification(
                                    string.Empty, string.Empty, null, null, string.Empty);

                    uc.ShowHideBorderForImage(!uc.IsImageBorderVisible);
                    uc.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);

                    BitmapImage bitmapImageToSave = bitmapOps.GetBitmapImageFromBitmapSource(bitmapSourceToBitmap);
                    uc.Image1.Source = bitmapImageToSave;
                    uc.Width = bitmapImageToSave.Width;
                    uc.Height = bitmapImageToSave.Height;

                    tools.DoEvents(5);
                }
            }
            catch (Exception ex)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY,
                    AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS +
                         ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT);

                error.HandleError(true, false);
            }
        }

        private void clearEverything_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The counter restarts, so the next control gets order 1. The list includes copy
                // controls, so originals and their copies are removed together.
                orderOfPoint = 0;

                List<ucDraggableForApps> listOfUC = new List<ucDraggableForApps>();
                foreach (var item in canvasTop.Children)
                {
                    if (item is ucDraggableForApps)
                    {
                        ucDraggableForApps uc = (ucDraggableForApps)(item);
                        listOfUC.Add(uc);
                    }
                }

                this.DeleteTheseUCDraggables(listOfUC);

                try
                {
                    // A collection is requested after many bitmaps have been released. Any
                    // exception from it is ignored.
                    GC.Collect();
                }
                catch
                {

                }
            }
            catch (Exception ex)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS,
                    AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS + ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_TEXT);

                error.HandleError(true, false);
            }
        }

        private void createImageFromCanvasFinalImages_Click(object sender, RoutedEventArgs e)
        {
            GetImageOfCanvasOnlyFinalImagesIntoUC();
        }

        private void helpMenu_Click(object sender, RoutedEventArgs e)
        {
            Help helpWindow = new Help();
            helpWindow.ShowDialog();
        }

        public byte VignetteShape 
        { 
            get {return vignetteShape;}
            set { vignetteShape = value; } 
        }

        public short RotationDegrees
        {
            get {return rotationDegrees;}
            set { rotationDegrees = value; }
        }

        public short VignetteCoverage
        {
            get {return vignetteCoverage;}
            set { vignetteCoverage = value; }
        }

        public short BlendZoneWidth
        {
            get { return blendZoneWidth; }
            set { blendZoneWidth = value; }
        }

        public short BlendSmoothness
        {
            get {return blendSmoothness;}
            set { blendSmoothness = value; }
        }

        public System.Windows.Media.Color VignetteColor
        {
            get { return vignetteColor; }
            set { vignetteColor = value; }
        }

        private void defaultImageWarperEffectSettings_Click(object sender, RoutedEventArgs e)
        {
            // Restores the defaults the constructor starts with and pushes them to every non-copy
            // control on the canvas.
            initialRadius = 30;
            vignetteShape = 1;
            rotationDegrees = 45;
            vignetteCoverage = 100;
            blendZoneWidth = 40;
            blendSmoothness = 40;

            vignetteColor =
                    System.Windows.Media.Color.FromArgb(255, 20, 20, 240);


            List<ucDraggableForApps> appDraggablesInThisCanvasAlsoIfWeCameWithMouseEventAndAControl =
                GetListOfUcDraggablesInThisCanvas(canvasTop);

            foreach (ucDraggableForApps ucDraggableForApps in appDraggablesInThisCanvasAlsoIfWeCameWithMouseEventAndAControl)
            {
                PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(ucDraggableForApps);
            }
        }


        private void SaveAllImagesToAFolder(string fileTypeBMPJPGPNG)
        {
            try
            {
                // Saving requires both license values. When either is empty, the function shows a
                // message and returns before scanning the canvas.
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                    AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {
                    error = new AppError(
                        AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY,
                        AppPrimaryDefs.ERROR_TYPE_INFO,
                        AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_DETAILS,
                        AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_DETAILS,
                        AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_TEXT);

                    error.HandleError(true, false);

                    return;
                }

                List<System.Windows.Controls.Image> imageList = new List<Image>();

                // Every control with a source is collected, copies included, in canvas order.
                foreach (var controlInCanvasOne in canvasTop.Children)
                {
                    if (controlInCanvasOne is ucDraggableForApps)
                    {
                        ucDraggableForApps ucDraggableCast = (ucDraggableForApps)controlInCanvasOne;

                        if (ucDraggableCast.Image1.Source != null)
                        {
                            // Without a license the scan stops after 10 images, with a warning.
                            // For example, 14 images on the canvas still save the first 10.
                            if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                                AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                            {
                                if (imageList.Count >= 10)
                                {
                                    error = new AppError(
                                        AppDefs.ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES,
                                        AppPrimaryDefs.ERROR_TYPE_WARNING,
                                        AppDefs.ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_DETAILS,
                                        AppDefs.ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_DETAILS,
                                        AppDefs.ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_TEXT);

                                    error.HandleError(true, false);

                                    break;
                                }
                            }

                            imageList.Add(ucDraggableCast.Image1);
                        }
                    }
                }

                if (imageList.Count == 0)
                {
                    error = new AppError(
                        AppDefs.ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE,
                        AppPrimaryDefs.ERROR_TYPE_WARNING,
                        AppDefs.ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_DETAILS,
                        AppDefs.ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_DETAILS,
                        AppDefs.ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_TEXT);

                    error.HandleError(true, false);

                    return;
                }

                if (winFormsOps != null)
                {
                    string folder;
                    // Nothing is written if the folder dialog returns a path that does not exist,
                    // for example after it is cancelled.
                    folder = this.winFormsOps.BrowserForFolder(string.Empty);
                    int counter;

                    if (Directory.Exists(folder))
                    {
                        counter = 1;
                        System.Drawing.Bitmap bitmapTemp;
                        System.Drawing.Graphics graphics;

                        string pathToFileToSaveTo;
                        foreach (Image imageInThisList in imageList)
                        {
                            if (imageInThisList.Source != null)
                            {

                                bitmapTemp = bitmapOps.GetBitmapFromImageSource(imageInThisList.Source);

                                // Without a license each export gets four text labels and four red
                                // lines, two diagonals and the two centre lines, before it is
                                // saved.
                                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                                      AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                                {
                                    graphics =
                                        System.Drawing.Graphics.FromImage(bitmapTemp);

                                    graphics.DrawString(
                                    "Please register!",
                                    new System.Drawing.Font("Verdana", 18),
                                    System.Drawing.Brushes.Black,
                                    new System.Drawing.PointF(10, (float)(bitmapTemp.Height / 2 - 15)));

                                    graphics.DrawString(
                                    "Please register!",
                                    new System.Drawing.Font("Verdana", 18),
                                    System.Drawing.Brushes.Black,
                                    new System.Drawing.PointF((float)(bitmapTemp.Width / 2 - 15), 15));

                                    graphics.DrawString(
                                    "Please register!",
                                    new System.Drawing.Font("Verdana", 18),
                                    System.Drawing.Brushes.Black,
                                    new System.Drawing.PointF((float)(bitmapTemp.Width / 2 - 15), (float)(bitmapTemp.Height - 35)));

                                    graphics.DrawString(
                                    "Please register!",
                                    new System.Drawing.Font("Verdana", 18),
                                    System.Drawing.Brushes.Black,
                                    new System.Drawing.PointF((float)(bitmapTemp.Width - 190), (float)(bitmapTemp.Height / 2)));

                                    graphics.DrawLine(
                                        new System.Drawing.Pen(
                                            new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 0, 0))),
                                        new System.Drawing.Point(0, 0),
                                        new System.Drawing.Point(bitmapTemp.Width, bitmapTemp.Height));
                                    graphics.DrawLine(
                                        new System.Drawing.Pen(
                                            new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 0, 0))),
                                        new System.Drawing.Point(bitmapTemp.Width, 0),
                                        new System.Drawing.Point(0, bitmapTemp.Height));

                                    graphics.DrawLine(
                                        new System.Drawing.Pen(
                                            new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 0, 0))),
                                        new System.Drawing.Point(bitmapTemp.Width / 2, 0),
                                        new System.Drawing.Point(bitmapTemp.Width / 2, bitmapTemp.Height));
                                    graphics.DrawLine(
                                        new System.Drawing.Pen(
                                            new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 0, 0))),
                                        new System.Drawing.Point(0, bitmapTemp.Height / 2),
                                        new System.Drawing.Point(bitmapTemp.Width, bitmapTemp.Height / 2));

                                    graphics.Dispose();
                                }

                                // Names start at image1 and skip existing files. For example, if
                                // image1.PNG and image2.PNG exist, the first export becomes
                                // image3.PNG. The next export finds image3.PNG already there and
                                // moves on to image4.PNG.
                                pathToFileToSaveTo = System.IO.Path.Combine(
                                    folder, "image" + counter.ToString() + "." + fileTypeBMPJPGPNG);

                                while (File.Exists(pathToFileToSaveTo))
                                {
                                    counter++;
                                    pathToFileToSaveTo = System.IO.Path.Combine(
                                    folder, "image" + counter.ToString() + "." + fileTypeBMPJPGPNG);
                                }

                                // Only the exact upper-case strings BMP, JPG and PNG select a
                                // format. The three menu handlers below pass exactly these.
                                if (fileTypeBMPJPGPNG.Equals("BMP"))
                                {
                                    bitmapTemp.Save(pathToFileToSaveTo, System.Drawing.Imaging.ImageFormat.Bmp);
                                }
                                else if (fileTypeBMPJPGPNG.Equals("JPG"))
                                {
                                    bitmapTemp.Save(pathToFileToSaveTo, System.Drawing.Imaging.ImageFormat.Jpeg);
                                }
                                else if (fileTypeBMPJPGPNG.Equals("PNG"))
                                {
                                    bitmapTemp.Save(pathToFileToSaveTo, System.Drawing.Imaging.ImageFormat.Png);
                                }

                                bitmapTemp.Dispose();
                            }
                        }

                        // The saved message is shown once after the loop, not for each file.
                        error = new AppError(
                            AppDefs.ERROR_GUI_IMAGES_SAVED,
                            AppPrimaryDefs.ERROR_TYPE_INFO,
                            AppDefs.ERROR_GUI_IMAGES_SAVED_DETAILS,
                            AppDefs.ERROR_GUI_IMAGES_SAVED_DETAILS,
                            AppDefs.ERROR_GUI_IMAGES_SAVED_TEXT);

                        error.HandleError(true, false);
                    }
                }
            }
            catch (Exception ex)
            {
                error = new AppError(
                    AppDefs.ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER,
                    AppDefs.ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER_DETAILS,
                    ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER_TEXT);

                error.HandleError(true, false);
            }
        }

        private void saveImagesFromCanvasAsBMP_Click(object sender, RoutedEventArgs e)
        {
            // Each export menu item passes one of the three format strings that
            // SaveAllImagesToAFolder recognises.
            SaveAllImagesToAFolder("BMP");
        }

        private void saveImagesFromCanvasAsJPG_Click(object sender, RoutedEventArgs e)
        {
            SaveAllImagesToAFolder("JPG");
        }

        private void saveImagesFromCanvasAsPNG_Click(object sender, RoutedEventArgs e)
        {
            SaveAllImagesToAFolder("PNG");
        }
    }
}
