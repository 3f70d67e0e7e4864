// Stand-in for StrangeIoC's ICommand (not the library): a unit of work run by the command binder.
namespace strange.extensions.command.api
{
    public interface ICommand
    {
        bool retain { get; }

        bool cancelled { get; }

        void Execute();

        void Retain();

        void Release();

        void Fail();

        void Cancel();
    }
}
