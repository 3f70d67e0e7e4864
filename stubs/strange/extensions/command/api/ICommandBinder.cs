// Stand-in for StrangeIoC's ICommandBinder (not the library): binds triggers (here signal types) to commands.
namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        ICommandBinding Bind<T>();

        ICommandBinding Bind(object key);

        void Unbind(object key);

        void UnbindAll();
    }
}
