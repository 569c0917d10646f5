namespace Assets.Scripts.Common.Helpers
{
    public static class FileExtension
    {
        /// <summary>
        /// Includes the leading dot, so append it directly to a bare file name.
        /// </summary>
        public const string PNG_FILE_EXTENTION = ".png";
        public const string JPG_FILE_EXTENTION = ".jpg";
    }
}
