/*
 * Clears the job's inputs and then continues with the base step.
 */
using System.Xml;

namespace ObbeRa.AutomationServer
{
	internal class NullStep : Step
	{
		internal NullStep(XmlNode xmlStep) : base(xmlStep)
		{
		}

		internal override bool Run(JobContext objContext)
		{
			objContext.Inputs.Clear();
			return base.Run(objContext);
		}
	}
}
