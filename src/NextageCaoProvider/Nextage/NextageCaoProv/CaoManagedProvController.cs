/*
 * Acts as the COM-registered entry point of the provider. It connects to a remote root controller
 * over an IIOP remoting channel, keeps the remote NxApi controller obtained from it, and builds
 * robot, task, extension and variable wrappers around NxApi objects fetched from that controller.
 * All connected instances in the process share one IIOP channel, and a lock-protected user count
 * releases it when the last instance disconnects. The first instance also fills static lookup maps
 * of locally answered variables, which the variable and file classes read later. FinalConnect must
 * run before any member that uses the remote controller, and CreateTask must run before
 * get_TaskNames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.LanroNor.Nextage
{
    /// <summary>
    /// The Guid and ProgId identify this class to COM clients. ClassInterfaceType.None exposes no
    /// generated class interface, and ComSourceInterfaces declares the controller event interface
    /// for event sinks.
    /// </summary>
    [Serializable, ComVisible(true), Guid("0c412f03-0c66-4111-9f04-47e65288425f"), ClassInterface(ClassInterfaceType.None), ProgId("CaoProv.LanroNor.NextageApi")]
    [ComSourceInterfaces(typeof(CAOPROVLib._ICaoProvControllerEvents))]
    public class CaoManagedProvController : CaoManagedProvControllerBase
    {
        private NxApi.RootNxController _root;
        /// <summary>
        /// Remote controller that every forwarded call goes through; it stays null until
        /// FinalConnect succeeds.
        /// </summary>
        private NxApi.NxController _controller;
        /// <summary>
        /// Set by CreateTask and read by get_TaskNames, so task names are only available after a
        /// task has been created.
        /// </summary>
        private NxApi.NxObject _task;
        /// <summary>
        /// Shared by every instance in the process. The first connect that finds no registered
        /// channel creates it, and it is cleared when the user count reaches zero.
        /// </summary>
        private static Ch.Elca.Iiop.IiopClientChannel channel;
        /// <summary>
        /// Number of instances currently holding the shared channel; it is only changed under
        /// initializeSyncRoot.
        /// </summary>
        private static int channelUsers = 0;
        /// <summary>
        /// Records whether this instance was counted in channelUsers, so repeated connects or
        /// disconnects do not count it twice.
        /// </summary>
        private bool _usesChannel = false;

        #region Variable Infomation
        /// <summary>
        /// Holds the names that are answered locally instead of by the remote controller. Lookups
        /// ignore letter case through the key type's Equals and GetHashCode, and each key is also
        /// its own value.
        /// </summary>
        public static Dictionary<SystemVariableInfo, SystemVariableInfo> systemVariableMap = null;
        public static Dictionary<UserVariableInfo, UserVariableInfo> userVariableMap = null;

        /// <summary>
        /// Guards both the one-time map setup and the channel count, so concurrent constructors and
        /// connects see consistent static state.
        /// </summary>
        private static object initializeSyncRoot = new object();
        #endregion

        /// <summary>
        /// Each static map is built only while it is still null, so only the first instance in the
        /// process fills it and later instances reuse it.
        /// </summary>
        public CaoManagedProvController()
        {
            lock (initializeSyncRoot)
            {
                if (systemVariableMap == null)
                {
                    systemVariableMap = new Dictionary<SystemVariableInfo, SystemVariableInfo>();
                    this.InitializeSystemVariableMap();
                }

                if (userVariableMap == null)
                {
                    userVariableMap = new Dictionary<UserVariableInfo, UserVariableInfo>();
                    this.InitializeUserVariableMap();
                }
            }
        }

        private void AddSystemVariable(ParentObjectType type, string name)
        {
            SystemVariableInfo svi = new SystemVariableInfo(type, name);
            // Uses indexer assignment rather than Add, so registering the same parent and name
            // twice, in any letter case, overwrites the entry instead of throwing.
            systemVariableMap[svi] = svi;
        }
        private void InitializeSystemVariableMap()
        {
            AddSystemVariable(ParentObjectType.Controller, CaoManagedProvVariable.VARIABLE_NAME_VERSION);
            AddSystemVariable(ParentObjectType.Controller, CaoManagedProvVariable.VARIABLE_NAME_MAKER_NAME);
        }

        private void AddUserVariable(ParentObjectType type, string name)
        {
            UserVariableInfo uvi = new UserVariableInfo(type, name);
            userVariableMap[uvi] = uvi;
        }
        private void InitializeUserVariableMap()
        {
        }
        #region COM
        [ComRegisterFunction]
        internal static void RegisterFunction(Type type)
        {
            RegasmRegisterLocalServer(type, "CaoProv.LanroNor.NextageApi", "LanroNor Nextage CAO Provider");
        }

        [ComUnregisterFunction]
        internal static void UnregisterFunction(Type type)
        {
            RegasmUnregisterLocalServer(type);
        }
        #endregion

        #region plug-in
        /// <summary>
        /// Parses bstrOption as comma-separated key=value pairs. Keys are matched
        /// case-insensitively and values are used as given; a pair that does not split into exactly
        /// two parts around '=' is ignored. For example, "Server=host:1234,ID=abc" gives ip "host",
        /// port "1234" and serverID "abc", while "Server=host" keeps the default port.
        /// </summary>
        protected override void FinalConnect(string bstrName, string bstrOption)
        {
            string ip = "127.0.0.1", port = "2809";
            string serverID = "";
            foreach (var options in bstrOption.Split(','))
            {
                string[] kv = options.Split('=');
                if (kv.Length == 2)
                {
                    string k = kv[0];
                    string v = kv[1];
                    //serverをip:portに変換する
                    if (k.ToLower() == "server")
                    {
                        string[] ips = v.Split(':');
                        if (ips.Length >= 1)
                        {
                            ip = ips[0];
                            // Only the part after the first colon replaces the port; anything
                            // after a second colon is dropped.
                            if (ips.Length >= 2)
                            {
                                port = ips[1];
                            }
                        }
                    }
                    //idを設定する
                    if (k.ToLower() == "id")
                    {
                        serverID = v;
                    }
                }
            }
            // The channel must be registered before RemotingServices.Connect is called, which is
            // why this block runs first.
            lock (initializeSyncRoot)
            {
                // The check looks for the channel name across the whole AppDomain, so a later
                // instance reuses the registered channel instead of registering another one.
                if (!ChannelServices.RegisteredChannels.Any(c => c.ChannelName == "IIOPChannel"))
                {
                    channel = new Ch.Elca.Iiop.IiopClientChannel();
                    ChannelServices.RegisterChannel(channel, false);
                }
                // Counts this instance at most once, and only when the shared field holds a
                // channel, so the matching decrement in FinalDisconnect stays balanced.
                if (channel != null && !_usesChannel)
                {
                    _usesChannel = true;
                    channelUsers++;
                }
            }
            _root = (NxApi.RootNxController)RemotingServices.Connect(typeof(NxApi.RootNxController), "iiop://" + ip + ":" + port + "/RootControllerApi");
            // The serverID from the ID option, which is empty if none was given, selects which
            // controller the root returns.
            _controller = _root.GetNxController("", serverID);
        }

        /// <summary>
        /// Releases only this instance's share of the channel; _controller and _root are left as
        /// they are.
        /// </summary>
        protected override void FinalDisconnect()
        {
            lock (initializeSyncRoot)
            {
                if (_usesChannel)
                {
                    _usesChannel = false;
                    // Pre-decrement: the last counted instance unregisters the channel and nulls
                    // the field, so the next connect creates a fresh channel.
                    if (--channelUsers == 0)
                    {
                        ChannelServices.UnregisterChannel(channel);
                        channel = null;
                    }
                }
            }
        }

        protected override void DisposeManagedObjects()
        {
            // Disposal uses the same release path. Because _usesChannel is reset, a disconnect
            // followed by a dispose decrements the count only once.
            FinalDisconnect();
        }

        protected override void DisposeUnmanagedObjects()
        {
        }

        public override int Attribute
        {
            get { return 0; }
        }

        /// <summary>
        /// Passes the command name and data unchanged to the remote controller and returns its
        /// result as is.
        /// </summary>
        protected override object FinalExecute(string command, object data)
        {
            return _controller.Execute(command, data);
        }
        #endregion

        #region build-in
        public override string Help
        {
            get { return ""; }
        }

        public override object get_CommandNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override object get_ExtensionNames(string bstrOption)
        {
            // Extension names are the names of remote objects of kind "Vision".
            return _controller.GetNxObjectNames("Vision");
        }

        public override object get_FileNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override object get_RobotNames(string bstrOption)
        {
            // Lists remote objects of kind "Robot"; CreateRobot passes such a name to the remote
            // lookup.
            return _controller.GetNxObjectNames("Robot");
        }

        /// <summary>
        /// Task names come from the task object rather than the controller, hence the requirement
        /// that CreateTask ran first.
        /// </summary>
        public override object get_TaskNames(string bstrOption)
        {
            if (_task == null)
            {
                throw new InvalidOperationException("Need to AddTask.");
            }
            return _task.Execute("GetTaskNames", "");
        }

        public override object get_VariableNames(string bstrOption)
        {
            return _controller.GetVariableNames(bstrOption);
        }

        protected override CaoManagedProvCommandBase CreateCommand(string name, string option)
        {
            return new CaoManagedProvCommand();
        }

        /// <summary>
        /// Accepts only the exact, case-sensitive name "Vision" and wraps the remote Vision object
        /// fetched with an empty name.
        /// </summary>
        protected override CaoManagedProvExtensionBase CreateExtension(string name, string option)
        {
            if(name == "Vision")
            {
                return new CaoManagedProvExtension(name, _controller.GetNxObject("Vision", string.Empty));
            }
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        protected override CaoManagedProvFileBase CreateFile(string name, string option)
        {
            return new CaoManagedProvFile();
        }

        protected override CaoManagedProvRobotBase CreateRobot(string name, string option)
        {
            return new CaoManagedProvRobot(_controller.GetNxObject("Robot", name));
        }

        /// <summary>
        /// The name is ignored. Every call fetches the task object with an empty name and replaces
        /// _task, so get_TaskNames always uses the latest task.
        /// </summary>
        protected override CaoManagedProvTaskBase CreateTask(string name, string option)
        {
            _task = _controller.GetNxObject("Task", string.Empty);
            return new CaoManagedProvTask(_task);
        }

        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            if (systemVariableMap.ContainsKey(new SystemVariableInfo(ParentObjectType.Controller, name)))
            {
                return new CaoManagedProvVariable();
            }
            return new CaoManagedProvVariable(_controller.GetVariable(name, option));
        }
        #endregion
    }
}
