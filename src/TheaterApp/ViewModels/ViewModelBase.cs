using CommunityToolkit.Mvvm.ComponentModel;
using System.Runtime.CompilerServices;
using TheaterApp.Core.Services;


namespace TheaterApp.ViewModels;

public partial class ViewModelBase : ObservableValidator, IViewModel
{
    /// <summary>
    /// Screen models receive the shared data store here; subclasses may replace it through the
    /// protected setter.
    /// </summary>
    public ViewModelBase(IDataStore dataStore) => DataStore = dataStore;

    /// <summary>
    /// Gets the <see cref="IDataStore" /> instance to use in this application.
    /// </summary>
    public IDataStore DataStore { get; protected set; }

    /// <summary>
    /// View is not in a busy state.
    /// </summary>
    public bool IsNotBusy => !IsBusy;

    /// <summary>
    /// Changing IsBusy also raises PropertyChanged for IsNotBusy, so bindings to either flag stay
    /// in step.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsNotBusy))]
    bool isBusy;

    [ObservableProperty]
    string title = string.Empty;

    /// <summary>
    /// Tasks that are typically executed async after a ViewModel has been created
    /// </summary>
    /// <param name="parameters">IDictionary of parameters. Use APIs from IDictionary<> to pass and get values</param>
    /// <returns>Task</returns>
    public virtual Task InitializeAsync(IDictionary<string, object> parameters) => Task.FromResult(0);

    /// <summary>
    /// Sets the property. This methods bypasses validation when setting the properties
    /// </summary>
    /// <typeparam name="T">T Type of field.</typeparam>
    /// <param name="field">Field.</param>
    /// <param name="value">Value.</param>
    /// <param name="propertyName">Name of property.</param>
    /// <param name="onChanging">Action on property changing.</param>
    /// <param name="onChanged">Action on property changed.</param>
    /// <param name="validateValue">True if validate the value</param>
    /// <returns>True if successful.</returns>
    protected virtual bool SetProperty<T>(ref T field, T value,
        [CallerMemberName] string? propertyName = default!,
        Action? onChanging = null,
        Action? onChanged = null,
        Func<T, T, bool>? validateValue = null)
    {
        // An equal value returns false and raises no callbacks or change events.
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;

        // validateValue gets the old value, then the new one, and returns false to veto the
        // change.
        if (validateValue is not null && !validateValue(field, value))
            return false;

        // The order is onChanging, the write, onChanged, then PropertyChanged. ObservableValidator
        // validation is never run here.
        onChanging?.Invoke();
        field = value;
        onChanged?.Invoke();

        OnPropertyChanged(propertyName);

        return true;
    }
}
