using System;

namespace Nortaria.Promises
{
  /// <summary>
  /// Promise without a payload. Succeed and Fail run the matching registered callbacks, and
  /// WhenAnyResult callbacks run on either outcome. Each When method returns a promise, so
  /// registrations can be chained.
  /// </summary>
  public interface IPromise
  {
    /// <summary>
    /// Causes associated promise to succedd and call all 'WhenSuccess' callback actions.
    /// </summary>
    void Succeed();

    /// <summary>
    /// Cause associated promise to fail and call all 'WhenFail' callback actions.
    /// </summary>
    void Fail();

    /// <summary>
    /// Adds a callback action to beexecuted with the promise result when promise succedd.
    /// </summary>
    /// <returns>The <see cref="Nortaria.Promises.IPromis`1"/>.</returns>
    /// <param name="callbackAction">Callback action.</param>
    IPromise WhenSuccess(Action callbackAction);

    /// <summary>
    /// Adds a callback action to beexecuted with the promise result when promise failed.
    /// </summary>
    /// <returns>The <see cref="Nortaria.Promises.IPromis`1"/>.</returns>
    /// <param name="callbackAction">Callback action.</param>
    IPromise WhenFail(Action callbackAction);

    /// <summary>
    /// Adds a callback action to be exectued with the promise result when promise succeed or fail.
    /// </summary>
    /// <returns>The <see cref="Nortaria.Promises.IPromis`1"/>.</returns>
    /// <param name="callbackAction">Callback action.</param>
    IPromise WhenAnyResult(Action callbackAction);	
  }



  /// <summary>
  /// Generic form in which both outcomes carry a T, so Fail passes a T rather than an exception.
  /// Through an IPromise&lt;T&gt; reference, both the Action and the Action&lt;T&gt; overloads can
  /// be called, chosen by the callback's parameter list. An IPromise reference sees only the
  /// parameterless ones.
  /// </summary>
  public interface IPromise<T> : IPromise
  {
    /// <summary>
    /// Causes associated promise to succedd publishing the result and calling all 'WhenSuccess' callback actions.
    /// </summary>
    /// <param name="result">Result.</param>
    void Succeed (T result);

    /// <summary>
    /// Cause associated promise to fail publishing the result and calling all 'WhenFail' callback actions.
    /// </summary>
    /// <param name="result">Result.</param>
    void Fail (T result);

    /// <summary>
    /// Adds a callback action to beexecuted with the promise result when promise succedd.
    /// </summary>
    /// <returns>The <see cref="Nortaria.Promises.IPromis`1"/>.</returns>
    /// <param name="callbackAction">Callback action.</param>
    new IPromise<T> WhenSuccess (Action<T> callbackAction);

    /// <summary>
    /// Adds a callback action to beexecuted with the promise result when promise failed.
    /// </summary>
    /// <returns>The <see cref="Nortaria.Promises.IPromis`1"/>.</returns>
    /// <param name="callbackAction">Callback action.</param>
    new IPromise<T> WhenFail (Action<T> callbackAction);

    /// <summary>
    /// Adds a callback action to be exectued with the promise result when promise succeed or fail.
    /// </summary>
    /// <returns>The <see cref="Nortaria.Promises.IPromis`1"/>.</returns>
    /// <param name="callbackAction">Callback action.</param>
    new IPromise<T> WhenAnyResult (Action<T> callbackAction);
  }
}
