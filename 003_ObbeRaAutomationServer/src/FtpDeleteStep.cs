using System.Xml;

namespace ObbeRa.AutomationServer
{
    /// <summary>
    /// Same delete rules, applied to the configured FTP folder instead of a local Source.
    /// </summary>
    internal class FtpDeleteStep : DeleteStep
    {
        internal FtpDeleteStep(XmlNode xmlStep)
            : base(xmlStep)
        {
            FtpServer objServer = null;
            m_aPickupLocations = FtpPickupStep.CreateFileSpecs(xmlStep, ref objServer);
        }

        /// <summary>
        /// Folders are full URLs below the first location, which carries the server's login.
        /// </summary>
        protected internal override void DeleteFolder(string strFolder)
        {
            DeleteFolder(PickupLocations[0].CreateSingleFileSpec(strFolder));
        }
    }
}
