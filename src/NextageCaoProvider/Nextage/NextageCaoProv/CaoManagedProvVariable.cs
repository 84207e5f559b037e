/*
 * Represents one CAO variable, backed either by a remote NxApi variable object or, when built
 * without one, by a locally answered system variable. A remote variable's Name is split on spaces,
 * so one variable can carry several values. Reads use the remote "GetValues" command and writes
 * use "SetValues"; written values are wrapped in a "value" pair unless their name part contains
 * "@CS". A local variable resolves its parent type and name against the controller's static system
 * variable map, and @VERSION and @MAKER_NAME are answered from the executing assembly's metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.LanroNor.Nextage
{
    [Serializable, ComVisible(false)]
    public class CaoManagedProvVariable : CaoManagedProvVariableBase
    {
        /// <summary>
        /// Null for a local system variable; Value checks it to choose between the remote path and
        /// the local path.
        /// </summary>
        private NxApi.NxObject _varObj;
        /// <summary>
        /// Holds one entry per space-separated part of the remote name; for example, "A B" gives
        /// {"A", "B"}.
        /// </summary>
        private string[] _varNames;
        private bool[] _isContainCSVar;
        /// <summary>
        /// True when the remote name has more than one part; it switches Value between returning
        /// the whole array and returning its first element.
        /// </summary>
        private bool _isMulti;
        /// <summary>
        /// The constants are upper case because GetSystemVariableValue upper-cases the name before
        /// switching on them.
        /// </summary>
        public const string VARIABLE_NAME_VERSION = "@VERSION";
        public const string VARIABLE_NAME_MAKER_NAME = "@MAKER_NAME";

        private static string Version 
        {
            get
            {
                Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                return string.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build);
            }
        }
        /// <summary>
        /// Returns the Company of the first AssemblyCompanyAttribute declared on the executing
        /// assembly.
        /// </summary>
        private static string MakerName 
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute),false);
                AssemblyCompanyAttribute ac = null;
                if (attributes.Length != 0)
                {
                    ac = attributes[0] as AssemblyCompanyAttribute;
                }

                return ac.Company;
            }
        }

        /// <summary>
        /// The controller uses this constructor for system variables. Because _varObj stays null,
        /// Value reads and writes go to the local system variable methods.
        /// </summary>
        public CaoManagedProvVariable()
        {
        }

        public CaoManagedProvVariable(NxApi.NxObject varObj)
        {
            _varObj = varObj;
            _varNames = _varObj.Name.Split(' ');
            _isMulti = _varNames.Length>1;
            _isContainCSVar = new bool[_varNames.Length];
            for (int i = 0; i < _varNames.Length; i++)
            {
                _isContainCSVar[i] = _varNames[i].Contains("@CS");
            }
        }

        #region plug-in
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
        }

        protected override void DisposeManagedObjects()
        {
        }

        protected override void DisposeUnmanagedObjects()
        {
        }

        public override int Attribute
        {
            get
            { return 0; }
        }

        public override string Help
        {
            get
            { return ""; }
        }

        public override int Microsecond
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// A local variable returns its system value. A multi-part remote variable returns the
        /// whole object[] from "GetValues", and a single-part one returns element 0 of that array.
        /// </summary>
        public override object Value
        {
            get
            {
                if (_varObj == null)
                {
                    return GetSystemVariableValue();
                }
                if (_isMulti)
                {
                    return _varObj.Execute("GetValues", new object[0]);
                }
                else
                {
                    return ((object[])_varObj.Execute("GetValues", new object[0]))[0];
                }
            }
            set
            {
                if (_varObj == null)
                {
                    PutSystemVariableValue(value);
                    return;
                }
                // Collects one entry per name part, in name order, to send as the "SetValues"
                // argument array.
                List<object> result = new List<object>();
                if (_isMulti)
                {
                    // A multi-part variable needs an object[] with exactly one value per name
                    // part; a count mismatch raises InvalidOperationException before anything is
                    // sent.
                    object[] values = (object[])value;
                    if (_varNames.Length != values.Length) { throw new InvalidOperationException(); }

                    for (int i = 0; i < _varNames.Length; i++)
                    {
                        if (_isContainCSVar[i])
                        {
                            result.Add(values[i]);
                        }
                        else
                        {
                            // A value for a name part without "@CS" is sent as a one-element array
                            // holding the pair {"value", v}. For example, names "A @CS1" with
                            // values {5, "s"} send {{{"value", 5}}, "s"}.
                            result.Add(new object[] { new object[] { "value", values[i] } });
                        }
                    }
                }
                else
                {
                    if (_isContainCSVar[0])
                    {
                        result.Add(value);
                    }
                    else
                    {
                        result.Add(new object[] { new object[] { "value", value } });
                    }
                }
                _varObj.Execute("SetValues", result.ToArray());
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Maps the runtime type of the inherited Parent to the enum used in map keys; a parent of
        /// any other type raises InvalidOperationException.
        /// </summary>
        private ParentObjectType GetObjectType()
        {
            if (Parent is CaoManagedProvController)
            {
                return ParentObjectType.Controller;
            }
            else if (Parent is CaoManagedProvTask)
            {
                return ParentObjectType.Task;
            }
            else if (Parent is CaoManagedProvRobot)
            {
                return ParentObjectType.Robot;
            }
            else if (Parent is CaoManagedProvExtension)
            {
                return ParentObjectType.Extension;
            }
            else if (Parent is CaoManagedProvFile)
            {
                return ParentObjectType.File;
            }
            throw new InvalidOperationException();
        }

        private SystemVariableInfo GetSystemVariableInfo()
        {
            SystemVariableInfo svi = new SystemVariableInfo(this.GetObjectType(), base.Name);
            if (!CaoManagedProvController.systemVariableMap.ContainsKey(svi))
            {
                throw new NotImplementedException();
            }
            return svi;
        }

        /// <summary>
        /// Performs the same lookup against the user variable map.
        /// </summary>
        private UserVariableInfo GetUserVariableInfo()
        {
            UserVariableInfo uvi = new UserVariableInfo(this.GetObjectType(), base.Name);
            if (!CaoManagedProvController.userVariableMap.ContainsKey(uvi))
            {
                throw new NotImplementedException();
            }
            return uvi;
        }

        /// <summary>
        /// Upper-cases the name so that the case-sensitive string switch matches the upper-case
        /// constants. Only the two controller names set a value; every other combination sets the
        /// flag and raises NotImplementedException after the switch.
        /// </summary>
        private object GetSystemVariableValue()
        {
            SystemVariableInfo svi = this.GetSystemVariableInfo();

            bool isNotImplemented = false;
            object value = null;
            string variable = svi.Name.ToUpper();
            switch (svi.ParentObject)
            {
                case ParentObjectType.Controller:
                    switch (variable)
                    {
                        case VARIABLE_NAME_MAKER_NAME:
                            value = MakerName;
                            break;
                        case VARIABLE_NAME_VERSION:
                            value = Version;
                            break;
                        default:
                            isNotImplemented = true;
                            break;
                    }
                    break;
                case ParentObjectType.Extension:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.File:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Robot:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Task:
                    isNotImplemented = true;
                    break;
                default:
                    isNotImplemented = true;
                    break;
            }

            if (isNotImplemented) { throw new NotImplementedException(); }

            return value;
        }

        private object GetUserVariableValue()
        {
            UserVariableInfo uvi = this.GetUserVariableInfo();

            bool isNotImplemented = false;
            object value = null;
            switch (uvi.ParentObject)
            {
                case ParentObjectType.Controller:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Extension:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.File:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Robot:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Task:
                    isNotImplemented = true;
                    break;
                default:
                    isNotImplemented = true;
                    break;
            }

            if (isNotImplemented) { throw new NotImplementedException(); }

            return value;
        }

        private void PutSystemVariableValue(object value)
        {
            SystemVariableInfo svi = this.GetSystemVariableInfo();

            bool isNotImplemented = false;
            switch (svi.ParentObject)
            {
                case ParentObjectType.Controller:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Extension:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.File:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Robot:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Task:
                    isNotImplemented = true;
                    break;
                default:
                    isNotImplemented = true;
                    break;
            }

            if (isNotImplemented) { throw new NotImplementedException(); }
        }

        private void PutUserVariableValue(object value)
        {
            UserVariableInfo uvi = this.GetUserVariableInfo();

            bool isNotImplemented = false;
            switch (uvi.ParentObject)
            {
                case ParentObjectType.Controller:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Extension:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.File:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Robot:
                    isNotImplemented = true;
                    break;
                case ParentObjectType.Task:
                    isNotImplemented = true;
                    break;
                default:
                    isNotImplemented = true;
                    break;
            }

            if (isNotImplemented) { throw new NotImplementedException(); }
        }
        #endregion
    }
}
