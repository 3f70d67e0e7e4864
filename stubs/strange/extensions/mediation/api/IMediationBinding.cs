// Stand-in for StrangeIoC's IMediationBinding (not the library): the mediator types of one view type.
using System;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinding
    {
        IMediationBinding To<T>();

        IMediationBinding To(Type mediatorType);
    }
}
