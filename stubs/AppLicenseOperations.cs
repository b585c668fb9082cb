// STAND-IN: this is not the maker's licence algorithm, which is not part of this project.
// It accepts no key: every check sets Error and returns false, and nothing is read out of a
// license text. The application therefore always runs in its trial mode.
namespace AppObjectsAndFunctions
{
    // Checks license texts; this stand-in refuses every one
    public class AppLicenseOperations
    {
        // The error of the last check
        private AppError error;

        public AppLicenseOperations()
        {
            this.error = new AppError();
        }

        public AppLicenseOperations(int firstParameter, int secondParameter)
            : this()
        {
        }

        // Get the error of the last check
        public AppError Error
        {
            get { return this.error; }
        }

        // Every check ends here: the license is refused
        private bool Refuse()
        {
            this.error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING,
                AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
            return false;
        }

        // Checks of the first part of a license
        public bool CheckLicense(string firstPart) { return this.Refuse(); }
        public bool CheckLicense2D(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseImageCreatorScratchpad(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseSilhouetteImageCreator(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseImageBorderProcessing(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseDrawACardFromTheDeck(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseTextFileSearchAndWordGeneration(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseDrawTextOnAPath(string firstPart) { return this.Refuse(); }
        public bool CheckLicensePutImagesOnAPath(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseOverlayingandClickThroughWindows(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseRelaxWithTheseCoolEffects(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseLakeEffect(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseImageWarper(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseImageVignettes(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseKenBurnsEffect(string firstPart) { return this.Refuse(); }
        public bool CheckLicenseTemplateProgramCreator(string firstPart) { return this.Refuse(); }

        // Checks of the second part of a license
        public bool CheckLicenseSP(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSP2D(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPImageCreatorScratchpad(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPSilhouetteImageCreator(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPImageBorderTrimmPadRound(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPDrawACardFromTheDeck(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPTextFileSearchAndWordGeneration(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPDrawTextOnAPath(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPPutImagesOnAPath(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPOverlayingAndClickThroughWindows(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPRelaxWithTheseCoolEffects(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPLakeEffect(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPImageWarper(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPImageVignettes(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPKenBurnsEffect(string secondPart) { return this.Refuse(); }
        public bool CheckLicenseSPTemplateProgramCreator(string secondPart) { return this.Refuse(); }

        // The texts kept in the license file and the registry; this stand-in keeps nothing
        public string CheckLicenseExtendedW(string firstPart)
        {
            return string.Empty;
        }

        public string CheckLicenseExtendedW1(string firstPart)
        {
            return string.Empty;
        }

        // This stand-in reads no number out of a license
        public string GetLicenseNumberForLicense(string firstPart)
        {
            return string.Empty;
        }

        // This stand-in reads no version out of a license
        public string GetVersionNumberForLicense(string firstPart)
        {
            return string.Empty;
        }

        // The number before the first '.'; an empty or malformed version throws
        public int GetMajorVersionFromString(string version)
        {
            int dotIndex = version.IndexOf('.');
            if (dotIndex >= 0)
            {
                version = version.Substring(0, dotIndex);
            }
            return int.Parse(version);
        }
    }
}
