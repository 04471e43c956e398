/*
 * Parses XML job definitions into chains of steps and runs them on worker threads, passing each
 * step's data through a shared JobContext. The Dispatcher is the process-wide registry of jobs,
 * database connection strings, mail and FTP servers and global variables, and it owns three tiers
 * of task pools that it starts and stops in order. A JobRunner thread creates a JobContext, pushes
 * its one input and calls Job.Run. Job.Run keeps running the step chain while a pass reports work,
 * then post-processes the steps from last to first. Steps read the topmost content from the
 * context and push new content onto it, and markers bound what a pass or an iteration leaves
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.Threading;
using ObbeRa.Database;
using ObbeRa.Security;

namespace ObbeRa.AutomationServer
{
	#region FunctionParam
	/// <summary>
	/// One parameter read from XML; its value is resolved when it is used, from the job context,
	/// the dispatcher globals or its own text, depending on ValueType.
	/// </summary>
	internal class FunctionParam
	{
		#region Data Members

		/// <summary>
		/// Parent parameter list.
		/// </summary>
		private FunctionParamList	m_objParent;
		private string				m_strName;
		private string				m_strType;
		/// <summary>
		/// Value/content of the parameter.
		/// </summary>
		private string				m_strValue;
		private string				m_strValueType;

		#endregion

		/// <summary>
		/// Type and ValueType are lowercased here, so the switch in GetValue compares only against
		/// lowercase names such as "currentdate".
		/// </summary>
		internal FunctionParam(FunctionParamList objParent, XmlNode xmlParam)
		{
			m_objParent = objParent;

			m_strName = cXmlElement.GetChildText(xmlParam, "Name");
			m_strType = cXmlElement.GetChildText(xmlParam, "Type").ToLower();
			m_strValue = cXmlElement.GetChildText(xmlParam, "Value");
			m_strValueType = cXmlElement.GetChildText(xmlParam, "ValueType").ToLower();
		}

		#region Properties
		/// <summary>
		/// Name of parameter.
		/// </summary>
		internal string Name
		{
			get
			{
				return m_strName;
			}
		}
		/// <summary>
		/// Type of parameter.
		/// </summary>
		internal string Type
		{
			get
			{
				return m_strType;
			}
		}
		/// <summary>
		/// Value/content of the parameter.
		/// </summary>
		internal string Value
		{
			get
			{
				return m_strValue;
			}
		}

		internal string ValueType
		{
			get
			{
				return m_strValueType;
			}
		}

		#endregion

		#region Content Methods

		/// <summary>
		/// Same lookup as GetValue, but DateTime results are formatted and every other result goes
		/// through cString.Normalize.
		/// </summary>
		internal string GetStringValue(JobContext objContext)
		{
			object objContent = GetValue(objContext);

			if (objContent is DateTime)
			{
				// Convert dates into SQL format
				DateTime dt = (DateTime) objContent;
				// Four-digit year, month and day, a literal T, then 24-hour time to whole seconds
				// with no time zone or fraction.
				return dt.ToString("yyyy-MM-ddTHH:mm:ss");
			}

			return cString.Normalize(objContent);
		}

		/// <summary>
		/// Date sources give DateTime objects, "input" gives the context's topmost non-marker
		/// content, and any unknown ValueType gives the raw Value text.
		/// </summary>
		internal object GetValue(JobContext objContext)
		{
			switch (ValueType)
			{
				case "currentdate":
					return DateTime.Now;
				case "currentutcdate":
					return DateTime.UtcNow;
				// With no FileSpec in the context this case breaks out and the method returns
				// DateTime.MinValue, while "filename" returns an empty string instead.
				case "filedate":
					if (objContext.FileSpec != null)
						return objContext.FileSpec.FileDate;
					break;
				case "filename":
					if (objContext.FileSpec != null)
						return objContext.FileSpec.FileName;
					else
						return "";
				case "input":
					return objContext.Content;
				case "global":
					// Value is the variable name; it goes through GetStringContent, which trims
					// it. A name missing from Globals yields null.
					string strVariable = JobContext.GetStringContent(Value);
					if (Dispatcher.Instance.Globals.ContainsKey(strVariable))
						return Dispatcher.Instance.Globals[strVariable];
					return null;
				case "input xpath":
					try
					{
						// The parsed XML is cached on the parent list on first use, so every
						// "input xpath" parameter in that list reads the same document even if the
						// context content changes later. A parse or XPath failure yields null.
						if (m_objParent.XmlContent == null)
						{
							m_objParent.XmlContent = objContext.XmlContent;
						}
						return (cXmlElement.GetChildText(m_objParent.XmlContent, Value));
					}
					catch
					{
						return null;
					}
				default:
					return Value;
			}

			// Reached only from the "filedate" case when there is no FileSpec.
			return DateTime.MinValue;
		}
		#endregion
	}
	#endregion

	#region FtpDropStep

	/// <summary>
	/// Drop step whose destination is the first file spec built from the step XML by the FTP pickup
	/// logic.
	/// </summary>
	internal class FtpDropStep : DropStep
	{
		internal FtpDropStep(XmlNode xmlStep) : base(xmlStep)
		{
			FtpServer objFtp = null;
			// The FtpServer that comes back through the ref argument is not used here.
			List<FileSpec> lst = FtpPickupStep.CreateFileSpecs(xmlStep, ref objFtp);

			// When no spec is produced, m_objDropLocation keeps whatever the base constructor set.
			if ((lst != null) && (lst.Count > 0))
				m_objDropLocation = lst[0];
		}
	}
	#endregion

	#region Crypto

	/// <summary>
	/// Static helpers around Security.Crypto; the private constructor keeps the class from being
	/// instantiated.
	/// </summary>
	internal sealed class Crypto
	{
		Crypto() { }

		internal static string Encrypt(string strData)
		{
			// Null or empty input returns an empty string without creating a crypto object;
			// Decrypt behaves the same way.
			if (strData == null || strData.Length == 0)
				return "";

			using(Security.Crypto objCrypto = new Security.Crypto(
				new byte[32] /* KEY_PLACEHOLDER */,
				new byte[16] /* IV_PLACEHOLDER */))
			{
				return objCrypto.Encrypt(strData);
			}
		}
		internal static string Decrypt(string strEncrypted)
		{
			if (strEncrypted == null || strEncrypted.Length == 0)
				return "";

			using(Security.Crypto objCrypto = new Security.Crypto(
				new byte[32] /* KEY_PLACEHOLDER */,
				new byte[16] /* IV_PLACEHOLDER */))
			{
				return objCrypto.Decrypt(strEncrypted);
			}
		}

		internal static string DecryptPassword(string strPassword)
		{
			// Used for backwards compatibility
			return Decrypt(strPassword);
		}
	}

	#endregion

	#region JobStep
	/// <summary>
	/// Step that runs another job, named by its GUID in the "job" attribute, inside the current
	/// context.
	/// </summary>
	internal class JobStep : Step
	{
		#region Constructor/Destructor

		internal JobStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_idJob = cXmlElement.GetAttribute(xmlStep, "job");
		}

		#endregion

		#region Private

		private Job m_objJob;
		private string	m_idJob = "";

		#endregion

		#region Properties
		internal string JobId
		{
			get
			{
				return m_idJob;
			}
		}

		/// <summary>
		/// The job is loaded on the first run and cached, so later runs reuse the same Job
		/// instance. new Guid throws if the attribute is not a GUID.
		/// </summary>
		internal override bool Run(JobContext objContext)
		{
			if (m_objJob == null)
			{
				m_objJob = DispatchLoader.LoadJob(new Guid(JobId));
			}

			if (m_objJob != null)
			{
				// bCleanUp is false, so the inner job pushes no marker, and content it adds stays
				// in the shared context for the steps after this one.
				m_objJob.Run(objContext, false);
			}

			return base.Run(objContext);
		}
		#endregion
	}
	#endregion

	#region DatabaseStep
	/// <summary>
	/// Step that runs its content as SQL against a connection named in the dispatcher and pushes
	/// the result as XML.
	/// </summary>
	internal class DatabaseStep : Step
	{
		#region Constructor/Destructor

		internal DatabaseStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_idDatabase = cXmlElement.GetChildText(xmlStep, "database");
		}

		#endregion

		#region Private

		private string	m_idDatabase = "";

		/// <summary>
		/// Type "OLE" and "ODBC" select those providers; any other value, including empty, selects
		/// SqlDatabase.
		/// </summary>
		private ObbeRa.Database.Database CreateDatabase(ConnectionString objConnectionString)
		{
			switch(objConnectionString.Type)
			{
				case "OLE":
					return new OleDbDatabase(objConnectionString.ToString(), false);
				case "ODBC":
					return new OdbcDatabase(objConnectionString.ToString(), false);
				default:
					return new SqlDatabase(objConnectionString.ToString(), false);
			}
		}

		#endregion

		internal override bool Run(JobContext objContext)
		{
			string strSQL = GetContent(objContext);

			try
			{
				if (m_idDatabase == "")
					throw new Exception("Invalid connection string");

				if (strSQL == "")
					throw new Exception("Invalid SQL");

				// An unknown name throws from the dictionary lookup; the catch below wraps it like
				// any other failure.
				ConnectionString cConnectionString = Dispatcher.Instance.Databases[m_idDatabase];

				// Open the connection
				using(ObbeRa.Database.Database aDatabase = CreateDatabase(cConnectionString))
				{
					using(DataSet dsProcessed = aDatabase.ExecuteDataSet(strSQL))
					{
						// A result with no tables pushes nothing, so later steps still see the
						// previous content.
						if (dsProcessed.Tables.Count > 0)
						{
							dsProcessed.DataSetName = "Document";
							for(int i = 0; i < dsProcessed.Tables.Count; i++)
							{
								// Tables become Record1, Record2 and so on inside a Document root;
								// with two result tables GetXml yields Document holding Record1
								// rows and then Record2 rows.
								dsProcessed.Tables[i].TableName = "Record" + (i+1);
							}

							objContext.AddNewContent(dsProcessed.GetXml());
						}
					}
				}
			}
			catch (Exception ex)
			{
				// ThrowNewException always throws, so base.Run is reached only when the query
				// succeeds.
				Dispatcher.ThrowNewException("Exception thrown calling SQL", ex);
			}

			return base.Run(objContext);
		}
	}
	#endregion

	#region XMLIteratorStep
	/// <summary>
	/// Step that splits its XML input by an XPath and runs the remaining chain once for each
	/// matching node.
	/// </summary>
	internal class XMLIteratorStep : Step
	{
		#region Constructor/Destructor

		internal XMLIteratorStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_strXPath = cXmlElement.GetChildText(xmlStep, "XPath");
		}

		#endregion

		#region Private

		private string	m_strXPath = "";

		#endregion

		#region Properties

		internal string XPath
		{
			get
			{
				return m_strXPath;
			}
		}

		#endregion

		/// <summary>
		/// ThrowNewException always throws, so xmlDoc and xmlNodes are non-null after their try
		/// blocks.
		/// </summary>
		internal override bool Run(JobContext objContext)
		{
			XmlDocument xmlDoc = null;
			string strContent = objContext.StringContent;

			if (cString.Normalize(strContent) == "")
				throw new Exception("Input is not a valid xml document!");


			try
			{
				xmlDoc = XmlDoc.LoadXml(strContent);
			}
			catch (Exception ex)
			{
				Dispatcher.ThrowNewException("Input is not a valid xml document!", ex);
			}

			XmlNodeList xmlNodes = null;
			try
			{
				xmlNodes = xmlDoc.SelectNodes(m_strXPath);
			}
			catch (Exception ex)
			{
				Dispatcher.ThrowNewException("XPath statement is not valid XPath!", ex);
			}

			foreach(XmlNode xmlNode in xmlNodes)
			{
				// Each node is pushed above a fresh marker; disposing it removes and disposes the
				// node and anything the later steps pushed, so each iteration starts from the same
				// stack.
				using (objContext.MarkContent)
				{
					objContext.AddNewContent(xmlNode.OuterXml);

					base.Run(objContext);
				}
			}

			return false; // Don't continue.  We ran the rest of the steps above.
		}
	}
	#endregion

	#region JobContext

	/// <summary>
	/// Content object for a job.
	/// </summary>
	/// <remarks>
	/// This class contains the input content and depending of the firsts
	/// step will either be a FileSpec, a string or a ByteArray.
	/// </remarks>
	public class JobContext : IDisposable, IErrorHandler
	{
		#region Content Markers

		/// <summary>
		/// Sentinel placed in the input list to mark where a content scope begins; it is never
		/// returned as content.
		/// </summary>
		private class Marker
		{
			private Guid m_idMarker;

			internal Marker(Guid idMarker)
			{
				m_idMarker = idMarker;
			}

			internal Guid Id
			{
				get { return m_idMarker; }
			}
		}

		/// <summary>
		/// Scope guard: creating it pushes a marker and Dispose pops every entry down to and
		/// including that marker.
		/// </summary>
		internal class ContentMarker : IDisposable
		{
			private readonly JobContext m_objContext;
			private readonly Guid m_idMarker = Guid.NewGuid();

			internal ContentMarker(JobContext objContext)
			{
				m_objContext = objContext;
				objContext.AddContentMarker(m_idMarker);
			}

			#region IDisposable Members

			public void Dispose()
			{
				m_objContext.RestoreContent(m_idMarker);
			}

			#endregion
		}

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="objJob"></param>
		/// <param name="objThread"></param>
		/// <param name="iThreadIndex"></param>
		public JobContext(IJob objJob, JobRunner objThread, int iThreadIndex)
		{
			m_objThread = objThread;
			m_objJob = objJob;
			m_iThreadIndex = iThreadIndex;
		}

		#region Data Members
		private readonly JobRunner m_objThread;
		/// <summary>
		/// Input to job.
		/// </summary>
		private readonly List<object> m_aInputs = new List<object>();

		/// <summary>
		/// Set by RunStep to the InstanceId of the step being run.
		/// </summary>
		private Guid m_idCurrentStep = Guid.Empty; 

		/// <summary>
		/// Per-step data keyed by step InstanceId, held until it is taken back or the context is
		/// cleared.
		/// </summary>
		private readonly ThreadedDictionary<Guid, object> m_aPostProcessData = new ThreadedDictionary<Guid, object>();

		private readonly ThreadedDictionary<string, string> m_aVariables = new ThreadedDictionary<string, string>();

		/// <summary>
		/// Set by Job.HandleError before the error job runs; it stops a second error job from
		/// starting and lets RunStep continue past failing steps.
		/// </summary>
		private bool m_bError;

		private IJob m_objJob;
		private int m_iThreadIndex;
		private object m_objStepContext;

		#endregion

		#region Data Properties

		public IJob Job
		{
			get { return m_objJob; }
		}

		internal JobRunner RunningThread
		{
			get { return m_objThread; }
		}
		internal object StepContext
		{
			get { return m_objStepContext; }
			set { m_objStepContext = value; }
		}
		internal int ThreadIndex
		{
			get { return m_iThreadIndex; }
		}

		internal ThreadedDictionary<string, string> Variables
		{
			get { return m_aVariables; }
		}

		internal bool InError
		{
			get { return m_bError; }
			set { m_bError = value; }
		}
		#endregion

		#region Methods

		internal object GetPostProcessData(Step objStep)
		{
			return GetPostProcessData(objStep.InstanceId);
		}
		
		/// <summary>
		/// A take operation: the entry is removed when read, so a second call for the same step
		/// returns null.
		/// </summary>
		internal object GetPostProcessData(Guid uid)
		{
			if (m_aPostProcessData.ContainsKey(uid))
			{
				object value = m_aPostProcessData[uid];
				m_aPostProcessData.Remove(uid);

				return value;
			}

			return null;
		}

		internal void SetPostProcessData(Step objStep, object objData)
		{
			SetPostProcessData(objStep.InstanceId, objData);
		}	

		/// <summary>
		/// Null values are not stored, so a later read returns null either way.
		/// </summary>
		internal void SetPostProcessData(Guid uid, object objData)
		{
			if (objData != null)
			{
				m_aPostProcessData.Add(uid, objData);
			}
		}

		internal Guid CurrentStep
		{
			get { return m_idCurrentStep; }
			set { m_idCurrentStep = value; }
		}

		#region Run Logic

		/// <summary>
		/// Runs one step and maps its exceptions: thread aborts and StopProcessing propagate,
		/// Step.Stopped ends the chain with false.
		/// </summary>
		internal bool RunStep(Step objStep)
		{
			if (objStep == null)
				return false;

			try
			{
				CurrentStep = objStep.InstanceId;

				return objStep.Run(this);
			}
			catch (System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch (Step.Stopped)
			{
				return false;
			}
			catch (Job.StopProcessing)
			{
				throw;
			}
			catch
			{
				// While the error job is running, a failing step is skipped and the chain
				// continues from its Next step, with the result reported as no work. Outside error
				// handling the exception propagates to Job.Run.
				if (InError)
				{
					RunStep(objStep.Next);
					return false;
				}
				throw;
			}
		}

		#endregion
		#endregion

		#region Content Methods

		internal List<object> Inputs
		{
			get { return m_aInputs; }
		}

		internal void AddNewContent(object objNewContent)
		{
			Inputs.Add(objNewContent);
		}

		/// <summary>
		/// Each read creates a new marker and pushes it, so this property must be read only where
		/// the result is disposed, as in a using block.
		/// </summary>
		internal ContentMarker MarkContent
		{
			get { return new ContentMarker(this); }
		}

		internal void AddContentMarker(Guid idMarker)
		{
			Inputs.Add(new Marker(idMarker));
		}

		/// <summary>
		/// Walks from the top of the list downward. For the stack file, M1, node, temp, a restore
		/// of M1 disposes temp and node and removes M1, leaving just file. If the marker is not
		/// present, every entry is disposed and removed.
		/// </summary>
		internal void RestoreContent(Guid idMarker)
		{

			for(int i = Inputs.Count; i > 0; i--)
			{
				object objContent = Inputs[i-1];

				if (objContent is Marker)
				{
					Marker objMarker = objContent as Marker;

					if (objMarker.Id == idMarker)
					{
						Inputs.RemoveAt(i-1);
						break;
					}
				}

				// We need to dispose of things we are removing.
				Utility.Dispose(objContent);
				// The matching marker itself is removed without disposal in the branch above;
				// every entry above it is disposed here.
				Inputs.RemoveAt(i-1);
			}
		}

		/// <summary>
		/// Last input file.
		/// </summary>
		internal object Content
		{
			// The topmost entry that is not a marker; it may lie below markers, so an inner scope
			// that has pushed nothing still sees the outer content.
			get
			{
				int c = m_aInputs.Count;

				for(int i = c - 1; i >= 0; i--)
				{
					object oContent = m_aInputs[i];

					if (!(oContent is Marker))
					{
						return oContent;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Last input file.
		/// </summary>
		internal FileSpec FileSpec
		{
			// The topmost FileSpec anywhere in the list, even when newer non-file content or
			// markers lie above it.
			get
			{
				int c = m_aInputs.Count;

				for(int i = c - 1; i >= 0; i--)
				{
					object oContent = m_aInputs[i];

					if (oContent is FileSpec)
					{
						return oContent as FileSpec;
					}
				}

				return null;
			}
		}

		internal string InputFileName
		{
			get
			{
				FileSpec objInput = FileSpec;

				if (objInput != null)
					return objInput.FullPath;

				return "";
			}
		}

		internal string StringContent
		{
			get
			{
				return GetStringContent(Content);
			}
		}

		/// <summary>
		/// Byte arrays are returned as-is, file specs are read from their full path, and anything
		/// else is converted through GetStringContent and encoded as ASCII.
		/// </summary>
		internal static byte[] GetBinaryContent(object objContent)
		{
			if (objContent == null)
				return null;

			if (objContent is byte[])
				return (objContent as byte[]);

			if (objContent is FileSpec)
				return (objContent as FileSpec).GetFile((objContent as FileSpec).FullPath);

			string ret = GetStringContent(objContent);
			System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

			return encoding.GetBytes(ret);
		}

		/// <summary>
		/// XML nodes and DataSets become their XML text and file specs are read from disk; any
		/// other object uses ToString, trimmed of surrounding whitespace.
		/// </summary>
		internal static string GetStringContent(object objContent)
		{
			if (objContent == null)
				return null;

			if (objContent is XmlNode)
				return ((XmlNode) objContent).OuterXml;

			if (objContent is DataSet)
				return ((DataSet) objContent).GetXml();

			if (objContent is FileSpec)
				return DiskFile.LoadFile(((FileSpec) objContent).FullPath);

			if (objContent is byte[])
			{
				byte[] bArray = (byte[]) objContent;
				
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				return encoding.GetString(bArray);
			}

			return objContent.ToString().Trim();
		}

		/// <summary>
		/// Content that is not already an XmlNode is turned into a string and parsed, so a parse
		/// failure surfaces as an exception from XmlDoc.LoadXml.
		/// </summary>
		internal static XmlNode GetXmlContent(object objContent)
		{
			if (objContent == null)
				return null;

			if (objContent is XmlNode)
				return ((XmlNode) objContent);

			return XmlDoc.LoadXml(GetStringContent(objContent));
		}

		internal XmlNode XmlContent
		{
			get
			{
				return GetXmlContent(Content);
			}
		}

		/// <summary>
		/// The caller receives a new stream in every case except a FileSpec, which is opened by the
		/// file helpers.
		/// </summary>
		internal System.IO.Stream GetStreamContent(bool bMemory)
		{
			object objContent = Content;

			if (objContent == null)
			{
				return null;
			}

			if (objContent is FileSpec)
			{
				FileSpec aFile = objContent as FileSpec;

				// bMemory selects DiskFile.LoadFileStream; otherwise the FileSpec opens its own
				// stream.
				if (bMemory)
				{
					return DiskFile.LoadFileStream(aFile.FullPath);
				}
				else
				{
					return aFile.GetStream(aFile.FullPath);
				}
			}

			if (objContent is XmlNode)
			{
				return Utility.StringToStream(((XmlNode) objContent).OuterXml);
			}

			if (objContent is DataSet)
			{
				return Utility.StringToStream(((DataSet) objContent).GetXml());
			}

			if (objContent is byte[])
			{
				System.IO.MemoryStream ms = new System.IO.MemoryStream(objContent as byte[]);
				ms.Position = 0;
				return ms;
			}

			if (objContent is System.IO.Stream)
			{
				// A copy from the start (e.g. of a converted image), so the content stays readable.
				(objContent as System.IO.Stream).Position = 0;
				// Rewinding changes the position of the stream held in the context before it is
				// copied.
				return Utility.StreamToStream(objContent as System.IO.Stream);
			}

			return Utility.StringToStream(objContent.ToString());
		}
		#endregion

		/// <summary>
		/// Disposes and drops all post-process data and all inputs, markers included; Dispose just
		/// calls this method.
		/// </summary>
		public void ClearInput()
		{

			// Each stored value is disposed when it is disposable.
			foreach(KeyValuePair<Guid,object> pair in m_aPostProcessData)
			{
				Utility.Dispose(pair.Value);
			}
			m_aPostProcessData.Clear();

			foreach(object obj in m_aInputs)
			{
				Utility.Dispose(obj);
			}

			m_aInputs.Clear();
		}

		#region IDisposable Members

		public void Dispose()
		{
			ClearInput();
		}

		#endregion
		#region IErrorHandler Members

		/// <summary>
		/// Does nothing here; derived contexts can override it, and Job.HandleError calls it after
		/// any error-job run.
		/// </summary>
		public virtual void HandleError(Exception ex)
		{
		}
		#endregion
	}
	#endregion

	#region Job
	/// <summary>
	/// A named chain of steps built from XML and run repeatedly while each pass reports work, with
	/// an optional error job run on failure.
	/// </summary>
	public class Job : IJob
	{
		#region Constructor/Destructor

		internal Job(XmlNode xmlJob)
		{
			m_strName = cXmlElement.GetAttribute(xmlJob, "name");
			// Id and errorjob are uppercased, so the error-job key looked up in Dispatcher.Jobs is
			// in uppercase form.
			m_strId = cXmlElement.GetAttribute(xmlJob, "id").ToUpper();
			m_idErrorJob = cXmlElement.GetAttribute(xmlJob, "errorjob").ToUpper();
			m_bTransaction = cXmlElement.GetChildTextBool(xmlJob, "Transaction");
			m_bLogNoWork = cXmlElement.GetAttributeBool(xmlJob, "nowork");
			m_strEventLogName = cXmlElement.GetChildText(xmlJob, "eventlogname");
			m_strEventSource = cXmlElement.GetChildText(xmlJob, "eventlogsource");
			// Clamped to 0 through 30: 45 becomes 30 and -5 becomes 0. JobRunner multiplies the
			// result by 60.
			m_iTimeout = Math.Max(0, Math.Min(30, cXmlElement.GetChildTextInt(xmlJob, "Timeout")));

			// Step elements are linked in document order; the first becomes the chain head and
			// m_objLastStep is the tail used for post-processing.
			XmlNodeList xmlNodes = xmlJob.SelectNodes("Step");
			foreach(XmlNode xmlNode in xmlNodes)
			{
				Step objStep = Step.Create(xmlNode);

				m_nSteps++;
				if (m_objFirstStep == null)
					m_objFirstStep = objStep;
				else
					m_objLastStep.InsertAfter(objStep);
				
				m_objLastStep = objStep;
			}
		}

		#endregion

		#region Private
		/// <summary>
		/// Upper bound on passes through the chain in one Run call.
		/// </summary>
		private const int			kMaxRuns = 1000;

		private readonly string		m_strName;
		private readonly string		m_strId;
		private readonly string		m_idErrorJob;
		private readonly bool		m_bTransaction;
		private readonly int			m_iTimeout;
		private readonly bool		m_bLogNoWork;
		private readonly string		m_strEventLogName;
		private readonly string		m_strEventSource;
		private Step		m_objFirstStep;
		private Step		m_objLastStep;
		private int			m_nSteps;
		#endregion

		#region Properties
		public string Name
		{
			get { return m_strName; }
		}

		internal string Id
		{
			get { return m_strId; }
		}

		public int Timeout
		{
			get { return m_iTimeout; }
		}

		#endregion

		#region IJob Members

		/// <summary>
		/// Returns true when the loop ends because a pass found no work; returns false when
		/// stopped, on any caught exception, on Step.NoWork, or after kMaxRuns passes.
		/// </summary>
		public bool Run(JobContext objContext, bool bCleanUp)
		{
			int tries = 0;
			while (true)
			{
				if (++tries > kMaxRuns)
					return false;

				// Check to see if we are stopping, if so return false.
				if (objContext.RunningThread.Stopped)
					return false;
				
				bool bGotWork = false;

				// Data Cleanup stuff
				bool bCleanedUp = false;
				Guid idMarker = Guid.NewGuid();
				try
				{
					// With cleanup, content each pass adds is stacked above a marker so it can be
					// popped before the next pass.
					if (bCleanUp)
					{
						objContext.AddContentMarker(idMarker);
					}
					// RunStep(null) returns false, so a job with no steps ends after its first
					// pass.
					bGotWork = objContext.RunStep(m_objFirstStep);
				}
				catch (StopProcessing)
				{
					return bGotWork;
				}
				catch (Step.Stopped)
				{
					return false;
				}
				catch (Step.NoWork)
				{
					// Is supposed to log if no work is available.
					if (m_bLogNoWork)
					{
						EventLogStep.WriteMessage(m_strEventLogName, m_strEventSource, m_strName + " job was started with no work to be done.", System.Diagnostics.EventLogEntryType.Information);
					}

					// Where done w/option to log.
					return false;
				}
				catch (System.Threading.ThreadAbortException)
				{
					return false;
				}
				catch (Exception ex)
				{
					HandleError(objContext, ex);
					return false;
				}
				finally
				{
					if (!bCleanedUp)
					{
						// Runs in finally, after every pass including failed ones: each step is
						// post-processed from last to first, and a failing PostProcess does not
						// stop the others.
						Step objStep = m_objLastStep;

						while(objStep != null)
						{
							try
							{
								objStep.PostProcess(objContext);
							}
							catch (Exception)
							{
							}

							objStep = objStep.Previous;
						}
					}
				}

				if (!bGotWork)
				{
					break;
				}

				// Reached only after a pass that found work; a pass with no work leaves its marker
				// and content in place, and JobRunner disposes the whole context later.
				if (bCleanUp)
				{
					objContext.RestoreContent(idMarker);
				}
				
			} // If more work; get some more input

			return true;
		}

		/// <summary>
		/// Thread aborts are ignored. Otherwise the error job runs at most once per context, with
		/// an exception pushed onto the shared context that names this job and, when a file is
		/// present, the file path.
		/// </summary>
		public void HandleError(JobContext objContext, Exception ex)
		{
			if (ex is System.Threading.ThreadAbortException)
			{
				// Don't log System.Threading.ThreadAbortException!!!
				return;
			}

			// Skipped when the context is already in error, when no error job is set, or when the
			// id is not registered.
			if ( (!objContext.InError)
				&& (m_idErrorJob != "") 
				&& (Dispatcher.Instance.Jobs.ContainsKey(m_idErrorJob)) )
			{
				Exception exLog = ex;
				FileSpec objFile = objContext.FileSpec;
				if (objFile != null)
					exLog = new Exception("Error processing file: " + objFile.FullPath, exLog);

				objContext.InError = true;
				objContext.AddNewContent(new Exception(m_strName + " job failed!", exLog));
				Dispatcher.Instance.Jobs[m_idErrorJob].Run (objContext, false);
			}
			// Called even when the error job was skipped, so derived contexts still see every
			// error.
			objContext.HandleError(ex);
		}

		#endregion

		/// <summary>
		/// Exception meant to stop processing on current input.
		/// </summary>
		internal class StopProcessing : Exception
		{
			public StopProcessing()
			{
			}
		}
	}
	#endregion

	#region JobRunner

	/// <summary>
	/// Processing thread for each file object.
	/// </summary>
	public class JobRunner : Thread, IErrorHandler
	{
		#region Constructor/Destructor

		/// <summary>
		/// One runner handles one input object; it is its own error handler, so failures in Do
		/// reach HandleError below.
		/// </summary>
		public JobRunner(IJob objJob, object objInput, int iThreadIndex)
		{
			m_objJob = objJob;
			m_objInput = objInput;
			m_iThreadIndex = iThreadIndex;
			ErrorHandler = this;
			// The job's clamped minutes are scaled by 60; a job timeout of 5 gives 300.
			Timeout = objJob.Timeout * 60;
		}

		#endregion

		#region Data
		private IJob			m_objJob;
		private object			m_objInput;
		private bool			m_bMoreWork;
		private JobContext		m_objContext;
		private int				m_iThreadIndex;
		#endregion

		#region Properties

		public override bool RunOnce
		{
			get { return true; }
		}

		public bool MoreWork
		{
			get { return m_bMoreWork; }
		}
		#endregion

		/// <summary>
		/// Overridable so a derived runner can supply its own JobContext subclass.
		/// </summary>
		protected virtual JobContext CreateContext(IJob objJob, int iThreadIndex)
		{
			return new JobContext(objJob, this, iThreadIndex);
		}

		/// <summary>
		/// Creates a fresh context, pushes the input as its first content, runs the job with
		/// cleanup on and records the result in MoreWork.
		/// </summary>
		public override void Do()
		{
			try
			{
				m_objContext = null;
				
				m_bMoreWork = false;
				if (m_objJob != null)
				{
					m_objContext = CreateContext(m_objJob, m_iThreadIndex);
					m_objContext.AddNewContent(m_objInput);

					m_bMoreWork = m_objJob.Run(m_objContext, true);
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}
			finally
			{
				// Disposing the context disposes the input pushed above and everything still left
				// on its stack.
				if (m_objContext != null)
					m_objContext.Dispose();
			}
		}

		/// <summary>
		/// Errors after the context exists go to the job, so its error job can run; earlier errors
		/// go to the dispatcher event log.
		/// </summary>
		public override void HandleError(Exception ex)
		{
			if (m_objContext != null)
				m_objJob.HandleError(m_objContext, ex);
			else
				Dispatcher.HandleException(ex);
		}
	}
	#endregion

	#region Dispatcher
	/// <summary>
	/// Central registry and task scheduler; the most recently constructed instance becomes the
	/// static Instance used by steps and jobs.
	/// </summary>
	public class Dispatcher : IDispatcher, IErrorHandler
	{
		#region Constructor/Destructor

		/// <summary>
		/// Instance with an event log and empty registries.
		/// </summary>
		public Dispatcher(IEventLog objEventLog)
		{
			s_objDispatcher = this;
			m_objEventLog = objEventLog;

			m_bRunning.Value = false;
		}

		/// <summary>
		/// Instance with no event log, so WriteEventLog does nothing; a DispatchLoader is built
		/// from the given configuration.
		/// </summary>
		public Dispatcher(XmlDocument xmlConfig)
		{
			s_objDispatcher = this;
			m_objEventLog = null;

			m_bRunning.Value = false;

			new DispatchLoader(xmlConfig);
		}

		public void Load()
		{
			new DispatchLoader ();
		}

		#endregion

		#region Instancers
		private static Dispatcher			s_objDispatcher;

		public static Dispatcher Instance
		{
			get
			{
				return s_objDispatcher;
			}
		}
		#endregion

		#region Private
		/// <summary>
		/// Registries of jobs, named connection strings, mail and FTP servers and global variables,
		/// followed by the three task tiers that OnStart and OnStop drive.
		/// </summary>
		private readonly ObbeRa.Threading.ThreadedDictionary<string, Job>			m_aJobs = new ThreadedDictionary<string,Job>();
		private readonly Dictionary<string, ConnectionString>	m_aDatabases = new Dictionary<string,ConnectionString>();
		private readonly Dictionary<string, MailServer>			m_aMailServers = new Dictionary<string,MailServer>();
		private readonly Dictionary<string, FtpServer>			m_aFtpServers = new Dictionary<string,FtpServer>();
		private readonly Dictionary<string, string>				m_aGlobals = new Dictionary<string, string>();
		private readonly TaskPool		m_aFirstTierTasks = new TaskPool();
		private readonly TaskPool		m_aSecondTierTasks = new TaskPool();
		private readonly ThrottledThreadPool m_aThirdTierTasks = new ThrottledThreadPool(true);

		private IEventLog m_objEventLog;
		private readonly ObbeRa.Threading.ThreadFlag			m_bRunning = new ObbeRa.Threading.ThreadFlag();
		#endregion

		#region Properties
		internal ObbeRa.Threading.ThreadedDictionary<string, Job> Jobs
		{
			get { return m_aJobs; }
		}

		internal Dictionary<string, ConnectionString> Databases
		{
			get { return m_aDatabases; }
		}

		internal Dictionary<string, MailServer> MailServers
		{
			get { return m_aMailServers; }
		}

		internal Dictionary<string, FtpServer> FtpServers
		{
			get { return m_aFtpServers; }
		}
		internal Dictionary<string, string> Globals
		{
			get { return m_aGlobals; }
		}
		#endregion

		#region IDispatcher Members

		/// <summary>
		/// Only the first tier is started here.
		/// </summary>
		public void OnStart()
		{
			m_bRunning.Value = true;
			m_aFirstTierTasks.StartAll();
		}

		public void OnStop()
		{
			// Check for a dupe stop call
			if (!m_bRunning)
				return;

			// Tiers stop in order, first then second then third, each waited on with its own limit
			// (10000, 20000, 20000) and aborted if that limit passes.
			m_aFirstTierTasks.StopAll();
			try
			{
				m_aFirstTierTasks.WaitAll(10000);
			}
			catch (TimeoutException ex)
			{
				m_aFirstTierTasks.AbortAll();
				WriteEventError("First tier tasks could not be stopped normally and were aborted. [{0}]",ex.Message);
			}
			m_aSecondTierTasks.StopAll();
			try
			{
				m_aSecondTierTasks.WaitAll(20000);
			}
			catch (TimeoutException ex)
			{
				m_aSecondTierTasks.AbortAll();
				WriteEventError("Second tier tasks could not be stopped normally and were aborted. [{0}]", ex.Message);
			}

			// The third tier pool gets no StopAll call; its tasks are only waited on and then
			// aborted.
			try
			{
				m_aThirdTierTasks.WaitAll(20000);	
			}
			catch (TimeoutException)
			{
				// Print out detailed information about long running threads 
				// before their anihilation!
				int nActive = m_aThirdTierTasks.Count;
				int 
					nWaiting = m_aThirdTierTasks.WaitListCount;

				// Before aborting, lists the type and, where available, the description of each
				// running and waiting task for the event log.
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.AppendLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
				sb.AppendLine("Running third tier tasks:");

				foreach(Task objTask in m_aThirdTierTasks)
				{
					sb.AppendLine("");
					sb.Append("Type: ");
					sb.AppendLine(objTask.GetType().ToString());
					if (objTask is IDescription)
					{
						sb.AppendLine("Description: ");
						sb.AppendLine((objTask as IDescription).Description);
					}
				}

				sb.AppendLine("");
				sb.AppendLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
				sb.AppendLine("Third tier wait list:");

				foreach(object objTask in m_aThirdTierTasks.WaitList)
				{
					sb.AppendLine("");
					sb.Append("Type: ");
					sb.AppendLine(objTask.GetType().ToString());
					if (objTask is IDescription)
					{
						sb.AppendLine("Description: ");
						sb.AppendLine((objTask as IDescription).Description);
					}
				}

				m_aThirdTierTasks.AbortAll();
			
				// The total counts running and waiting tasks together: 3 running and 2 waiting
				// report 5, with 2 in the wait list.
				WriteEventError("{0} third tier tasks ({1} in wait list) could not be stopped normally and were aborted. \r\n\r\n{2}", 
					nWaiting + nActive, nWaiting, sb.ToString());
			}
			m_bRunning.Value = false;
		}

		/// <summary>
		/// Tasks without an error handler get the dispatcher, so their errors go to the event log;
		/// the other two tier methods do the same.
		/// </summary>
		public void AddFirstTierTask(Task objTask)
		{
			if (objTask.ErrorHandler == null)
			{
				objTask.ErrorHandler = this;
			}

			m_aFirstTierTasks.Add(objTask);
		}

		public void AddSecondTierTask(Task objTask)
		{
			if (objTask.ErrorHandler == null)
			{
				objTask.ErrorHandler = this;
			}

			m_aSecondTierTasks.Add(objTask);
		}

		public void AddThirdTierTask(Task objTask)
		{
			if (objTask.ErrorHandler == null)
			{
				objTask.ErrorHandler = this;
			}

			m_aThirdTierTasks.Add(objTask);
		}
		#endregion

		/// <summary>
		/// Writes the exception through ExceptionEventLogStep.CreateMessage to the current
		/// Instance's event log as an error.
		/// </summary>
		public static void HandleException(Exception ex)
		{
			Instance.WriteEventError(ExceptionEventLogStep.CreateMessage(ex));
		}

		/// <summary>
		/// Wraps any exception under a new message and throws it, except ThreadAbortException,
		/// which is thrown without wrapping.
		/// </summary>
		internal static void ThrowNewException(string strNewMessage, Exception ex)
		{
			if (ex is System.Threading.ThreadAbortException)
				throw ex;
			else
				throw new Exception(strNewMessage, ex);
		}

		#region Event Logging

		/// <summary>
		/// Every event write goes through here and does nothing when no event log was supplied.
		/// </summary>
		internal void WriteEventLog(string strMessage, System.Diagnostics.EventLogEntryType eType)
		{
			if (m_objEventLog != null)
			{
				m_objEventLog.WriteEntry(strMessage, eType);
			}
		}
		internal void WriteEventError(string strMessage)
		{
			WriteEventLog(strMessage, System.Diagnostics.EventLogEntryType.Error);
		}
		internal void WriteEventError(string strMessage, params Object[] aParams)
		{
			WriteEventLog(String.Format(strMessage, aParams), System.Diagnostics.EventLogEntryType.Error);
		}
		internal void WriteEventMessage(string strMessage)
		{
			WriteEventLog(strMessage, System.Diagnostics.EventLogEntryType.Information);
		}

		#endregion

		#region IErrorHandler Members

		public void HandleError(Exception ex)
		{
			HandleException(ex);
		}

		#endregion

	}
	#endregion
}
