/*
 * Adds a typed result to the base promise. Succeed and Fail store the value before settling the
 * base promise. Each typed callback is wrapped in a base callback that reads Result when it runs.
 */
namespace Nortaria {
    namespace Promises {

        public class Promise<T> : Promise, IPromise<T>{
			public Promise ():base(){
			}
			/// <summary>
			/// Both Succeed and Fail set this, so it may hold either a success value or a failure
			/// value.
			/// </summary>
			public T Result { get; private set; }

			public void Succeed(T result){
				this.Result = result;
				base.Succeed ();
			}
			public void Fail(T result){
				this.Result = result;
				base.Fail ();
			}

			/// <summary>
			/// Result is read when the callback fires, not when it is registered. The method
			/// returns this so that calls can be chained.
			/// </summary>
			public IPromise<T> WhenSuccess(System.Action<T> callbackAction){
				base.WhenSuccess (delegate {
					callbackAction(this.Result);
				});
				return this;
			}

			public IPromise<T> WhenFail(System.Action<T> callbackAction){
				base.WhenFail (delegate {
					callbackAction(this.Result);
				});
				return this;
			}

			public IPromise<T> WhenAnyResult(System.Action<T> callbackAction){
				base.WhenAnyResult (delegate {
					callbackAction(this.Result);
				});
				return this;
			}
        }
    }
}
