// Stand-in for the Apex MVVM library (Apex.MVVM), which no package registry serves.
// Only the members the application calls: ViewModel with GetValue/SetValue over
// NotifyingProperty, and Command as an ICommand.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace Apex.MVVM
{
    /// <summary>Describes a view-model property: its name and default value.</summary>
    public class NotifyingProperty
    {
        public NotifyingProperty(string name, Type type, object defaultValue)
        {
            Name = name;
            DefaultValue = defaultValue;
        }

        public string Name { get; private set; }
        public object DefaultValue { get; private set; }
    }

    /// <summary>Holds the values of its NotifyingProperty fields and raises PropertyChanged when one changes.</summary>
    public class ViewModel : INotifyPropertyChanged
    {
        private readonly Dictionary<NotifyingProperty, object> values = new Dictionary<NotifyingProperty, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public object GetValue(NotifyingProperty property)
        {
            object value;
            return values.TryGetValue(property, out value) ? value : property.DefaultValue;
        }

        public void SetValue(NotifyingProperty property, object value)
        {
            object old = GetValue(property);
            values[property] = value;
            if (!Equals(old, value))
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property.Name));
        }
    }

    /// <summary>An ICommand that runs an action while it is allowed to execute.</summary>
    public class Command : ICommand
    {
        private readonly Action action;
        private bool canExecute;

        public Command(Action action, bool canExecute)
        {
            this.action = action;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute;
        }

        public void Execute(object parameter)
        {
            if (canExecute) action();
        }
    }
}
