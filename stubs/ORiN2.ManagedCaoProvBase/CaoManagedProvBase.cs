// Stand-in for the ORiN2 SDK's managed CAO provider base library (ORiN2.ManagedCaoProvBase), which no
// package registry serves. It holds only what the Nextage provider overrides or calls, and the calls the
// ORiN2 CAO engine (the host) makes; it does not stand in for the engine itself.
using System;

namespace ORiN2.ManagedCaoProvBase
{
    public abstract class CaoManagedProvBase : IDisposable
    {
        public string Name { get; internal set; }

        public CaoManagedProvBase Parent { get; internal set; }

        protected virtual void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
        }

        protected abstract void DisposeManagedObjects();

        protected abstract void DisposeUnmanagedObjects();

        public void Dispose()
        {
            DisposeManagedObjects();
            DisposeUnmanagedObjects();
        }

        internal T Add<T>(T child, string name, string option) where T : CaoManagedProvBase
        {
            child.Name = name;
            child.Parent = this;
            child.FinalInitialize(name, option, this);
            return child;
        }
    }

    /// <summary>
    /// What the controller, robot, task, extension and file objects have in common.
    /// </summary>
    public abstract class CaoManagedProvObjectBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }

        public abstract string Help { get; }

        protected abstract object FinalExecute(string bstrCommand, object vntParam);

        public object Execute(string bstrCommand, object vntParam)
        {
            return FinalExecute(bstrCommand, vntParam);
        }

        public abstract object get_VariableNames(string bstrOption);

        protected abstract CaoManagedProvVariableBase CreateVariable(string name, string option);

        public CaoManagedProvVariableBase AddVariable(string name, string option)
        {
            return Add(CreateVariable(name, option), name, option);
        }
    }
}
