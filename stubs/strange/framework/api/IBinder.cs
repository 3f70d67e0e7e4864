// Stand-in for StrangeIoC's IBinder (not the library): a marker for objects that hold bindings.
namespace strange.framework.api
{
    public interface IBinder
    {
    }
}
