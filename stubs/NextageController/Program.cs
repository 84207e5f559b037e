// Stand-in Nextage robot controller: a plain stand-in that commands no robot. It serves the NxApi types
// over .NET TCP remoting on 127.0.0.1 (reached through the stand-in IIOP channel, not through real IIOP),
// with a fixed inventory: robots LeftArm and RightArm, a task object (tasks Pick and Place), the Vision
// extension, and on each object the variables Speed and Pose@CS. Execute answers { name, command, data }.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

namespace NextageController
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 2809;
            Hashtable properties = new Hashtable();
            properties["port"] = port;
            properties["bindTo"] = "127.0.0.1";
            properties["machineName"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new TcpServerChannel(properties, null), false);
            RemotingServices.Marshal(new RootController(), "RootControllerApi");
            Console.WriteLine("Stand-in Nextage controller listens on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class RootController : MarshalByRefObject, NxApi.RootNxController
    {
        private readonly Dictionary<string, Controller> _controllers = new Dictionary<string, Controller>();

        public NxApi.NxController GetNxController(string name, string id)
        {
            lock (_controllers)
            {
                if (!_controllers.ContainsKey(id))
                {
                    _controllers[id] = new Controller(id);
                }
                return _controllers[id];
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// A controller, robot, task or extension object: answers Execute and holds its own variables.
    /// </summary>
    public class Unit : MarshalByRefObject, NxApi.NxObject
    {
        private readonly string _name;
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>();

        public Unit(string name)
        {
            _name = name;
            _variables["Speed"] = 50;
            _variables["Pose@CS"] = new object[] { 0.0, 0.0, 0.0 };
        }

        public string Name
        {
            get { return _name; }
        }

        public virtual object Execute(string command, object data)
        {
            return new object[] { _name, command, data };
        }

        public string[] GetVariableNames(string option)
        {
            return _variables.Keys.ToArray();
        }

        public NxApi.NxObject GetVariable(string name, string option)
        {
            foreach (string variableName in name.Split(' '))
            {
                if (!_variables.ContainsKey(variableName))
                {
                    throw new ArgumentException("No variable " + variableName + " on " + _name);
                }
            }
            return new Variable(name, _variables);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public class TaskUnit : Unit
    {
        public TaskUnit()
            : base("Task")
        {
        }

        public override object Execute(string command, object data)
        {
            return command == "GetTaskNames" ? new string[] { "Pick", "Place" } : base.Execute(command, data);
        }
    }

    public class Controller : Unit, NxApi.NxController
    {
        private readonly Dictionary<string, Unit> _objects = new Dictionary<string, Unit>
        {
            { "Robot/LeftArm", new Unit("LeftArm") },
            { "Robot/RightArm", new Unit("RightArm") },
            { "Task/", new TaskUnit() },
            { "Vision/", new Unit("Vision") },
        };

        public Controller(string id)
            : base(id)
        {
        }

        public string[] GetNxObjectNames(string kind)
        {
            return _objects.Where(o => o.Key.StartsWith(kind + "/")).Select(o => o.Value.Name).ToArray();
        }

        public NxApi.NxObject GetNxObject(string kind, string name)
        {
            Unit unit;
            if (!_objects.TryGetValue(kind + "/" + name, out unit))
            {
                throw new ArgumentException("No " + kind + " object " + name);
            }
            return unit;
        }
    }

    /// <summary>
    /// One or more variables of a unit, named in one string separated by spaces.
    /// </summary>
    public class Variable : MarshalByRefObject, NxApi.NxObject
    {
        private readonly string _name;
        private readonly string[] _names;
        private readonly Dictionary<string, object> _values;

        public Variable(string name, Dictionary<string, object> values)
        {
            _name = name;
            _names = name.Split(' ');
            _values = values;
        }

        public string Name
        {
            get { return _name; }
        }

        public object Execute(string command, object data)
        {
            switch (command)
            {
                case "GetValues":
                    return _names.Select(n => _values[n]).ToArray();
                case "SetValues":
                    object[] items = (object[])data;
                    if (items.Length != _names.Length)
                    {
                        throw new ArgumentException("SetValues takes " + _names.Length + " items");
                    }
                    for (int i = 0; i < _names.Length; i++)
                    {
                        // an @CS item is the value itself, any other is { { "value", v } }
                        _values[_names[i]] = _names[i].Contains("@CS") ? items[i] : ((object[])((object[])items[i])[0])[1];
                    }
                    return null;
                default:
                    throw new NotImplementedException("The method or operation is not implemented.");
            }
        }

        public string[] GetVariableNames(string option)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public NxApi.NxObject GetVariable(string name, string option)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
