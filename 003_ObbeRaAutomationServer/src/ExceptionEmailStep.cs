/*
 * Emails an HTML report of an exception found in the job's inputs. GetBody scans the inputs from
 * the last index backward and renders the first Exception it finds through one shared
 * ExceptionEmailMessageFactory. When there is none, it returns an empty string, so the inherited
 * Send sends nothing. The factory writes a header with the job name, then one table per exception
 * from the outermost through each InnerException, then a table of time, machine, OS and user name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using System.Xml;

namespace ObbeRa.AutomationServer
{
    internal class ExceptionEmailStep : EmailStep
    {
        internal ExceptionEmailStep(XmlNode xmlStep) : base(xmlStep) { }

        protected internal override string GetBody(JobContext objContext, ref bool bHtml)
        {
            int iLast = objContext.Inputs.Count;
            for (int i = iLast - 1; i >= 0; i--)
            {
                object objContent = objContext.Inputs[i];
                if (objContent is Exception)
                {
                    // The base GetBody's "<html" check does not run here, so the flag is set
                    // directly.
                    bHtml = true;
                    return s_objMessageFactory.CreateMessage(objContext, objContent as Exception);
                }
            }
            return "";
        }

        protected internal override void Send(JobContext objContext)
        {
            try
            {
                base.Send(objContext);
            }
            catch { } // don't want recursive mail exceptions
        }

        /// <summary>
        /// One static factory serves every instance of this step.
        /// </summary>
        private static readonly ExceptionEmailMessageFactory s_objMessageFactory = new ExceptionEmailMessageFactory();
    }

    internal class ExceptionEmailMessageFactory : CachedExceptionHandler
    {
        internal ExceptionEmailMessageFactory() { }

        /// <summary>
        /// For an exception wrapping one inner exception, the loop writes two detail tables, outer
        /// first, followed by the single environment table.
        /// </summary>
        protected override string ReallyCreateMessage(JobContext objJobContext, Exception objException)
        {
            StringBuilder objMessage = new StringBuilder();

            Exception objCurrent = objException;

            objMessage.Append("<html><body style='margin: 0px'>");
            objMessage.Append("<table valign='top' width='100%' height='100%' cellpadding='0' cellspacing='0' border='0' style='margin: 0px'>");
            objMessage.Append("<tr>");
            objMessage.Append("<td valign='top'>");
            objMessage.Append("<table valign='top' width='100%' height='10' cellpadding='10' cellspacing='0' border='0' style='margin: 0px'>");
            objMessage.AppendFormat("<tr><td padding='5px 5px 5px 10px' bgcolor='#151584' style='font-family: verdana, arial, helvetica; font-size: 16pt; font-weight: bold; color: white'>Exception thrown in job \"{0}\"</td></tr>", objJobContext.Job.Name);
            objMessage.Append("<tr></td><tr><td height='10'></td></tr>");
            while (objCurrent != null)
            {
                WriteStartTable(objMessage);
                
                // Only the message text goes through cXMLWriter.Encode before insertion, and it is
                // the one row drawn in red.
                WriteItemRow(objMessage, "Message", cXMLWriter.Encode(objCurrent.Message), "red");
                WriteItemRow(objMessage, "Type", objCurrent.GetType().ToString());
                WriteItemRow(objMessage, "Source", objCurrent.Source);
                WriteItemRow(objMessage, "Stack Trace", objCurrent.StackTrace);

                WriteEndTable(objMessage);
                objCurrent = objCurrent.InnerException;
            }

            WriteStartTable(objMessage);

            // The time is local time when the report is built, formatted with the current culture.
            WriteItemRow(objMessage, "Timestamp", DateTime.Now.ToString());
            WriteItemRow(objMessage, "Machine Name", System.Environment.MachineName);
            WriteItemRow(objMessage, "OS", System.Environment.OSVersion.ToString());
            // Environment.UserName gives the account the process runs under, hence the caption.
            WriteItemRow(objMessage, "Thread Identity", System.Environment.UserName);

            WriteEndTable(objMessage);

            objMessage.Append("</td></tr></table></td></tr></table></body></html>");
            return objMessage.ToString();
        }
        private static void WriteItemRow(StringBuilder objMessage, string strCaption, string strValue)
        {
            WriteItemRow(objMessage, strCaption, strValue, "black");
        }
        /// <summary>
        /// A color of exactly "red" also adds bold, so any other color name is drawn with normal
        /// weight. The value fills {1}, the color {2} and the extra style {3}.
        /// </summary>
        private static void WriteItemRow(StringBuilder objMessage, string strCaption, string strValue, string strColor)
        {
            string strBold = "";
            if (strColor == "red")
                strBold = "font-weight: bold;";

            objMessage.AppendFormat("<tr><td style='font-family: verdana, arial, helvetica; font-size: 8pt; font-weight: bold; padding: 2px 5px 2px 2px' nowrap width='120' bgcolor='#EEEEEE' align='right' valign='top'>{0}</td><td bgcolor='white' style='font-family: verdana, arial, helvetica; font-size: 8pt; padding: 2px 2px 2px 5px; color: {2}; {3}' valign='top'>{1}</td></tr>",
                    strCaption, strValue, strColor, strBold);
        }
        /// <summary>
        /// Each call must be paired with WriteEndTable. The inner table's grey background, showing
        /// through one-pixel cell spacing, draws the lines between rows.
        /// </summary>
        private static void WriteStartTable(StringBuilder objMessage)
        {
            objMessage.Append("<table width='100%' cellpadding='5' cellspacing='0'><tr><td><table width='100%' cellpadding='0' cellspacing='1' bgcolor='#D0D0D0'>");
        }
        private static void WriteEndTable(StringBuilder objMessage)
        {
            objMessage.Append("</table></td></tr></table>");
        }
    }
}
