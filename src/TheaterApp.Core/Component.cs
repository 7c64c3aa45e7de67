/*
 * Blazor base component that also raises INotifyPropertyChanged. Derived properties route their
 * setters through SetProperty, which skips unchanged or rejected values. For accepted values it
 * runs the hooks around the assignment and then fires PropertyChanged with the caller's property
 * name.
 */
using Microsoft.AspNetCore.Components;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TheaterApp.Core;

public class Component : ComponentBase, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
    }

    protected virtual bool SetProperty<T>(
        ref T field,
        T value,
        [CallerMemberName] string propertyName = "",
        Action onChanging = null,
        Action onChanged = null,
        Func<T, T, bool> validateValue = null)
    {
        // Equal values return false and raise nothing, so repeated sets cause no extra
        // notifications.
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        // validateValue receives the old value, then the new one. Returning false keeps the old
        // value.
        if (validateValue != null && !validateValue(field, value))
        {
            return false;
        }

        // onChanging sees the old field value and onChanged sees the new one. PropertyChanged
        // fires last.
        onChanging?.Invoke();
        field = value;
        onChanged?.Invoke();
        OnPropertyChanged(propertyName);

        return true;
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
