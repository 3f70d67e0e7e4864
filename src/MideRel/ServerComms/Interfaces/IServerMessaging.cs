using System;
using MideRel.ServerComms.GameServerComms;

namespace MideRel.ServerComms.Interfaces
{
    /// <summary>
    /// Typed dispatch of server replies to the listeners registered for their response type.
    /// </summary>
    public interface IServerMessaging
    {
        int ListenersCountByType(Type type);

        void Register<TResponse>(Action<Response<TResponse>> listenerMethod);

        void Unregister<TResponse>(Action<Response<TResponse>> listenerMethod);

        void Raise<TResponse>(Response<TResponse> response);
    }
}
