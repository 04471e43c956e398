/*
 * Describes a step that calls a public method of a class loaded from an assembly file, and
 * supplies the editor's choices for that call. Classes reads the file at Path and offers each type
 * that has a public parameterless constructor. Functions lists the public methods of the chosen
 * Class. ResetParams rebuilds one parameter entry per argument of the chosen Function, which it
 * finds through GetMethod. A method is identified by an id that packs its name with every
 * parameter type, so each overload gets its own id.
 */
using System;
using ObbeRa.Common.Xml;
using System.Xml;
using System.Reflection;
using ObbeRa.Common;
using System.IO;

namespace ObbeRa.AutomationConsole
{
    public class FunctionCallStep : MethodCallStep
    {

        public FunctionCallStep(string strName, XmlNode xmlData) : base(strName, xmlData) { }
        public FunctionCallStep(XmlNode xmlData) : base(xmlData) { }
        public FunctionCallStep(FunctionCallStep objCopy, DispatchObject objParent) : base(objCopy, objParent) { }

        public override Step CloneStep(DispatchObject objParent)
        {
            return new FunctionCallStep(this, objParent);
        }

        public ChoiceList Classes
        {
            get
            {
                // A missing file skips loading and returns an empty list. On a load error the
                // message is shown, and any types added before the failure are still returned.
                ChoiceList lstClasses = new ChoiceList();
                try
                {
                    if (File.Exists(Path))
                    {
                        // The handler is added for this read only; the finally below removes it.
                        AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += new ResolveEventHandler(CurrentDomain_ReflectionOnlyAssemblyResolve);
                        Assembly objAssembly = Assembly.LoadFile(Path);
                        System.Type[] arrTypes = objAssembly.GetTypes();

                        ConstructorInfo objConstructor;
                        foreach (System.Type objType in arrTypes)
                        {
                            // The empty type array asks for the parameterless constructor, so
                            // types without one, or with a non-public one, are skipped.
                            objConstructor = objType.GetConstructor(new System.Type[] { });
                            if (objConstructor != null && objConstructor.IsPublic)
                            {
                                lstClasses.Add(objType.FullName, objType.Name);
                            }
                        }
                    }
                }
                catch (System.Reflection.ReflectionTypeLoadException)
                {
                    MainScreen.ShowError("Unable to load assembly!");
                }
                catch (Exception)
                {
                    MainScreen.ShowError("Unable to load assembly!");
                }
                finally
                {
                    // Removing the handler in finally detaches it after every read, whether or not
                    // the load failed.
                    AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= new ResolveEventHandler(CurrentDomain_ReflectionOnlyAssemblyResolve);
                }
                return lstClasses;
            }
        }

        Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {
            return Assembly.LoadFile(args.Name);
        }

        
        public ChoiceList Functions
        {
            get
            {
                ChoiceList lstFunctions = new ChoiceList();
                // With no Class chosen the list is empty. If GetType finds no type under that name
                // it returns null, and the exception that follows is swallowed, so the list is
                // also empty.
                if (Class != "")
                {
                    try
                    {
                        Assembly objAssembly = Assembly.LoadFile(Path);
                        System.Type objType = objAssembly.GetType(Class);

                        MethodInfo[] arrMethods = objType.GetMethods();
                        foreach (MethodInfo objMethod in arrMethods)
                        {
                            // GetMethods also returns inherited public methods. The
                            // case-insensitive "get_" check keeps property getters such as
                            // get_Name out of the choices.
                            if (objMethod.IsPublic && !objMethod.Name.ToLower().StartsWith("get_"))
                            {
                                lstFunctions.Add(new FunctionChoice(objMethod));
                            }
                        }
                    }
                    catch { }
                }
                return lstFunctions;
            }
        }

        /// <summary>
        /// Finds the method whose EncodeMethod id equals idMethod. The first "-" item is the method
        /// name and serves as a quick filter, then the full id comparison picks the overload with
        /// matching parameter types. For Add(int, string) the id is packed from "Add",
        /// "System.Int32" and "System.String". Throws when nothing matches, and ResetParams catches
        /// that.
        /// </summary>
        private MethodInfo GetMethod(System.Type objType, string idMethod)
        {
            MethodInfo[] arrMethods = objType.GetMethods();
            StringList lstItems = new StringList(idMethod, "-", true);
            string strMethod = lstItems[0];
            foreach (MethodInfo objMethod in arrMethods)
            {
                if (objMethod.Name == strMethod && idMethod == FunctionChoice.EncodeMethod(objMethod))
                {
                    return objMethod;
                }
            }
            throw new Exception("Method not found");
        }
         
        protected override void ResetParams()
        {
            // The Function setter has already removed the Param elements and set m_aParams to
            // null, so the list is built fresh. Each argument gets a Param holding its short type
            // name, such as Int32 or DateTime, which FunctionParam.Validate compares with
            // "datetime". If loading or lookup fails before the list is created, m_aParams stays
            // null and Validate skips it.
            if (Function != "")
            {
                try
                {
                    Assembly objAssembly = Assembly.LoadFile(Path);
                    System.Type objType = objAssembly.GetType(Class);

                    MethodInfo objMethod = GetMethod(objType, Function);
                    ParameterInfo[] arrParams = objMethod.GetParameters();
                    m_aParams = new FunctionParamList(Xml);
                    FunctionParam objParam;
                    foreach (ParameterInfo itmInfo in arrParams)
                    {
                        objParam = m_aParams.CreateNew();
                        objParam.Type = itmInfo.ParameterType.Name;
                        objParam.Name = itmInfo.Name;
                    }
                }
                catch (Exception) { }
            }
        }

        public class FunctionChoice : IChoice, IDictionaryEntry<string>
        {
            private MethodInfo m_objMethod;
            private string m_id;
            public FunctionChoice(MethodInfo objMethod)
            {
                m_objMethod = objMethod;
                // The id is computed once here, so Id and Key always return the same
                // overload-specific string.
                m_id = EncodeMethod(objMethod);
            }

            public static string EncodeMethod(MethodInfo objMethod)
            {
                StringList lstItems = new StringList();
                lstItems.Add(objMethod.Name);
                ParameterInfo[] arrParameters = objMethod.GetParameters();
                foreach (ParameterInfo itmParameter in arrParameters)
                {
                    lstItems.Add(itmParameter.ParameterType.ToString());
                }
                return lstItems.Pack("-");
            }

            public MethodInfo MethodInfo
            {
                get { return m_objMethod; }
            }

            
            #region IChoice Members

            public string Id
            {
                get { return m_id; }
            }

            public string Caption
            {
                get { return m_objMethod.Name; }
            }

            #endregion

            public override string ToString()
            {
                return Caption;
            }

            /// <summary>
            /// The index is ignored, and the only key is the method id.
            /// </summary>
            public string Key(int i)
            {
                return Id;
            }
        }
    }


}
