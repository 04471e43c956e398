/*
 * Deletes the files matched by the step's pickup locations and, when configured, the folders under
 * the first location. ProcessFiles gets the files through the inherited GetFiles and queues a
 * delete for each. If folder deletion is on, it then checks the first location up to ten times, a
 * second apart, until it lists no files, and then queues each folder's delete.
 */
using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationServer
{
    internal class DeleteStep : FileStep
	{
        internal DeleteStep(System.Xml.XmlNode xmlStep)
            : base(xmlStep)
        {
            // The SubFolders attribute decides whether files are searched in subfolders.
            // DeleteFolders decides whether folders are removed.
            m_bSubFiles = cXmlElement.GetAttributeBool(xmlStep, "SubFolders");
            m_bSubFolders = cXmlElement.GetAttributeBool(xmlStep, "DeleteFolders");
        }

        private bool m_bSubFiles;
        private bool m_bSubFolders;

        protected override int ProcessFiles(JobContext objContext, ref bool bMoreWorkToDo)
        {
            System.Collections.Generic.IList<string> aFiles = GetFiles(m_bSubFiles);

            // With no files, folders are left alone, and returning zero makes FileStep.Run raise
            // NoWork.
            if (aFiles.Count == 0)
                return 0;

            FileSpec objJustTheFolderSpec = PickupLocations[0];


            foreach (string strFile in aFiles)
            {
                DeleteFile(objJustTheFolderSpec, strFile);
            }

            if (m_bSubFolders)
            {
                System.Collections.ICollection aSubFolders = objJustTheFolderSpec.GetFolders(true);

                if (aSubFolders != null && aSubFolders.Count > 0)
                {
                    // it takes the OS a few seconds to notice that a file has been deleted
                    for (int i = 0; i < 10; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                        System.Collections.ICollection aSubFiles = objJustTheFolderSpec.GetFiles(m_bSubFiles);
                        if (aSubFiles.Count == 0)
                            break;
                    }

                    foreach (string strFolder in aSubFolders)
                    {
                        DeleteFolder(strFolder);
                    }
                }
            }
            // The count is of files queued for deletion, not of files confirmed gone.
            return aFiles.Count;
        }
	}
}
