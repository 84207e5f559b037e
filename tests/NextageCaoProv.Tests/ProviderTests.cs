using System;
using System.Runtime.Remoting.Channels;
using CaoProv.LanroNor.Nextage;
using ORiN2.ManagedCaoProvBase;
using Xunit;

namespace NextageCaoProv.Tests
{
    /// <summary>
    /// The provider's features as the CAO engine calls them, against the stand-in controller.
    /// Each test connects to a controller of its own id.
    /// </summary>
    public class ProviderTests : IClassFixture<ControllerFixture>, IDisposable
    {
        private readonly string _id = Guid.NewGuid().ToString("N");
        private readonly CaoManagedProvController _controller = new CaoManagedProvController();
        private readonly ControllerFixture _fixture;

        public ProviderTests(ControllerFixture fixture)
        {
            _fixture = fixture;
            _controller.Connect("Nextage", "Server=127.0.0.1:" + fixture.Port + ",Id=" + _id);
        }

        public void Dispose()
        {
            _controller.Disconnect();
        }

        [Fact]
        public void ExecuteReachesTheControllerOfTheId()
        {
            Assert.Equal(new object[] { _id, "GetStatus", 7 }, (object[])_controller.Execute("GetStatus", 7));
        }

        [Fact]
        public void DisconnectUnregistersTheChannel()
        {
            CaoManagedProvController other = new CaoManagedProvController();
            other.Connect("Nextage", "Server=127.0.0.1:" + _fixture.Port + ",Id=other");
            // Disconnecting the first of two connections must leave the shared IIOPChannel
            // registered for the other connection; only the last Disconnect removes it, as the
            // final assertion checks.
            _controller.Disconnect();
            Assert.Equal(new object[] { "other", "GetStatus", 1 }, (object[])other.Execute("GetStatus", 1));
            Assert.Contains(ChannelServices.RegisteredChannels, c => c.ChannelName == "IIOPChannel");
            other.Disconnect();
            Assert.DoesNotContain(ChannelServices.RegisteredChannels, c => c.ChannelName == "IIOPChannel");
        }

        [Fact]
        public void RobotExecuteReachesTheRobot()
        {
            Assert.Equal(new[] { "LeftArm", "RightArm" }, (string[])_controller.get_RobotNames(""));
            CaoManagedProvRobotBase robot = _controller.AddRobot("RightArm", "");
            Assert.Equal(new object[] { "RightArm", "Move", "P1" }, (object[])robot.Execute("Move", "P1"));
        }

        [Fact]
        public void TaskNamesNeedAddTask()
        {
            Assert.Throws<InvalidOperationException>(() => _controller.get_TaskNames(""));
            _controller.AddTask("Task", "");
            Assert.Equal(new[] { "Pick", "Place" }, (string[])_controller.get_TaskNames(""));
        }

        [Fact]
        public void OnlyTheVisionExtensionIsSupported()
        {
            Assert.Equal(new[] { "Vision" }, (string[])_controller.get_ExtensionNames(""));
            CaoManagedProvExtensionBase vision = _controller.AddExtension("Vision", "");
            Assert.Equal(new object[] { "Vision", "Capture", 1 }, (object[])vision.Execute("Capture", 1));
            // The provider is expected to refuse any extension name other than Vision with
            // NotImplementedException.
            Assert.Throws<NotImplementedException>(() => _controller.AddExtension("Camera", ""));
        }

        [Fact]
        public void VariablesAreWrittenAndReadBack()
        {
            Assert.Equal(new[] { "Speed", "Pose@CS" }, (string[])_controller.get_VariableNames(""));
            CaoManagedProvVariableBase speed = _controller.AddVariable("Speed", "");
            speed.Value = 80;
            Assert.Equal(80, speed.Value);

            CaoManagedProvVariableBase both = _controller.AddVariable("Speed Pose@CS", "");
            object[] pose = new object[] { 1.0, 2.0, 3.0 };
            // A combined write takes one item per name, in the order of the names. The wrong
            // count, here one item for two names, must throw InvalidOperationException.
            both.Value = new object[] { 90, pose };
            // xUnit compares the arrays item by item, nested ones too, so the pose read back need
            // only hold equal numbers, not be the same array.
            Assert.Equal(new object[] { 90, pose }, (object[])both.Value);
            Assert.Throws<InvalidOperationException>(() => both.Value = new object[] { 90 });
        }

        [Fact]
        public void SystemVariablesAnswerTheProviderAndAreReadOnly()
        {
            Version version = typeof(CaoManagedProvController).Assembly.GetName().Version;
            CaoManagedProvVariableBase versionVariable = _controller.AddVariable("@VERSION", "");
            Assert.Equal(version.Major + "." + version.Minor + "." + version.Build, versionVariable.Value);
            Assert.Equal("LanroNor", _controller.AddVariable("@MAKER_NAME", "").Value);
            // System variables are read-only: writing one throws NotImplementedException.
            Assert.Throws<NotImplementedException>(() => versionVariable.Value = "2.0.0");
        }
    }
}
