/*
 * Opens files in an external app through the MAUI launcher. Packaged raw assets are first copied
 * into the app data directory so the launcher receives a file path.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace NorsaLix.Helpers
{
    public static class DocumentsHelper
    {
        public static async Task OpenFileAsync(string filePath)
        {
            // Lowercasing is used only for the MIME lookup, so an extension such as .PDF still
            // resolves; the file is opened with its original path.
            var mimeType = MimeTypes.GetMimeType(filePath.ToLower());
            await Launcher.Default.OpenAsync(new OpenFileRequest
            {
                File = new ReadOnlyFile(filePath, mimeType)
            });
        }

        public static async Task OpenRawFileAsync(string rawFilename)
        {
            var file = await CopyFileToAppDataDirectory(rawFilename);

            await OpenFileAsync(file);
        }

        private static async Task<string> CopyFileToAppDataDirectory(string filename)
        {
            var targetFile = Path.Combine(FileSystem.Current.AppDataDirectory, filename);

            // Check to see if file exists
            if (File.Exists(targetFile))
            {
                // An existing copy is reused as it is, so a packaged file that changes later is
                // not copied again.
                return targetFile;
            }

            // Open file from raw assets
            using var sourceStream = await FileSystem.Current.OpenAppPackageFileAsync(filename);
            // Copy raw file into app data directory
            using FileStream outputStream = File.Create(targetFile);
            // The using declarations close both streams when the method returns.
            await sourceStream.CopyToAsync(outputStream);
            
            return targetFile;
        }
    }
}
