/*
 * Passes each matched file through the rest of the job, using a companion semaphore file as a
 * lock. ProcessFiles takes the top-level files, runs PickUpContext over them, and reports how many
 * left the list. For each file, PickUpContext first checks that the file still exists and skips it
 * while a semaphore is present. It then writes its own semaphore, adds the file as new content and
 * runs the next step. Finally it queues post-processing, with stale semaphores deleted along the
 * way.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
    internal class PickupStep : FileStep
    {
        internal PickupStep(System.Xml.XmlNode xmlStep)
            : this(xmlStep, true)
        {
        }

        private string m_strSemaphorePath = "";
        private readonly Queue<Guid> m_aPostProcessData = new Queue<Guid>();
        private readonly ThreadLock m_objPostProcessLock = new ThreadLock();

        internal PickupStep(System.Xml.XmlNode xmlStep, bool bCreateLocations) :
            base(xmlStep, bCreateLocations)
        {
            m_strSemaphorePath = cXmlElement.GetChildText(xmlStep, "SemaphorePath");
            m_bDelete = cXmlElement.GetChildTextBool(xmlStep, "Delete");

            // With no SemaphorePath, semaphores sit next to the files in Source, which already
            // ends with a separator when locations were created.
            if (m_strSemaphorePath == "")
                m_strSemaphorePath = Source;
            else
                m_strSemaphorePath = cString.EnsureEndsWith(m_strSemaphorePath, Path.DirectorySeparatorChar.ToString());

            m_objSemaphoreLocation = FileSpec.Create(m_strSemaphorePath + "*" + kSemaphoreExtension);
        }

        internal string SemaphorePath
        {
            get { return m_strSemaphorePath; }
        }

        protected internal override bool CanProcess(string strFileName)
        {
            if (!base.CanProcess(strFileName))
                return false;

            if (strFileName.EndsWith(PickupStep.kSemaphoreExtension, StringComparison.OrdinalIgnoreCase))
                return false;

            // Files on an FTP server have no attributes to test.
            if (!(PickupLocations[0] is DiskFileSpec))
                return true;

            // Disk files with the System or Hidden attribute are skipped.
            FileAttributes chk = File.GetAttributes(strFileName);
            if (Flag.Test((int) chk, (int) System.IO.FileAttributes.System))
                return false;

            if (Flag.Test((int) chk, (int) System.IO.FileAttributes.Hidden))
                return false;

            return true;
        }

        protected override int ProcessFiles(JobContext objContext, ref bool bMoreWorkToDo)
        {
            IList<string> aFiles = GetFiles(false);
            int iNumberOfFilesProcessed = aFiles.Count;

            PickUpContext objPickUpContext = new PickUpContext(this);
            objPickUpContext.Run(objContext, aFiles);
            bMoreWorkToDo = objPickUpContext.MoreWork;

            // Counts files that left the list, whether finished or found missing; 10 found with 3
            // left gives 7.
            return iNumberOfFilesProcessed - aFiles.Count;
        }
        private class PickUpContext
        {
            private int m_iBadHits = 0;
            private bool m_bMoreWork = false;
            private PickupStep m_objStep = null;

            internal PickUpContext(PickupStep objStep)
            {
                m_objStep = objStep;
            }
            internal bool MoreWork
            {
                get { return m_bMoreWork; }
            }
            internal void Run(JobContext objContext, IList<string> aFiles)
            {
                int iTries = 0;
                // Makes at most kExpirationLength passes (5) over the remaining files, pausing
                // half a second after each pass.
                while (iTries++ < kExpirationLength && aFiles.Count > 0)
                {
                    int iNumberOfIterations = aFiles.Count;

                    int iFile = 0;
                    while (iFile < iNumberOfIterations)
                    {
                        if (objContext.RunningThread != null && objContext.RunningThread.Stopped)
                        {
                            throw new Step.Stopped();
                        }

                        // After more than 20 misses the loop jumps ahead instead of handling the
                        // next file. For a nonzero thread index it jumps by count/(ThreadIndex+1),
                        // so 100 files at index 3 skip 25; otherwise it jumps by 20.
                        if (m_iBadHits > 20)
                        {
                            if (objContext.ThreadIndex > 0)
                                iFile += iNumberOfIterations / (objContext.ThreadIndex + 1);
                            else
                                iFile += 20;

                            m_iBadHits = 0;
                        }
                        else
                        {
                            string strFile = aFiles[iFile];

                            // True means the file is finished and removed, so iFile already
                            // points at the next file.
                            if (ProcessFile(objContext, strFile, ref m_bMoreWork))
                            {
                                iNumberOfIterations--;
                                aFiles.RemoveAt(iFile);
                            }
                            else
                                iFile++;
                        }
                    }

                    System.Threading.Thread.Sleep(500);
                }

                // MoreWork is true while any file remains unhandled, which keeps FileStep.Run from
                // raising NoWork.
                m_bMoreWork = aFiles.Count > 0;
            }
            private bool ProcessFile(JobContext objContext, string strFile, ref bool bMoreWorkToDo)
            {
                try
                {
                    // A file that has vanished counts as a miss and is removed from the list.
                    if (!m_objStep.PickupLocations[0].CreateSingleFileSpec(strFile).FileExists())
                    {
                        m_iBadHits++;
                        return true;
                    }

                    FileSpec objSemaphore = m_objStep.m_objSemaphoreLocation.CreateSingleFileSpec(strFile + kSemaphoreExtension);

                    if (objSemaphore.FileExists())
                    {
                        try
                        {
                            // A semaphore kErpirationLength minutes old or older is deleted, but
                            // the file still waits for a later pass. If the check or delete
                            // throws, execution falls through and tries to take the lock here.
                            if (HasExpired(objSemaphore))
                            {
                                FileStep.DeleteFile(objSemaphore);
                            }
                            return false;
                        }
                        catch { }
                    }

                    LockedFileContext objLock = new LockedFileContext();
                    try
                    {
                        // Failing to write the semaphore counts as a miss and leaves the file in
                        // the list for another pass.
                        objLock.Semaphore = CreateSemaphore(objSemaphore);
                    }
                    catch
                    {
                        m_iBadHits++;
                        return false;
                    }

                    objLock.File = m_objStep.PickupLocations[0].CreateSingleFileSpec(strFile);
                    objLock.DeleteFile = m_objStep.m_bDelete;
                    try
                    {
                        // MarkContent is disposed when this block exits, including by return or
                        // exception.
                        using (objContext.MarkContent)
                        {
                            objContext.AddNewContent(objLock.File);
                            objContext.RunStep(m_objStep.Next);

                            // Post-processing is queued only after the rest of the chain finishes
                            // without throwing.
                            objLock.PostProcess(objContext);

                            return true;
                        }
                    }
                    catch (FileNotFoundException)
                    {
                        return FileNotFound(objLock);
                    }
                    catch (IOException objException)
                    {
                        // An IOException whose message contains "could not find file" is treated
                        // like FileNotFoundException; any other IOException propagates.
                        if (objException.Message.ToLower().Contains("could not find file"))
                            return FileNotFound(objLock);
                        else
                            throw;
                    }                    
                }
                catch (Exception)
                {
                    throw;
                }
            }

            /// <summary>
            /// Deletes the semaphore this worker created, if any, and removes the file from the
            /// list as a miss.
            /// </summary>
            private bool FileNotFound(LockedFileContext objLock)
            {
                if (objLock != null && objLock.Semaphore != null)
                    DeleteFile(objLock.Semaphore);

                m_iBadHits++;
                return true;
            }

            private FileSpec CreateSemaphore(FileSpec objSemaphore)
            {
                m_objStep.m_objSemaphoreLocation.DropData(objSemaphore.FileName, "Semaphore", false);
                return objSemaphore;
            }
            private static bool HasExpired(FileSpec objSemaphore)
            {
                DateTime dtStart = objSemaphore.FileDate;
                // Expired means the semaphore's file date plus kExpirationLength minutes is now or
                // earlier.
                return dtStart.AddMinutes(kExpirationLength).CompareTo(DateTime.Now) <= 0;
            }
        }

        internal class LockedFileContext
        {
            internal FileSpec File;
            internal FileSpec Semaphore;
            internal bool DeleteFile;

            internal LockedFileContext()
            {
            }

            internal void PostProcess(JobContext objContext)
            {
                Thread objThread = null;
                // With Delete set, a PickupDelete task receives this whole context; otherwise only
                // the semaphore is deleted.
                if (DeleteFile)
                {
                    objThread = new PickupDelete(this);
                }
                else
                    objThread = new DeleteThread(Semaphore);

                Dispatcher.Instance.AddThirdTierTask(objThread);
            }
        }

        /// <summary>
        /// Serves both as the pass limit in Run and as the semaphore lifetime in minutes.
        /// </summary>
        protected const int kExpirationLength = 5;
        internal const string kSemaphoreExtension = ".tgSemaphore";
        protected FileSpec m_objSemaphoreLocation;
        private bool m_bDelete;
    }
}
