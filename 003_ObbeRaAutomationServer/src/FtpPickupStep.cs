/*
 * Picks up files from a configured FTP server rather than a disk folder. The constructor passes
 * false to the base so no disk locations are created, then replaces them with the single location
 * built by CreateFileSpecs. When the semaphore location is an FTP one, it also copies the server's
 * login and password onto it. FtpDeleteStep builds its locations with the same method.
 */
using System.Collections.Generic;
using System.Xml;

using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationServer
{
    internal class FtpPickupStep : PickupStep
    {
        internal FtpPickupStep(System.Xml.XmlNode xmlStep)
            : base(xmlStep, false)
        {
            FtpServer objServer = null;
            m_aPickupLocations = CreateFileSpecs(xmlStep, ref objServer);
            if (objServer != null && this.m_objSemaphoreLocation is FtpFileSpec)
            {
                (this.m_objSemaphoreLocation as FtpFileSpec).UserName = objServer.Login;
                (this.m_objSemaphoreLocation as FtpFileSpec).Password = objServer.Password;
            }
        }
        /// <summary>
        /// Builds one location "&lt;server&gt;/&lt;Folder&gt;/" carrying the server's credentials.
        /// Returns no location when Server is not a configured FTP server id, so the step finds no work.
        /// </summary>
        internal static List<FileSpec> CreateFileSpecs(XmlNode xmlStep, ref FtpServer objServer)
        {
            List<FileSpec> aResults = new List<FileSpec>();

            string strServer = cXmlElement.GetChildText(xmlStep, "Server");
            string strFolder = cXmlElement.GetChildText(xmlStep, "Folder");

            // An unknown Server id leaves objServer null, so the constructor leaves the semaphore
            // location's credentials unset.
            if (!Dispatcher.Instance.FtpServers.ContainsKey(strServer))
                return aResults;

            objServer = Dispatcher.Instance.FtpServers[strServer];
            // The server value and Folder are joined with single slashes, so server S with Folder
            // "in" gives "S/in/".
            string strIncoming = objServer.Server;
            strIncoming = cString.EnsureEndsWith(strIncoming, "/");
            strIncoming += strFolder;
            strIncoming = cString.EnsureEndsWith(strIncoming, "/");
            FtpFileSpec objFileSpec = FileSpec.Create(strIncoming) as FtpFileSpec;
            objFileSpec.UserName = objServer.Login;
            objFileSpec.Password = objServer.Password;

            aResults.Add(objFileSpec);

            return aResults;
        }


    }
}
