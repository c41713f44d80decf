/*
 * Adapts delegates to WPF's ICommand. Execute runs the stored Action<object>, and CanExecute asks
 * the optional predicate. The parameterless constructor and the string constructor wrap their
 * actions as Action<object>. CanExecuteChanged forwards handlers to
 * CommandManager.RequerySuggested, so WPF re-evaluates CanExecute on its own requery triggers.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Naver_AD_Click
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other objects by invoking delegates. The default return value for the CanExecute method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Constructors

        public RelayCommand(Action<object> execute) : this(execute, null) { }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null execute throws here, so a command built through this constructor always has a
            // delegate to call.
            if (execute == null) throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        public RelayCommand(Action addNewKey)
        {
            this.addNewKey = addNewKey;
            _execute = parameters => addNewKey();
        }

        public RelayCommand(Action<string> displayMessage)
        {
            this.displayMessage = displayMessage;
            // The parameter is cast with "as", so a non-string parameter passes null, e.g.
            // Execute(5) calls displayMessage(null).
            _execute = parameters => displayMessage(parameters as string);
        }

        #endregion

        #region ICommand Members
        [DebuggerStepThrough]
        public bool CanExecute(object parameters)
        {
            // Without a predicate the command is always executable.
            return (_canExecute == null) || _canExecute(parameters);
        }

        public event EventHandler CanExecuteChanged
        {
            // No list of handlers is kept here; subscribers attach directly to the static
            // RequerySuggested event.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameters)
        {
            _execute(parameters);
        }

        #endregion

        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        Action addNewKey;

        Action<string> displayMessage;
    }
}
