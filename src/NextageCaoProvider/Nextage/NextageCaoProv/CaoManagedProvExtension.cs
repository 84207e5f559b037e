/*
 * Wraps one remote NxApi object as a CAO extension; the name it was created under decides whether
 * commands are forwarded to that object. Variable listing and variable creation go straight to the
 * wrapped object, and the variables it creates are remote-backed CaoManagedProvVariable instances.
 */
using System;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.LanroNor.Nextage
{
    [Serializable, ComVisible(false)]
    public class CaoManagedProvExtension : CaoManagedProvExtensionBase
    {
        /// <summary>
        /// The name given by the controller's CreateExtension; FinalExecute compares it with
        /// "Vision", taking case into account.
        /// </summary>
        private string _name;
        private NxApi.NxObject _extensionObj;

        public CaoManagedProvExtension(string name, NxApi.NxObject extensionObj)
        {
            _name = name;
            _extensionObj = extensionObj;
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
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Forwards the command and parameter to the wrapped object only when this extension was
        /// created as "Vision", and returns the result unchanged.
        /// </summary>
        protected override object FinalExecute(string bstrCommand, object vntParam)
        {
            if(_name == "Vision")
            {
                return _extensionObj.Execute(bstrCommand, vntParam);
            }
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override string Help
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override object ID
        {
            get
            {
                throw new NotImplementedException("The method or operation is not implemented.");
            }
            set
            {
                throw new NotImplementedException("The method or operation is not implemented.");
            }
        }
        /// <summary>
        /// Passes the option string to the remote object unchanged.
        /// </summary>
        public override object get_VariableNames(string bstrOption)
        {
            return _extensionObj.GetVariableNames(bstrOption);
        }

        /// <summary>
        /// Each call fetches a fresh remote variable object for the name and option and wraps it.
        /// </summary>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            return new CaoManagedProvVariable(_extensionObj.GetVariable(name, option));
        }
        #endregion
    }
}
