namespace NorsaLix.Services.ExternalStorage
{
    /// <summary>
    /// Platform-specific path lookup.
    /// </summary>
    public interface IGetDownloadFullPath
    {
        /// <summary>
        /// Combines the default download directory on the device with a filename and returns the full path.
        /// </summary>
        /// <param name="filename">The filename to combine with the directory</param>
        /// <returns>The combined path of the directory and filename</returns>
        string GetDownloadFullPath(string filename);
    }
}
