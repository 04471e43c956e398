/*
 * Base of every job step. Steps form a linked list, and the default Run passes the job context on
 * to the Next step. Create maps the lowercased action attribute to a concrete step class and
 * throws for an unknown action. The constructor stores the uppercased id and the content settings
 * that GetContent resolves at run time. The nested NoWork and Stopped exceptions signal that a
 * step found nothing to do or that the running thread was stopped.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationServer
{
    internal abstract class Step : ObbeRa.Common.LinkedListNode<Step>
    {
        internal Step(XmlNode xmlStep)
        {
            // Ids are stored uppercased, whatever case the XML uses.
            m_strId = cXmlElement.GetAttribute(xmlStep, "id").ToUpper();
            m_strContentSource = cXmlElement.GetChildText(xmlStep, "ContentSource");
            m_strContentPath = cXmlElement.GetChildText(xmlStep, "ContentPath");
            m_strContent = cXmlElement.GetChildText(xmlStep, "Content");
        }
        /// <summary>
        /// A new GUID for each constructed step, distinct even for steps that share an id.
        /// </summary>
        private readonly Guid m_idInstance = Guid.NewGuid();
        private string m_strId = "";
        private string m_strContent = "";
        private string m_strContentSource = "";
        private string m_strContentPath = "";

        internal Guid InstanceId
        {
            get { return m_idInstance; }
        }
        internal string Content
        {
            get { return m_strContent; }
        }
        internal string ContentSource
        {
            get { return m_strContentSource; }
        }
        internal string ContentPath
        {
            get { return m_strContentPath; }
        }
        internal static Step Create(XmlNode xmlStep)
        {
            // The action match ignores case because the value is lowercased, so "FtpPickup"
            // creates an FtpPickupStep.
            string strType = ObbeRa.Common.Xml.cXmlElement.GetAttribute(xmlStep, "action").ToLower();
            switch (strType)
            {
                case "sql": return new DatabaseStep(xmlStep);
                case "email": return new EmailStep(xmlStep);
                case "multiemail": return new MultipleEmailStep(xmlStep);
                case "pickup": return new PickupStep(xmlStep);
                case "ftppickup": return new FtpPickupStep(xmlStep);
                case "ftpdrop": return new FtpDropStep(xmlStep);
                case "ftpdelete": return new FtpDeleteStep(xmlStep);
                case "translate": return new TranslateStep(xmlStep);
                case "xmliterator": return new XMLIteratorStep(xmlStep);
                case "drop": return new DropStep(xmlStep);
                case "delete": return new DeleteStep(xmlStep);
                case "msmq": return new MSMQStep(xmlStep);
                case "exe": return new ApplicationStep(xmlStep);
                case "postweb": return new PostWebPageStep(xmlStep);
                case "getweb": return new GetWebPageStep(xmlStep);
                case "function": return new FunctionStep(xmlStep);
                case "websvc": return new WebServiceStep(xmlStep);
                case "null": return new NullStep(xmlStep);
                case "job": return new JobStep(xmlStep);
                case "convertfile": return new ConvertFileStep(xmlStep);
                case "exceptionemail": return new ExceptionEmailStep(xmlStep);
                case "exceptioneventlog": return new ExceptionEventLogStep(xmlStep);
                case "eventlog": return new EventLogStep(xmlStep);
				
                default: throw new Exception(string.Format("Invalid action specified for a step [{0}]", strType));
            }
        }

        /// <summary>
        /// Runs the rest of the chain and returns false, meaning no further work; FileStep
        /// overrides this to report pending files.
        /// </summary>
        internal virtual bool Run(JobContext objContext)
        {
            objContext.RunStep(Next);
            return false;
        }
        internal virtual void PostProcess(JobContext objContext) { }

        internal string GetContent(JobContext objContext)
        {
            // ContentSource is matched case-sensitively. "file" reads ContentPath from disk,
            // "input" returns the context's string content, and "xpath" reads ContentPath from the
            // context's XML. Any other value, such as "File", returns the literal Content.
            switch (m_strContentSource)
            {
                case "file": return DiskFile.LoadFile(m_strContentPath, true);
                case "input": return objContext.StringContent;
                case "xpath": return cXmlElement.GetChildText(objContext.XmlContent, m_strContentPath);
            }
            return m_strContent;
        }

        /// <summary>
        /// Thrown by FileStep.Run when a pass picked up nothing and reports no further work.
        /// </summary>
        internal class NoWork : Exception
        {
            public NoWork() { }
        }
        internal class Stopped : Exception
        {
            public Stopped() { }
        }
    }
}
