/*
 * Adapts a delegate to WPF's ICommand: Execute passes the parameter straight to it, CanExecute
 * always returns true, and CanExecuteChanged drops every subscriber.
 */
using System;
using System.Windows.Input;

namespace V5LiteHelper
{
    /// <summary>
    /// 渡された処理を実行するコマンド(常に実行可能)
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private Action<object> m_execute;

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public DelegateCommand(Action<object> execute)
        {
            m_execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            m_execute(parameter);
        }
    }
}
