/*
 * Wraps the remote task object that the controller's CreateTask fetched, and forwards Execute
 * calls, variable listing and variable creation to it. The controller keeps the same object and
 * sends it the "GetTaskNames" command when task names are requested.
 */
using System;
using System.Runtime.InteropServices;
using NxApi;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.LanroNor.Nextage
{
    [Serializable, ComVisible(false)]
    public class CaoManagedProvTask : CaoManagedProvTaskBase
    {
        /// <summary>
        /// Starts out as the same object the controller's _task holds. A later CreateTask replaces
        /// only the controller's reference, and this wrapper keeps the object it was built with.
        /// </summary>
        private NxApi.NxObject _task;
        public CaoManagedProvTask(NxObject task)
        {
            this._task = task;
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

        public override void Delete(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Passes the command and parameter to the remote task and returns the result unchanged.
        /// </summary>
        protected override object FinalExecute(string bstrCommand, object vntParam)
        {
            return _task.Execute(bstrCommand, vntParam);
        }

        public override string FileName
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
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

        public override void Start(int lMode, string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Stop(int lMode, string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Passes the option string unchanged to the remote task.
        /// </summary>
        public override object get_VariableNames(string bstrOption)
        {
            return _task.GetVariableNames(bstrOption);
        }

        /// <summary>
        /// Each call wraps a newly fetched remote variable for the name and option.
        /// </summary>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            return new CaoManagedProvVariable(_task.GetVariable(name, option));
        }
        #endregion
    }
}
