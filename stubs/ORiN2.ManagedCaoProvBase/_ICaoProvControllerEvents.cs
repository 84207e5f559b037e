// Stand-in for the CAO provider type library's interop (CAOPROVLib), which ships with the ORiN2 SDK:
// the controller's event interface, named only in [ComSourceInterfaces].
namespace CAOPROVLib
{
    public interface _ICaoProvControllerEvents
    {
    }
}
