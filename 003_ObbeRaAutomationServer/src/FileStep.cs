/*
 * Base for steps that work on files matched by a source folder and filename patterns. The
 * constructor reads Source, the include filters, the excluded extensions and the age and
 * keep-newest limits. By default it creates one pickup location per include pattern; subclasses
 * that pass false supply their own locations. Run calls the subclass's ProcessFiles and raises
 * NoWork when nothing was picked up and no more work is reported. GetFiles merges and filters
 * files from all locations, and the delete helpers queue deletions on the Dispatcher's third tier.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
    internal abstract class FileStep : Step, IFilter<string>
    {
        internal FileStep(System.Xml.XmlNode xmlStep)
            : this(xmlStep, true)
        {
        }
        private string m_strSource = "";
        protected List<FileSpec> m_aPickupLocations = new List<FileSpec>();
        protected readonly StringList m_aInclude;
        protected readonly StringHashtable m_aExclude;
        private int m_iOlder;
        private int m_iOlderUnits;
        private int m_iKeepNewest;

        protected internal FileStep(System.Xml.XmlNode xmlStep, bool bCreateLocations)
            : base(xmlStep)
        {
            m_strSource = cXmlElement.GetChildText(xmlStep, "Source");
            // Filter and Exclude accept either ";" or "," as separators. An empty Filter becomes
            // "*.*" below, so every file is included.
            m_aInclude = new StringList(cXmlElement.GetChildText(xmlStep, "Filter").Replace(";", ","), ",", true);
            // Entries are lowercased to match CanProcess, which looks up the lowercased extension
            // including its dot, such as ".tmp".
            m_aExclude = new StringHashtable(cXmlElement.GetChildText(xmlStep, "Exclude").Replace(";", ",").ToLower(), ",", true);
            m_iKeepNewest = cXmlElement.GetChildTextInt(xmlStep, "KeepNewest");
            m_iOlder = cXmlElement.GetChildTextInt(xmlStep, "Older");
            m_iOlderUnits = cXmlElement.GetChildTextInt(xmlStep, "OlderUnits");

            if (m_aInclude.Count == 0)
                m_aInclude.Add("*.*");

            if (bCreateLocations && m_strSource != "")
            {
                m_strSource = cString.EnsureEndsWith(m_strSource, Path.DirectorySeparatorChar.ToString());
                foreach (string strInclude in m_aInclude)
                    m_aPickupLocations.Add(FileSpec.Create(Source + strInclude));
            }
        }

        internal override bool Run(JobContext objContext)
        {
            bool bMoreWorkToDo = false;
            int iNumberOfFilesPickedUp = 0;

            if (PickupLocations.Count > 0)
                iNumberOfFilesPickedUp = ProcessFiles(objContext, ref bMoreWorkToDo);

            // NoWork is also raised when there are no pickup locations at all, for example when
            // Source is empty.
            if (!bMoreWorkToDo && iNumberOfFilesPickedUp == 0)
                throw new NoWork();

            return bMoreWorkToDo;
        }
        protected abstract int ProcessFiles(JobContext objContext, ref bool bMoreWorkToDo);

        #region Safer File & Folder Delete Management
        protected internal IList<string> GetFiles(bool bSubFolders)
        {
            List<string> aFiles = new List<string>();

            if (PickupLocations.Count > 0)
            {
                // A file reached by more than one pattern is kept once, at the position where it
                // was first found. The capacity is only a starting size.
                Dictionary<string, string> aSeen = new Dictionary<string, string>(317);
                System.Collections.ICollection aFilesFound;
                foreach (FileSpec objInclude in PickupLocations)
                {
                    aFilesFound = objInclude.GetFiles(bSubFolders);
                    foreach (string strFile in aFilesFound)
                    {
                        if (!aSeen.ContainsKey(strFile) && CanProcess(strFile))
                        {
                            aFiles.Add(strFile);
                            aSeen.Add(strFile, strFile);
                        }
                    }
                }

                // Both trims below rely on the first location's ModificationDateComparer giving
                // oldest first.
                if (m_iOlder > 0 || m_iKeepNewest > 0)
                {
                    FileSpec objFirstLocation = PickupLocations[0];
                    aFiles.Sort(objFirstLocation.ModificationDateComparer);

                    if (m_iKeepNewest > 0)
                    {
                        // Removes the last (newest) min(KeepNewest, count) entries so they are
                        // never returned. For example, KeepNewest 3 with 10 files leaves 7.
                        int iToKeep = Math.Min(m_iKeepNewest, aFiles.Count);
                        aFiles.RemoveRange(aFiles.Count - iToKeep, iToKeep);
                    }

                    if (m_iOlder > 0)
                    {
                        DateTime oCheck = DateTime.Now;
                        // Units map 0 to minutes, 1 to hours, 2 to days, 3 to weeks and 4 to
                        // months. Any other unit returns the list with only the KeepNewest trim
                        // applied. Example: Older 2 with units 1 sets the cutoff two hours before
                        // now.
                        switch (m_iOlderUnits)
                        {
                            case 0: oCheck = oCheck.AddMinutes(-m_iOlder); break;
                            case 1: oCheck = oCheck.AddHours(-m_iOlder); break;
                            case 2: oCheck = oCheck.AddDays(-m_iOlder); break;
                            case 3: oCheck = oCheck.AddDays(-m_iOlder * 7);  break;
                            case 4: oCheck = oCheck.AddMonths(-m_iOlder); break;
                            default: return aFiles;
                        }

                        int iCount = aFiles.Count;
                        // In the oldest-first list, the first file modified after the cutoff and
                        // every file after it are removed.
                        for (int i = 0; i < iCount; i++)
                            if (objFirstLocation.GetModifiedDate(aFiles[i]) > oCheck)
                            {
                                aFiles.RemoveRange(i, iCount - i);
                                break; // there is no way there are any other valid entries
                            }
                    }
                }
            }
            return aFiles;
        }
        /// <summary>
        /// Rejects only excluded extensions here; PickupStep adds further checks on top of this.
        /// </summary>
        protected internal virtual bool CanProcess(string strFile)
        {
            string strExtension = Path.GetExtension(strFile).ToLower();
            return !m_aExclude.ContainsKey(strExtension);
        }

        protected internal List<FileSpec> PickupLocations
        {
            get { return m_aPickupLocations; }
        }
        internal string Source { get { return m_strSource; } }
        internal StringList Include { get { return m_aInclude; } }
        internal StringHashtable Exclude { get { return m_aExclude; } }
        internal int OlderThan { get { return m_iOlder; } }
        internal int OlderThanUnits { get { return m_iOlderUnits; } }
        internal int KeepNewest { get { return m_iKeepNewest; } }

        /// <summary>
        /// Resolves the name through the given location's CreateSingleFileSpec before queuing.
        /// Subclasses override this or DeleteFolder to change how names resolve, as FtpDeleteStep
        /// does for folders.
        /// </summary>
        protected internal virtual void DeleteFile(FileSpec objFolderSpec, string strFileName)
        {
            DeleteFile(objFolderSpec.CreateSingleFileSpec(strFileName));
        }
        protected internal virtual void DeleteFolder(string strFolder)
        {
            DeleteFolder(FileSpec.Create(strFolder));
        }
        /// <summary>
        /// The delete runs as a DeleteThread task added to the Dispatcher's third tier, not within
        /// this call.
        /// </summary>
        internal static void DeleteFile(FileSpec objFile)
        {
            DeleteThread oThread = new DeleteThread(objFile);
            Dispatcher.Instance.AddThirdTierTask(oThread);
        }
        internal static void DeleteFolder(FileSpec objFolder)
        {
            DeleteFolderThread oThread = new DeleteFolderThread(objFolder);
            Dispatcher.Instance.AddThirdTierTask(oThread);
        }
        protected internal bool FileExists(FileSpec objFileSpec, string strFileName)
        {
            return objFileSpec.FileExists(strFileName);
        }
        #endregion

        #region IFilter<string> Members

        /// <summary>
        /// Matching through IFilter always throws NotSupportedException; file filtering is done by
        /// CanProcess.
        /// </summary>
        public bool Matches(string objCheck)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
