// Stand-in for the Nextage controller's API types (NxApi), outside code that no registry serves: the
// members the provider calls, as interfaces that the client reaches through remoting proxies.
namespace NxApi
{
    public interface RootNxController
    {
        NxController GetNxController(string name, string id);
    }

    public interface NxObject
    {
        string Name { get; }

        object Execute(string command, object data);

        string[] GetVariableNames(string option);

        NxObject GetVariable(string name, string option);
    }

    public interface NxController
    {
        object Execute(string command, object data);

        string[] GetNxObjectNames(string kind);

        string[] GetVariableNames(string option);

        NxObject GetNxObject(string kind, string name);

        NxObject GetVariable(string name, string option);
    }
}
