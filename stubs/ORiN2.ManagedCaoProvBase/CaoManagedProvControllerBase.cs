// Stand-in for the ORiN2 SDK's managed CAO provider base library: the controller base class, with the
// host's calls (Connect, Disconnect, Add...) and the COM registration that regasm would do on Windows.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ORiN2.ManagedCaoProvBase
{
    public abstract class CaoManagedProvControllerBase : CaoManagedProvObjectBase
    {
        protected abstract void FinalConnect(string bstrName, string bstrOption);

        protected abstract void FinalDisconnect();

        public void Connect(string bstrName, string bstrOption)
        {
            Name = bstrName;
            FinalConnect(bstrName, bstrOption);
        }

        public void Disconnect()
        {
            FinalDisconnect();
        }

        public abstract object get_CommandNames(string bstrOption);

        public abstract object get_ExtensionNames(string bstrOption);

        public abstract object get_FileNames(string bstrOption);

        public abstract object get_RobotNames(string bstrOption);

        public abstract object get_TaskNames(string bstrOption);

        protected abstract CaoManagedProvCommandBase CreateCommand(string name, string option);

        protected abstract CaoManagedProvExtensionBase CreateExtension(string name, string option);

        protected abstract CaoManagedProvFileBase CreateFile(string name, string option);

        protected abstract CaoManagedProvRobotBase CreateRobot(string name, string option);

        protected abstract CaoManagedProvTaskBase CreateTask(string name, string option);

        public CaoManagedProvCommandBase AddCommand(string name, string option)
        {
            return Add(CreateCommand(name, option), name, option);
        }

        public CaoManagedProvExtensionBase AddExtension(string name, string option)
        {
            return Add(CreateExtension(name, option), name, option);
        }

        public CaoManagedProvFileBase AddFile(string name, string option)
        {
            return Add(CreateFile(name, option), name, option);
        }

        public CaoManagedProvRobotBase AddRobot(string name, string option)
        {
            return Add(CreateRobot(name, option), name, option);
        }

        public CaoManagedProvTaskBase AddTask(string name, string option)
        {
            return Add(CreateTask(name, option), name, option);
        }

        #region COM registration
        public static void RegisterComServer(Assembly assembly)
        {
            InvokeComFunctions(assembly, typeof(ComRegisterFunctionAttribute));
        }

        public static void UnregisterComServer(Assembly assembly)
        {
            InvokeComFunctions(assembly, typeof(ComUnregisterFunctionAttribute));
        }

        /// <summary>
        /// Calls each method that carries the attribute with its type, as regasm does.
        /// </summary>
        private static void InvokeComFunctions(Assembly assembly, Type attributeType)
        {
            foreach (Type type in assembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (method.IsDefined(attributeType, false))
                    {
                        method.Invoke(null, new object[] { type });
                    }
                }
            }
        }

        protected static void RegasmRegisterLocalServer(Type type, string progId, string description)
        {
            string clsid = type.GUID.ToString("B");
            Registry.SetValue(@"HKEY_CLASSES_ROOT\" + progId, "", description);
            Registry.SetValue(@"HKEY_CLASSES_ROOT\" + progId + @"\CLSID", "", clsid);
            Registry.SetValue(@"HKEY_CLASSES_ROOT\CLSID\" + clsid, "", description);
            Registry.SetValue(@"HKEY_CLASSES_ROOT\CLSID\" + clsid + @"\ProgID", "", progId);
        }

        protected static void RegasmUnregisterLocalServer(Type type)
        {
            string clsid = type.GUID.ToString("B");
            string progId = (string)Registry.GetValue(@"HKEY_CLASSES_ROOT\CLSID\" + clsid + @"\ProgID", "", null);
            if (progId != null)
            {
                Registry.ClassesRoot.DeleteSubKeyTree(progId, false);
            }
            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + clsid, false);
        }
        #endregion
    }
}
