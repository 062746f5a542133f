/*
 * Carries the text for an update notice: a title, a description, the current and last release
 * version strings, and links for downloading the last release and reading about what is new in it.
 * Every property is a plain string stored and returned exactly as set, with no checks, so null or
 * empty values pass through.
 */
namespace SoldeVik.TelroDor
{
    public sealed class UpdateNotificationInfo
    {
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }
        /// <summary>
        /// Versions are kept as strings, so any comparison between current and last release is left
        /// to callers.
        /// </summary>
        public string CurrentReleaseVersion
        {
            get
            {
                return this.currentReleaseVersion;
            }
            set
            {
                this.currentReleaseVersion = value;
            }
        }
        public string LastReleaseVersion
        {
            get
            {
                return this.lastReleaseVersion;
            }
            set
            {
                this.lastReleaseVersion = value;
            }
        }
        /// <summary>
        /// Neither link is validated or parsed here.
        /// </summary>
        public string LastReleaseDownloadURL
        {
            get
            {
                return this.lastReleaseDownloadURL;
            }
            set
            {
                this.lastReleaseDownloadURL = value;
            }
        }
        public string LastReleaseWhatsNewURL
        {
            get
            {
                return this.lastReleaseWhatsNewURL;
            }
            set
            {
                this.lastReleaseWhatsNewURL = value;
            }
        }
        private string title;
        private string description;
        private string currentReleaseVersion;
        private string lastReleaseVersion;
        private string lastReleaseDownloadURL;
        private string lastReleaseWhatsNewURL;
    }
}
