/*
 * Opens packages and reads or writes their parts, logging failures through ErrorUtil. OpenPackage
 * falls back to a read-only temp copy when the file cannot be opened in place. The part helpers
 * take a path string, which GetValidUri turns into a rooted, escaped relative URI. New parts are
 * stored as compressed "application/xml" filled from a stream or object.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Xml.XPath;
using Almevan.Shared.Resources;

namespace Almevan.Shared.Util
{
    public static class PackageUtil
    {
        public static Package OpenPackage(string path, FileMode fileMode)
        {
            Package package = null;
            try
            {
                package = Package.Open(path, fileMode);
            }
            catch (IOException) // this IOException happens when using Drop Box
            {
                // The copy keeps the original file name in the temp folder, so it replaces any
                // earlier copy there and is opened read-only, and changes never reach the original
                // path.
                FileInfo fileInfo = new FileInfo(path);
                string tempPath = Path.Combine(Path.GetTempPath(), fileInfo.Name);

                // Make sure temp file is deleted.
                File.Delete(tempPath);

                File.Copy(path, tempPath);
                package = Package.Open(tempPath, fileMode, FileAccess.Read);
            }
            return package;
        }

        public static PackagePart GetPartFromPackage(this Package package, Uri partUri)
        {
            return GetPartFromPackage(package, partUri, true);
        }

        public static PackagePart GetPartFromPackage(this Package package, Uri partUri, bool stopOnError)
        {
            PackagePart packagePart = null;
            // A null package or URI yields null with no error, whatever stopOnError is.
            if (package != null && partUri != null)
            {
                if (package.PartExists(partUri))
                {
                    packagePart = package.GetPart(partUri);
                }
                else if (stopOnError)
                {
                    string errorMsg = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblPackageCannotFindPart"), partUri);
                    ErrorUtil.LogError(errorMsg);
                    throw new PackageException(errorMsg, PackageExceptionType.CannotFindDocument);
                }
            }
            return packagePart;
        }

        public static PackagePart CreatePackagePart(this Package package, string uri, object obj)
        {
            PackagePart packagePart = null;
            using (Stream stream = StreamUtil.GetStream(obj))
            {
                packagePart = CreatePackagePart(package, uri, stream);
            }
            return packagePart;
        }

        public static PackagePart CreatePackagePart(this Package package, string uri, Stream stream)
        {
            PackagePart packagePart = null;
            try
            {
                // Any failure here, such as a part URI that already exists, is swallowed and null
                // is returned with no data copied.
                packagePart = package.CreatePart(PackUriHelper.CreatePartUri(GetValidUri(uri)), "application/xml", CompressionOption.Maximum);
            }
            catch { }
            if (packagePart != null)
            {
                // Rewinds so the whole stream is copied even if the caller already read from it.
                stream.Position = 0;

                // Use our own stream copy implementation.
                StreamUtil.CopyStream(stream, packagePart.GetStream());
            }
            return packagePart;
        }

        public static Uri GetValidUri(string uri)
        {
            if (!string.IsNullOrEmpty(uri))
            {
                try
                {
                    // For example "docs\a b.xml" becomes "/docs/a b.xml", then escapes to
                    // "/docs/a%20b.xml".
                    uri = uri.Replace("\\", "/");
                    if (!uri.StartsWith("/"))
                    {
                        uri = uri.Insert(0, "/");
                    }
                    return new Uri(Uri.EscapeUriString(uri), UriKind.Relative);
                }
                catch (Exception x)
                {
                    ErrorUtil.LogError(x);
                }
            }
            // Null, empty or failed input falls back to an empty relative URI rather than null.
            return new Uri(string.Empty, UriKind.Relative);
        }
    }
}
