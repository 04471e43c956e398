/*
 * Makes small previews of image files. ThumbnailList scans one directory, without subfolders,
 * skips hidden and system files, keeps files whose extension is in its image list and adds a
 * Thumbnail for each, ignoring ones that throw; a directory that cannot be read gives an empty
 * list. Thumbnail loads the full image, scales it to fit the given maximum size, keeps only the
 * reduced copy, and records the file name and a folder path with a trailing separator, which
 * IDocumentContainer exposes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

using ObbeRa.Draw;
using ObbeRa.Common;
using Object = ObbeRa.Draw.Object;
using Image = ObbeRa.Draw.Image;

namespace ObbeRa.DrawControls
{
    public class ThumbnailList : List<Thumbnail>
    {
        public ThumbnailList(string strPath, int iMaxWidth, int iMaxHeight)
        {
            string[]  strFiles = null;
            try
            {
                // Any exception reading the directory, such as a missing path, leaves the list
                // empty.
                strFiles = Directory.GetFiles(strPath);
            }
            catch (System.Exception)
            {
                return;
            }
            foreach (string strFile in strFiles)
            {
                FileInfo objFile = new FileInfo(strFile);
                if (!Flag.Test((int)objFile.Attributes, (int)FileAttributes.Hidden) && !Flag.Test((int)objFile.Attributes, (int)FileAttributes.System))
                {
                    // The extension is lowercased and its dot removed, so "Photo.JPG" matches
                    // "jpg".
                    string strExt = Path.GetExtension(strFile).ToLower().Replace(".", "");
                    switch (strExt)
                    {
                        case "jpeg":
                        case "jpg":
                        case "tiff":
                        case "tif":
                        case "bmp":
                        case "png":
                        case "gif":
                        case "wmf":
                        case "emf":
                        case "exif":
                            try
                            {
                                // Items are made with no parent object.
                                this.Add(new Thumbnail(null, strFile, iMaxWidth, iMaxHeight));
                            }
                            catch (System.Exception)
                            {
                                // Failed to create thumbnail, oh well
                            }
                            
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }


    public class Thumbnail : Image, IThumbnail, IDocumentContainer
    {
        string m_strFileName;
        string m_strFolder;

        /// <summary>
        /// The base image starts with an empty path. Errors while loading are caught inside the
        /// constructor, so the object is still created and any fields not yet reached keep their
        /// defaults.
        /// </summary>
        public Thumbnail(Object objParent, string strPath, int iMaxWidth, int iMaxHeight) : base(objParent, "")
        {
            try
            {
                Image objImage = new Image((Object)null, strPath);
                // ScaleDimensions works the target size out from the maximum bounds and the
                // source's pixel size.
                Size tScaledSize = ScaleDimensions(iMaxWidth, iMaxHeight, objImage.RawImage.Width, objImage.RawImage.Height, false);
                RawImage   = objImage.RawImage.GetThumbnailImage(tScaledSize.Width, tScaledSize.Height, null, IntPtr.Zero);
                // Only the thumbnail is kept, so the full-size picture is released now.
                objImage.RawImage.Dispose();
                m_strPath  = strPath;
                m_strFileName = System.IO.Path.GetFileName(strPath);
                // The folder always ends with the directory separator, so a file in "pics" under
                // "photos" gives "photos\pics\" on Windows.
                m_strFolder = cString.EnsureEndsWith(System.IO.Path.GetDirectoryName(strPath), System.IO.Path.DirectorySeparatorChar);
            }
            catch
            { 
            
            }

        }
        #region IThumbnail Members

        /// <summary>
        /// The object is itself the thumbnail shown for its document.
        /// </summary>
        Object IThumbnail.Thumbnail
        {
            get { return this; }
        }

        #endregion

#region IDocumentContainer Members

        public string DocName
        {
            get { return m_strFileName; }
            // Setting the name changes only the stored value; the file on disk is not renamed.
            set { m_strFileName = value; }
        }

        public string DocPath
        {
            get { return m_strFolder; }
        }
        #endregion
    }
}
