/*
 * Gives view-model classes property-change notification: derived setters call SetProperty to store
 * a value and notify only when it changes, while RaisePropertyChanged notifies without storing
 * anything.
 */
using System;
using System.Windows;

namespace V5LiteHelper
{
    public abstract class BindableBase : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Equal values, including both null, return false and raise nothing.
            if (object.Equals(field, value))
            {
                return false;
            }

            // Assigning before raising lets handlers read the new value.
            field = value;
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            return true;
        }

        /// <summary>
        /// The property name defaults to the calling member's name.
        /// </summary>
        protected void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            Logging.Instance.Log(Logging.Level.DEBUG, $"[In] RaisePropertyChanged()");

            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

            Logging.Instance.Log(Logging.Level.DEBUG, $"[Out] RaisePropertyChanged()");
        }
    }
}
