/*
 * Collects license text pasted into a rich text box, splits it at the first occurrence of
 * AppPrimaryDefs.ASSEMBLY_DESCRIPTION, and checks the two halves in a fixed order. The order is:
 * read the license number and major version from the first half, reject older versions, run the
 * first-half check for the current application name, then the block list, then the second-half
 * check. Only after all of these pass does AcceptLicense write a license file and two registry
 * values under the current user. It then updates the shared AppPrimaryCurrentContext and
 * AppCurrentContext singletons. PopulateLicenseStatus reads those same singletons to set the
 * status labels and the parent window title, both when the window opens and after a license is
 * accepted. Each failure shows an AppError and stops at that point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Documents;
using System.Collections.Generic;

namespace AppObjectsAndFunctions
{
    // This window lets the user enter a license
    public partial class EnterLicense : System.Windows.Window
    {
        // Current operations window
        private Window mainWindow;
        // Current error
        private AppError error;
 
        // Initialize the window
        public EnterLicense(Window parentWindowParam)
        {
            // InitializeComponent has to run first, because PopulateLicenseStatus below writes to
            // the XAML labels it creates.
            InitializeComponent();
            // The parent window must not be null: its Icon is read below, and
            // PopulateLicenseStatus may set its Title through ParentWindow.
            this.mainWindow = parentWindowParam;
            // The title is built in two steps, for example caption "App" and version "1.2" give
            // "App 1.2 ∞ Registration".
            this.Title = AppPrimaryDefs.APPLICATION_CAPTION_TITLE_TEXT + " " + AppPrimaryDefs.APPLICATION_VERSION;
            this.Title = this.Title + " ∞ Registration";
            // Starts with a default AppError so the field holds an object before any failure
            // replaces it.
            this.error = new AppError();
            this.Icon = this.mainWindow.Icon;

            // Shows the licensed or unlicensed state that the shared contexts hold when the window
            // opens.
            this.PopulateLicenseStatus();
        }

        // Clear the field
        private void btnClearField_Click(object sender, RoutedEventArgs e)
        {
            // Exceptions while clearing are caught and ignored, so a failed clear leaves the text
            // as it was without any message.
            try
            {
                string blockText = new TextRange(richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd).Text;

                // After the existing blocks are removed, one empty paragraph is added, so the
                // document keeps a single empty block rather than none.
                richTextBox1.Document.Blocks.Clear();
                richTextBox1.Document.Blocks.Add(new Paragraph(new Run("")));
            }
            catch
            {

            }
        }

        // Accept the license
        private void btnAcceptLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // TextRange.Text over the whole document includes paragraph breaks as line-break
                // characters, so these end up inside the halves split out below.
                string blockText = new TextRange(richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd).Text;

                // Empty input gives the same "license not valid" warning as a missing marker and
                // returns before any parsing.
                if (blockText.Equals(String.Empty))
                {
                    error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING,
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS ,AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
                    error.HandleError(true,false);
                    return;
                }

                // The marker must appear in the text. String.Contains is an ordinal,
                // case-sensitive match, so the marker has to match letter for letter.
                if (!blockText.Contains(AppPrimaryDefs.ASSEMBLY_DESCRIPTION))
                {
                    error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING,
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
                    error.HandleError(true,false);
                    return;
                }

                // Only the first occurrence of the marker is used. If the text is "AAAA##BBBB" and
                // the marker is "##", the marker index is 4 and the second half starts at 4 + 2 =
                // 6, giving "AAAA" and "BBBB". Any later copy of the marker stays inside the
                // second half.
                int lastChar = blockText.IndexOf(AppPrimaryDefs.ASSEMBLY_DESCRIPTION);
                int firstChar = blockText.IndexOf(AppPrimaryDefs.ASSEMBLY_DESCRIPTION) + AppPrimaryDefs.ASSEMBLY_DESCRIPTION.Length;

                string firstPart = blockText.Substring(0, lastChar);
                string secondPart = blockText.Substring(firstChar);
                // The whole text is passed on as well, and AcceptLicense uses it to decide whether
                // to write a derived license file.
                this.AcceptLicense(firstPart, secondPart, blockText);
            }
            catch (Exception er)
            {
                // This catch also receives exceptions that AcceptLicense does not catch itself,
                // such as a failure while writing the license file. The stack trace and message go
                // into the details argument.
                error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE,
                    AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_DETAILS, er.StackTrace + " " + er.Message, AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_TEXT);
                error.HandleError(true,false);
            }
        }

        // Accept the license
        public void AcceptLicense(string firstPart, string secondPart, string licenseString)
        {
            // The default-constructed helper serves the first-half parsing and checks; the second
            // half later uses a separately constructed instance.
            AppLicenseOperations xyz = new AppLicenseOperations();
            
            List<string> invalidLicenseKeys = new List<string>();

            // The parsed number is written to PrimaryBNumber before any check below has passed.
            // PopulateLicenseStatus later shows this unprefixed value in the license ID label.
            string licenseNumber = xyz.GetLicenseNumberForLicense(firstPart);
            AppPrimaryCurrentContext.GetInstance().PrimaryBNumber = licenseNumber;

            string version = xyz.GetVersionNumberForLicense(firstPart);
            // Only major versions are compared. A license major of 2 against an assembly version
            // of 3.1 is rejected, with the text " Your license is for version 2.XY while this
            // application is version 3.1". A license major equal to or above the assembly major
            // goes on to the key checks.
            int vNum = xyz.GetMajorVersionFromString(version);
            int actualVNum = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
            int actualMinorNum = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;

            // Less than
            string versionsString = String.Empty;

            if (vNum < actualVNum)
            {
                versionsString = " Your license is for version " + vNum + ".XY while this application is version " + actualVNum + "." + actualMinorNum;
                error = new AppError(AppDefs.ERROR_GUI_THE_LICENSE_YOU_HAVE_IS_FOR_A_LOWER_VERSION, AppPrimaryDefs.ERROR_TYPE_WARNING, 
                    AppDefs.ERROR_GUI_THE_LICENSE_YOU_HAVE_IS_FOR_A_LOWER_VERSION_DETAILS + versionsString,
                    AppDefs.ERROR_GUI_THE_LICENSE_YOU_HAVE_IS_FOR_A_LOWER_VERSION_DETAILS + versionsString, 
                    AppDefs.ERROR_GUI_THE_LICENSE_YOU_HAVE_IS_FOR_A_LOWER_VERSION_TEXT + versionsString);
                error.HandleError(true,false);
                return;
            }

            // Chooses the first-half check by comparing AppPrimaryDefs.APPLICATION_NAME with fixed
            // strings, using ordinal, case-sensitive Equals. A name that matches no branch falls
            // to the final else, which reuses one of the named checks. Adding an application means
            // adding a branch to each of the six name chains in this method: first check, second
            // check, and open and create for each of the two registry keys.
            bool checkKey = false;

            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Character Creator Scratchpad"))
            {
                checkKey = xyz.CheckLicense(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("2D World Creator Scratchpad"))
            {
                checkKey = xyz.CheckLicense2D(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Creator Scratchpad"))
            {
                checkKey = xyz.CheckLicenseImageCreatorScratchpad(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Silhouette Image Creator"))
            {
                checkKey = xyz.CheckLicenseSilhouetteImageCreator(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Border Trimming Padding and Rounding"))
            {
                checkKey = xyz.CheckLicenseImageBorderProcessing(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw A Card From The Deck"))
            {
                checkKey = xyz.CheckLicenseDrawACardFromTheDeck(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Text File Search And Word Generation"))
            {
                checkKey = xyz.CheckLicenseTextFileSearchAndWordGeneration(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw Text On A Path"))
            {
                checkKey = xyz.CheckLicenseDrawTextOnAPath(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Put Images On A Path"))
            {
                checkKey = xyz.CheckLicensePutImagesOnAPath(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Overlaying And ClickThrough Windows"))
            {
                checkKey = xyz.CheckLicenseOverlayingandClickThroughWindows(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
            {
                checkKey = xyz.CheckLicenseRelaxWithTheseCoolEffects(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Lake Effect"))
            {
                checkKey = xyz.CheckLicenseLakeEffect(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
            {
                checkKey = xyz.CheckLicenseImageWarper(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Vignettes"))
            {
                checkKey = xyz.CheckLicenseImageVignettes(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
            {
                checkKey = xyz.CheckLicenseKenBurnsEffect(firstPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Template Program Creator"))
            {
                checkKey = xyz.CheckLicenseTemplateProgramCreator(firstPart);
            }
            else
            {
                checkKey = xyz.CheckLicenseImageCreatorScratchpad(firstPart);
            }

            // A failed first-half check gives the generic "license not valid" warning and stops
            // before anything is written.
            if (!checkKey)
            {
                int ert = xyz.Error.ErrorNumber;

                error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING, 
                    AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, 
                    AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
                error.HandleError(true,false);
                return;
            }

            // The type string in the shared context picks a prefix for the local number only. For
            // example, 1234 becomes "P1234" for "Professional" and "S1234" for "Standard", and
            // stays "1234" for any other type. A null type throws here, and the button handler's
            // catch receives it.
            if (AppPrimaryCurrentContext.GetInstance().PrimaryBType.Equals("Professional"))
            {
                licenseNumber = "P" + licenseNumber;
            }
            else if (AppPrimaryCurrentContext.GetInstance().PrimaryBType.Equals("Standard"))
            {
                licenseNumber = "S" + licenseNumber;
            }


            // The block list is compared against the prefixed number, so its entries must include
            // the P or S prefix to match.
            if (invalidLicenseKeys.Contains(licenseNumber))
            {
                error = new AppError(AppDefs.ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT,
                    AppPrimaryDefs.ERROR_TYPE_WARNING,
                    AppDefs.ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT_DETAILS,
                    AppDefs.ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT_DETAILS,
                    AppDefs.ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT_TEXT);
                error.HandleError(true, false);
                return;
            }

            // A second helper, built with the two-argument constructor, checks the second half.
            // This runs only after the first half, the version and the block list have all passed.
            AppLicenseOperations xyza = new AppLicenseOperations(1,1);

            bool b2 = false;

            // Uses the same name-to-branch mapping as the first-half chain, calling the matching
            // second-half method and falling back to the same default.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Character Creator Scratchpad"))
            {
                b2 = xyza.CheckLicenseSP(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("2D World Creator Scratchpad"))
            {
                b2 = xyza.CheckLicenseSP2D(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Creator Scratchpad"))
            {
                b2 = xyza.CheckLicenseSPImageCreatorScratchpad(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Silhouette Image Creator"))
            {
                b2 = xyza.CheckLicenseSPSilhouetteImageCreator(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Border Trimming Padding and Rounding"))
            {
                b2 = xyza.CheckLicenseSPImageBorderTrimmPadRound(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw A Card From The Deck"))
            {
                b2 = xyza.CheckLicenseSPDrawACardFromTheDeck(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Text File Search And Word Generation"))
            {
                b2 = xyza.CheckLicenseSPTextFileSearchAndWordGeneration(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw Text On A Path"))
            {
                b2 = xyza.CheckLicenseSPDrawTextOnAPath(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Put Images On A Path"))
            {
                b2 = xyza.CheckLicenseSPPutImagesOnAPath(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Overlaying And ClickThrough Windows"))
            {
                b2 = xyza.CheckLicenseSPOverlayingAndClickThroughWindows(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
            {
                b2 = xyza.CheckLicenseSPRelaxWithTheseCoolEffects(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Lake Effect"))
            {
                b2 = xyza.CheckLicenseSPLakeEffect(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
            {
                b2 = xyza.CheckLicenseSPImageWarper(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Vignettes"))
            {
                b2 = xyza.CheckLicenseSPImageVignettes(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
            {
                b2 = xyza.CheckLicenseSPKenBurnsEffect(secondPart);
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Template Program Creator"))
            {
                b2 = xyza.CheckLicenseSPTemplateProgramCreator(secondPart);
            }
            else
            {
                b2 = xyza.CheckLicenseSPImageCreatorScratchpad(secondPart);
            }               
                
               

            // A failed second-half check also gives the generic warning and returns before the
            // file or registry is touched.
            if (!b2)
            {

                int ert = xyza.Error.ErrorNumber;

                error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING, 
                    AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, 
                    AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
                error.HandleError(true,false);
                return;
            }

            if (invalidLicenseKeys.Contains(licenseNumber))
            {
                error = new AppError(AppDefs.ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT,
                    AppPrimaryDefs.ERROR_TYPE_WARNING,
                    AppDefs.ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT_DETAILS,
                    AppDefs.ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT_DETAILS,
                    AppDefs.ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT_TEXT);
                error.HandleError(true, false);
                return;
            }

            // Appends "B/" to the second half, so "BBBB" becomes "BBBBB/". That appended value is
            // what goes into the second registry key and into PrimaryA.
            secondPart = secondPart + "B/";

            // The license file path is LicenseFileFolder joined with AppPrimaryDefs.LICENSE_FILE
            // by Path.Combine.
            string fileFolder = AppPrimaryCurrentContext.GetInstance().LicenseFileFolder;

            string licenseFolderFull = fileFolder;

            string licenseFileFullPath = System.IO.Path.Combine(licenseFolderFull, AppPrimaryDefs.LICENSE_FILE);
            // Keeps a copy of the first half, which is transformed below for the registry value
            // and the active key while firstPart itself stays untouched.
            string firstPartS = firstPart;

            // When the full text is not empty, the file content is replaced by the helper's result
            // derived from the first half. The raw pasted text is written only when it is empty.
            if (!licenseString.Equals(string.Empty))
            {
                AppLicenseOperations xyz2 = new AppLicenseOperations();
                licenseString = xyz2.CheckLicenseExtendedW(firstPart);
            }

            // StreamWriter with only a path creates the file or overwrites it. This write happens
            // before the registry steps, so a registry failure afterwards leaves the new file in
            // place. An IO exception here is not caught in this method and reaches the caller.
            var file2 = new System.IO.StreamWriter(licenseFileFullPath);
            file2.Write(licenseString);
            file2.Close();

            // Write the license now. 
            RegistryKey aSubKey = null;
            // Both keys are declared outside the try so that the finally block can close whichever
            // of them was opened.
            RegistryKey aSubKey3 = null;

            try
            {
                // They key is different for the different projects
                AppLicenseOperations xyz3 = new AppLicenseOperations();
                // The transformed first half is the value stored in the registry and later set as
                // the active license key.
                firstPartS = xyz3.CheckLicenseExtendedW1(firstPartS);

                // Opens the per-application StartEntry key under HKEY_CURRENT_USER with write
                // access; OpenSubKey returns null when the key does not exist yet.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Character Creator Scratchpad"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\CharacterCreatorScratchpad\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("2D World Creator Scratchpad"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\2DWorldCreatorScratchpad\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Creator Scratchpad"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageCreatorScratchpad\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Silhouette Image Creator"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\SilhouetteImageCreator\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Border Trimming Padding and Rounding"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageBorderProcessing\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw A Card From The Deck"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\DrawACardFromTheDeck\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Text File Search And Word Generation"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\TextFileSearchAndWordGeneration\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw Text On A Path"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\DrawTextOnAPath\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Put Images On A Path"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\PutImagesOnAPath\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Overlaying And ClickThrough Windows"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\OverlayingAndClickThroughWindows\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\RelaxWithTheseCoolEffects\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Lake Effect"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\LakeEffect\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageWarper\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Vignettes"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageVignettes\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\KenBurnsEffect\\StartEntry", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Template Program Creator"))
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\TemplateProgramCreator\\StartEntry", true);
                }
                else
                {
                    aSubKey = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageCreatorScratchpad\\StartEntry", true);
                }


                // When the key is missing it is created. CreateSubKey also creates any missing
                // parent keys and returns the key opened for writing.
                if (aSubKey == null)
                {
                    if (AppPrimaryDefs.APPLICATION_NAME.Equals("Character Creator Scratchpad"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\CharacterCreatorScratchpad\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("2D World Creator Scratchpad"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\2DWorldCreatorScratchpad\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Creator Scratchpad"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageCreatorScratchpad\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Silhouette Image Creator"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\SilhouetteImageCreator\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Border Trimming Padding and Rounding"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageBorderProcessing\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw A Card From The Deck"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\DrawACardFromTheDeck\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Text File Search And Word Generation"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\TextFileSearchAndWordGeneration\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw Text On A Path"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\DrawTextOnAPath\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Put Images On A Path"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\PutImagesOnAPath\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Overlaying And ClickThrough Windows"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\OverlayingAndClickThroughWindows\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\RelaxWithTheseCoolEffects\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Lake Effect"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\LakeEffect\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageWarper\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Vignettes"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageVignettes\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\KenBurnsEffect\\StartEntry");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Template Program Creator"))
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\TemplateProgramCreator\\StartEntry");
                    }
                    else
                    {
                        aSubKey = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageCreatorScratchpad\\StartEntry");
                    }

                    // If creation also gives null, an error is shown and the method returns. The
                    // finally block still runs, and the license file has already been written.
                    if (aSubKey == null)
                    {
                        error = new AppError(AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY, AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS, AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS, AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT);
                        error.HandleError(true,false);
                        return;
                    }
                }

                if (aSubKey != null)
                {
                    // An empty name writes the key's default value. Random.Next(1, 9) returns a
                    // single digit from 1 to 8, so for example 5 and "QRST" store "5QRST", one
                    // character longer than firstPartS.
                    aSubKey.SetValue(string.Empty, new Random().Next(1, 9) + firstPartS);

                    // Flush commits the value to the registry before the second key is handled.
                    aSubKey.Flush();

                }

                // The InfoMadeBy key follows the same pattern as StartEntry: open it writable by
                // application name, and create it if it is missing.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Character Creator Scratchpad"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\CharacterCreatorScratchpad\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("2D World Creator Scratchpad"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\2DWorldCreatorScratchpad\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Creator Scratchpad"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageCreatorScratchpad\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Silhouette Image Creator"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\SilhouetteImageCreator\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Border Trimming Padding and Rounding"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageBorderProcessing\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw A Card From The Deck"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\DrawACardFromTheDeck\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Text File Search And Word Generation"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\TextFileSearchAndWordGeneration\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw Text On A Path"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\DrawTextOnAPath\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Put Images On A Path"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\PutImagesOnAPath\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Overlaying And ClickThrough Windows"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\OverlayingAndClickThroughWindows\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\RelaxWithTheseCoolEffects\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Lake Effect"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\LakeEffect\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageWarper\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Vignettes"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageVignettes\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\KenBurnsEffect\\InfoMadeBy", true);
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Template Program Creator"))
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\TemplateProgramCreator\\InfoMadeBy", true);
                }
                else
                {
                    aSubKey3 = Registry.CurrentUser.OpenSubKey("Software\\RenvaNia\\ImageCreatorScratchpad\\InfoMadeBy", true);
                }

                if (aSubKey3 == null)
                {
                    if (AppPrimaryDefs.APPLICATION_NAME.Equals("Character Creator Scratchpad"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\CharacterCreatorScratchpad\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("2D World Creator Scratchpad"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\2DWorldCreatorScratchpad\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Creator Scratchpad"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageCreatorScratchpad\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Silhouette Image Creator"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\SilhouetteImageCreator\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Border Trimming Padding and Rounding"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageBorderProcessing\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw A Card From The Deck"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\DrawACardFromTheDeck\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Text File Search And Word Generation"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\TextFileSearchAndWordGeneration\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Draw Text On A Path"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\DrawTextOnAPath\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Put Images On A Path"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\PutImagesOnAPath\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Overlaying And ClickThrough Windows"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\OverlayingAndClickThroughWindows\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\RelaxWithTheseCoolEffects\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Lake Effect"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\LakeEffect\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageWarper\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Vignettes"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageVignettes\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\KenBurnsEffect\\InfoMadeBy");
                    }
                    else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Template Program Creator"))
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\TemplateProgramCreator\\InfoMadeBy");
                    }
                    else
                    {
                        aSubKey3 = Registry.CurrentUser.CreateSubKey("Software\\RenvaNia\\ImageCreatorScratchpad\\InfoMadeBy");
                    }

                    // If InfoMadeBy cannot be created, the method returns after the StartEntry
                    // value has already been written. The finally block closes the StartEntry key.
                    if (aSubKey3 == null)
                    {
                        error = new AppError(AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY, AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS,
                            AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS, AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT);
                        error.HandleError(true,false);
                        return;
                    }
                }

                if (aSubKey3 != null)
                {

                    // Stores a random digit from 1 to 8 followed by the "B/"-suffixed second half,
                    // in the same way as the first key.
                    aSubKey3.SetValue(string.Empty, new Random().Next(1, 9) + secondPart);

                    aSubKey3.Flush();

                    // PrimaryA is set only after this value is written and flushed.
                    // PopulateLicenseStatus needs it to be non-empty to report the application as
                    // licensed.
                    AppPrimaryCurrentContext.GetInstance().PrimaryA = secondPart;
                }
            }
            catch (Exception er2)
            {
                // Any registry exception, such as missing access rights, shows this error and
                // returns before the success message and before ActiveLicenseKey changes.
                error = new AppError(AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY, AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_DETAILS, 
                    er2.StackTrace + " " + er2.Message, AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_TEXT);
                error.HandleError(true,false);
                return;
            }
            finally
            {
                // Runs on every exit from the try, including the early returns, so whichever keys
                // were opened are closed.
                if (aSubKey != null)
                {
                    aSubKey.Close();
                }

                if (aSubKey3 != null)
                {
                    aSubKey3.Close();
                }

            }


            // The success message is reached only after the file and both registry values are
            // written.
            error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY, AppPrimaryDefs.ERROR_TYPE_INFO, AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS,
                AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS, AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_TEXT);
            error.HandleError(true,false);

            // Together with PrimaryA, this non-empty active key makes PopulateLicenseStatus report
            // the application as licensed.
            AppCurrentContext.GetInstance().ActiveLicenseKey = firstPartS;

            // Refreshes the labels and the parent title from the contexts just updated.
            this.PopulateLicenseStatus();
        }

        // Populate the label
        private void PopulateLicenseStatus()
        {
            // For one particular application name the status label uses a font size of 10; every
            // other name keeps the XAML size.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Overlaying And ClickThrough Windows"))
            {
                this.lblLicenseValidInfo.FontSize = 10;
            }

            // The application counts as licensed only when both ActiveLicenseKey and PrimaryA are
            // non-null and non-empty. If either one is missing, the unlicensed texts are shown.
            if (AppCurrentContext.GetInstance().ActiveLicenseKey != null && !AppCurrentContext.GetInstance().ActiveLicenseKey.Equals("")
                && AppPrimaryCurrentContext.GetInstance().PrimaryA != null && !AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(""))
            {
                this.lblLicenseValidInfo.Content = AppPrimaryDefs.APPLICATION_CAPTION_TITLE_TEXT.ToUpper() + " IS LICENSED";
                this.lblLicenseValidInfo.Foreground = System.Windows.Media.Brushes.Green;
                // Also renames the parent window, for example "App 1.2 - Professional License". A
                // null PrimaryBType would throw here and in the label line below.
                this.ParentWindow.Title = AppPrimaryDefs.APPLICATION_CAPTION_TITLE_TEXT + " " + AppPrimaryDefs.APPLICATION_VERSION
                    + " - " + AppPrimaryCurrentContext.GetInstance().PrimaryBType + " License";

                // Shows the type in upper case with the unprefixed number, for example
                // "PROFESSIONAL LICENSE ID(1234)".
                this.lblLicenseType.Content = AppPrimaryCurrentContext.GetInstance().PrimaryBType.ToUpper() +
                    " LICENSE ID(" + AppPrimaryCurrentContext.GetInstance().PrimaryBNumber + ")";
            }
            else
            {
                // The unlicensed branch changes only this window's labels and leaves the parent
                // window's title as it is.
                this.lblLicenseValidInfo.Content = AppPrimaryDefs.APPLICATION_CAPTION_TITLE_TEXT.ToUpper() + " IS NOT LICENSED";
                this.lblLicenseValidInfo.Foreground = System.Windows.Media.Brushes.Red;
                this.lblLicenseType.Content = "You can test the application for as long as you want.";
            }
        }

        // Opens the default browser to the purchase page
        private void btnPurchase_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when this window has no Owner. Owner is the WPF owner window, which
            // is separate from the mainWindow field.
            if (this.Owner != null)
            {
                Window o = (Window)this.Owner;
                // The owner is minimized before the purchase page is opened.
                o.WindowState = WindowState.Minimized;

                // Process.Start with the page string hands it to the system, which opens it in the
                // default handler.
                Process.Start(AppPrimaryDefs.PURCHASE_PAGE);
            }
        }

        // Get or set the parent window
        public Window ParentWindow
        {
            // The getter and setter use the same field as the constructor. Setting it changes
            // which window PopulateLicenseStatus retitles and which window Escape reactivates.
            get { return this.mainWindow; }
            set { this.mainWindow = value; }
        }

        // On key down
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape closes this window and then activates the main window, if one is set, so
                // that focus goes back to it. Exceptions here are ignored.
                if (e.Key == Key.Escape)
                {
                    this.Close();
                    if (this.mainWindow != null)
                        this.mainWindow.Activate();
                }
            }
            catch
            {
            }
        }
    }
}
