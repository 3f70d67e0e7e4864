// Stand-in for StrangeIoC's Command (not the library): Execute; Retain keeps it running until Release or Fail; Fail or Cancel stops a sequence.
using System;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace strange.extensions.command.impl
{
    public class Command : ICommand
    {
        private Action<bool> _onDone;
        private bool _executing;
        private bool _failed;
        private bool _finished;

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public bool retain { get; private set; }

        public bool cancelled { get; private set; }

        public virtual void Execute()
        {
        }

        public virtual void Retain()
        {
            retain = true;
        }

        public virtual void Release()
        {
            retain = false;
            if (!_executing)
            {
                Finish();
            }
        }

        public virtual void Fail()
        {
            _failed = true;
            retain = false;
            if (!_executing)
            {
                Finish();
            }
        }

        public virtual void Cancel()
        {
            cancelled = true;
        }

        // onDone gets true when the command failed or was cancelled.
        internal void Run(Action<bool> onDone)
        {
            _onDone = onDone;
            _executing = true;
            try
            {
                Execute();
            }
            catch
            {
                _finished = true;
                throw;
            }
            finally
            {
                _executing = false;
            }
            if (!retain)
            {
                Finish();
            }
        }

        private void Finish()
        {
            if (_finished || _onDone == null)
            {
                return;
            }
            _finished = true;
            _onDone(_failed || cancelled);
        }
    }
}
