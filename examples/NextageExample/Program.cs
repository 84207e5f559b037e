// The ORiN2 host's part, and no more: what the CAO engine does with the provider when a client program
// drives the Nextage controller. Start the stand-in controller first (see README).
using System;
using System.Linq;
using CaoProv.LanroNor.Nextage;
using ORiN2.ManagedCaoProvBase;

namespace NextageExample
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            CaoManagedProvController controller = new CaoManagedProvController();
            controller.Connect("Nextage", args.Length > 0 ? args[0] : "Server=127.0.0.1:2809");
            Print("RobotNames", controller.get_RobotNames(""));
            Print("ExtensionNames", controller.get_ExtensionNames(""));
            Print("VariableNames", controller.get_VariableNames(""));

            CaoManagedProvRobotBase robot = controller.AddRobot("RightArm", "");
            Print("RightArm Execute", robot.Execute("GetPose", "tool"));

            CaoManagedProvVariableBase speed = controller.AddVariable("Speed", "");
            Print("Speed", speed.Value);
            speed.Value = 80;
            Print("Speed after write", speed.Value);

            // One variable object names two controller variables separated by a space, and its
            // Value reads and writes both together as an array in that order.
            CaoManagedProvVariableBase both = controller.AddVariable("Speed Pose@CS", "");
            Print("Speed Pose@CS", both.Value);
            // The write gives one item per name: the speed, then the three pose numbers. The tests
            // expect a different item count to throw InvalidOperationException.
            both.Value = new object[] { 90, new object[] { 1.0, 2.0, 3.0 } };
            Print("Speed Pose@CS after write", both.Value);

            CaoManagedProvExtensionBase vision = controller.AddExtension("Vision", "");
            Print("Vision Execute", vision.Execute("Capture", "camera0"));

            // The tests expect get_TaskNames to throw InvalidOperationException until a task
            // object has been added.
            CaoManagedProvTaskBase task = controller.AddTask("Task", "");
            Print("TaskNames", controller.get_TaskNames(""));
            Print("Task Execute", task.Execute("Start", "Pick"));

            // In the tests, @VERSION reads as the provider assembly's major.minor.build version
            // and @MAKER_NAME as the maker name, and writing @VERSION throws
            // NotImplementedException.
            Print("@VERSION", controller.AddVariable("@VERSION", "").Value);
            Print("@MAKER_NAME", controller.AddVariable("@MAKER_NAME", "").Value);

            controller.Disconnect();
        }

        private static void Print(string label, object value)
        {
            Console.WriteLine(label + ": " + Format(value));
        }

        private static string Format(object value)
        {
            object[] items = value as object[];
            // Nested arrays print recursively, so { 90, { 1.0, 2.0, 3.0 } } becomes [90, [1, 2,
            // 3]]; every other value goes through Convert.ToString.
            return items == null ? Convert.ToString(value) : "[" + string.Join(", ", items.Select(Format)) + "]";
        }
    }
}
