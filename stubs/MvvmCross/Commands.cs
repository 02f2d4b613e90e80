// Stand-in for MvvmCross.Commands: synchronous and asynchronous commands.
using System.Windows.Input;
using MvvmCross.Binding;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }

    public interface IMvxCommand<in T> : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
        void Cancel();
        bool IsRunning { get; }
    }

    public interface IMvxAsyncCommand<in T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
        void Cancel();
        bool IsRunning { get; }
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Invokes handlers at once on the calling thread through an ordinary strong event, unlike
        /// MvvmCross, whose commands hold handlers weakly and can raise this on the user interface
        /// thread.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public bool CanExecute() => CanExecute(null);

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute();
            }
        }

        public void Execute() => Execute(null);
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand, IMvxCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => CanExecute(Cast(parameter));

        public bool CanExecute() => CanExecute(null);

        public bool CanExecute(T parameter) => _canExecute == null || _canExecute(parameter);

        public void Execute(object parameter) => Execute(Cast(parameter));

        public void Execute() => Execute(null);

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(parameter);
            }
        }

        /// <summary>The parameter as a T, made safe as a binding makes a value (a Java string tag becomes its text).</summary>
        private static T Cast(object parameter) => parameter is T typed ? typed : typeof(T).MakeSafeValue(parameter) is T safe ? safe : default;
    }

    /// <summary>
    /// Runs one execution at a time unless concurrent executions are allowed.
    /// </summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool _allowConcurrentExecutions;
        private int _running;
        private CancellationTokenSource _cancellation;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => _running > 0;

        public void Cancel() => _cancellation?.Cancel();

        protected bool CanRunNow() => _allowConcurrentExecutions || _running == 0;

        protected async Task Run(Func<CancellationToken, Task> body)
        {
            if (!CanRunNow())
            {
                return;
            }

            Interlocked.Increment(ref _running);
            _cancellation ??= new CancellationTokenSource();
            RaiseCanExecuteChanged();
            try
            {
                await body(_cancellation.Token).ConfigureAwait(false);
            }
            finally
            {
                if (Interlocked.Decrement(ref _running) == 0)
                {
                    _cancellation = null;
                }

                RaiseCanExecuteChanged();
            }
        }
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<CancellationToken, Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(_ => execute(), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => CanRunNow() && (_canExecute == null || _canExecute());

        public bool CanExecute() => CanExecute(null);

        public async void Execute(object parameter) => await ExecuteAsync(parameter);

        public void Execute() => Execute(null);

        public Task ExecuteAsync(object parameter = null) => CanExecute(parameter) ? Run(_execute) : Task.CompletedTask;
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>, IMvxAsyncCommand
    {
        private readonly Func<T, CancellationToken, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this((p, _) => execute(p), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => CanExecute(Typed(parameter));

        public bool CanExecute() => CanExecute(null);

        public bool CanExecute(T parameter) => CanRunNow() && (_canExecute == null || _canExecute(parameter));

        public void Execute(object parameter) => Execute(Typed(parameter));

        public void Execute() => Execute(null);

        public async void Execute(T parameter) => await ExecuteAsync(parameter);

        public Task ExecuteAsync(T parameter) => CanExecute(parameter) ? Run(token => _execute(parameter, token)) : Task.CompletedTask;

        public Task ExecuteAsync(object parameter = null) => ExecuteAsync(Typed(parameter));

        /// <summary>The parameter when it is a T, else T's default.</summary>
        private static T Typed(object parameter) => parameter is T typed ? typed : default;
    }
}
