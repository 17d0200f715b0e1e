/*
 * Builds a path in the public Downloads folder of external storage that does not clash with an
 * existing file; it does not create the file.
 */
using Android.OS;
using NorsaLix.Services.ExternalStorage;
using Environment = Android.OS.Environment;

namespace NorsaLix.Platforms.Android.Services.ExternalStorage
{
    public class AndroidGetDownloadFullPath : IGetDownloadFullPath
    {
        public string GetDownloadFullPath(string filename)
        {
            var downloadFolderPath = Path.Combine(Environment.ExternalStorageDirectory.AbsolutePath, Environment.DirectoryDownloads);
            var filePath = Path.Combine(downloadFolderPath, filename);

            // Suffixes are always built from the original name: if report.pdf and report_1.pdf
            // exist, the loop returns report_2.pdf.
            int count = 0;
            while (File.Exists(filePath))
            {
                count++;
                filePath = Path.Combine(downloadFolderPath, $"{Path.GetFileNameWithoutExtension(filename)}_{count}{Path.GetExtension(filename)}");
            }
            return filePath;
        }
    }
}
