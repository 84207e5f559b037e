/*
 * Wraps one remote robot object obtained through the controller's CreateRobot. Execute calls,
 * variable listing and variable creation are forwarded to that object, which is the only state the
 * wrapper holds.
 */
using System;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.LanroNor.Nextage
{
    [Serializable, ComVisible(false)]
    public class CaoManagedProvRobot : CaoManagedProvRobotBase
    {
        /// <summary>
        /// プロバイダで使用する制御装置のネストされたオブジェクトです。
        /// </summary>
        private NxApi.NxObject _rbt;

        /// <summary>
        /// CaoManagedProvRobot の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="rbt">ロボットオブジェクト</param>
        public CaoManagedProvRobot(NxApi.NxObject rbt)
        {
            _rbt = rbt;
        }

        #region plug-in
        /// <summary>
        /// Name, option and parent are not stored; the robot's identity comes only from the object
        /// passed to the constructor.
        /// </summary>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
        }

        protected override void DisposeManagedObjects()
        {
        }

        protected override void DisposeUnmanagedObjects()
        {
        }

        public override void Accelerate(int lAxis, float fAccel, float fDecel)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override int Attribute
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override void Change(string bstrName)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Chuck(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Drive(int lNo, float fMov, string bstrOpt)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Any command string is passed to the remote robot along with its parameter, and the
        /// result comes back unchanged, so adding a robot-side command needs no change here.
        /// </summary>
        protected override object FinalExecute(string bstrCommand, object vntParam)
        {
            return _rbt.Execute(bstrCommand, vntParam);
        }

        public override void GoHome()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Halt(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override string Help
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override void Hold(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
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

        public override void Move(int lComp, object vntPose, string bstrOpt)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Rotate(object vntRotSuf, float fDeg, object vntPivot, string bstrOpt)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Speed(int lAxis, float fSpeed)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Unchuck(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Unhold(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #region build-in

        /// <summary>
        /// Passes the option string unchanged to the remote robot's variable listing.
        /// </summary>
        public override object get_VariableNames(string bstrOption)
        {
            return _rbt.GetVariableNames(bstrOption);
        }

        /// <summary>
        /// Creates a remote-backed variable on each call; CaoManagedProvVariable splits a
        /// space-separated name into several values.
        /// </summary>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            return new CaoManagedProvVariable(_rbt.GetVariable(name, option));
        }
        #endregion
        #endregion
    }
}
