// Stand-in for the ORiN2 SDK's managed CAO provider base library: the base classes of the objects a
// controller holds, each with exactly the members the Nextage provider's subclasses override.
namespace ORiN2.ManagedCaoProvBase
{
    public abstract class CaoManagedProvCommandBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }

        public abstract string Help { get; }

        public abstract object ID { get; set; }

        public abstract object Parameters { get; set; }

        public abstract int State { get; }

        public abstract int Timeout { get; set; }

        public abstract void Cancel();

        public abstract object Execute(int lOption);
    }

    public abstract class CaoManagedProvExtensionBase : CaoManagedProvObjectBase
    {
        public abstract object ID { get; set; }
    }

    public abstract class CaoManagedProvFileBase : CaoManagedProvObjectBase
    {
        public abstract object ID { get; set; }

        public abstract object DateCreated { get; }

        public abstract object DateLastAccessed { get; }

        public abstract object DateLastModified { get; }

        public abstract string Path { get; }

        public abstract int Size { get; }

        public abstract string Type { get; }

        public abstract object Value { get; set; }

        public abstract void Copy(string bstrName, string bstrOption);

        public abstract void Delete(string bstrOption);

        public abstract void Move(string bstrName, string bstrOption);

        public abstract string Run(string bstrOption);

        public abstract object get_FileNames(string bstrOption);

        protected abstract CaoManagedProvFileBase CreateFile(string name, string option);

        public CaoManagedProvFileBase AddFile(string name, string option)
        {
            return Add(CreateFile(name, option), name, option);
        }
    }

    public abstract class CaoManagedProvMessageBase : CaoManagedProvBase
    {
        public abstract object DateTime { get; }

        public abstract string Description { get; }

        public abstract string Destination { get; }

        public abstract int Number { get; }

        public abstract string Source { get; }

        public abstract object Value { get; }

        public abstract void Clear();

        public abstract void Reply(object vntData);
    }

    public abstract class CaoManagedProvRobotBase : CaoManagedProvObjectBase
    {
        public abstract object ID { get; set; }

        public abstract void Accelerate(int lAxis, float fAccel, float fDecel);

        public abstract void Change(string bstrName);

        public abstract void Chuck(string bstrOption);

        public abstract void Drive(int lNo, float fMov, string bstrOpt);

        public abstract void GoHome();

        public abstract void Halt(string bstrOption);

        public abstract void Hold(string bstrOption);

        public abstract void Move(int lComp, object vntPose, string bstrOpt);

        public abstract void Rotate(object vntRotSuf, float fDeg, object vntPivot, string bstrOpt);

        public abstract void Speed(int lAxis, float fSpeed);

        public abstract void Unchuck(string bstrOption);

        public abstract void Unhold(string bstrOption);
    }

    public abstract class CaoManagedProvTaskBase : CaoManagedProvObjectBase
    {
        public abstract object ID { get; set; }

        public abstract string FileName { get; }

        public abstract void Delete(string bstrOption);

        public abstract void Start(int lMode, string bstrOption);

        public abstract void Stop(int lMode, string bstrOption);
    }

    public abstract class CaoManagedProvVariableBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }

        public abstract string Help { get; }

        public abstract int Microsecond { get; }

        public abstract object Value { get; set; }
    }
}
