using System;
using System.Windows.Input;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        /// <summary>
        /// Holds the last parameter passed to CanExecute or Execute, shared by every caller of this
        /// command.
        /// </summary>
        public object CmdParams { get; set; }
        
        #region Constructors

        /// <summary>
        /// A null canExecute makes the command always executable.
        /// </summary>
        public RelayCommand(Action<object> execute) : this(execute, null) {}

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion
 
        #region ICommand Members

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // ugly but quick.  Needed because execute callback needs the parameter,
            // but since CanExecute takes in the parameter too, setting it is safe-ish.
            CmdParams = parameter;
            
            return _canExecute == null || _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // CommandManager.RequerySuggested holds handlers weakly, so subscribers must keep
            // their own reference to the handler.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // ugly but quick.  Needed because execute callback needs the parameter,
            // but since CanExecute takes in the parameter too, setting it is safe-ish.
            CmdParams = parameter;
            
            _execute(parameter);
        }
        #endregion
    }
}
