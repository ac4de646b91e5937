// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.ComponentGui;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>
    /// View model of a dialog shown in a <typeparamref name="T"/>: title, help context, and the OK, Cancel and Help
    /// buttons as commands that call the overridable hooks.
    /// </summary>
    public abstract class BaseViewModel<T> : INotifyPropertyChanged where T : BaseView, new()
    {
        private bool closed;

        protected BaseViewModel()
        {
            OkCommand = new RelayCommand(_ => OnOkButtonClicked(), _ => CanHitOkButton());
            CancelCommand = new RelayCommand(_ => { OnCancelButtonClicked(); CloseDialog(); });
            HelpCommand = new RelayCommand(_ => OnHelpButtonClicked(), _ => CanHitHelpButton());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual string DialogTitle => string.Empty;
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int ContextId { get; set; }

        /// <summary>The shown dialog window, null before <see cref="ShowDialog"/>.</summary>
        public T Dialog { get; private set; }

        /// <summary>True after OK, false after Cancel.</summary>
        public bool? DialogResult { get; private set; }

        public ICommand OkCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand HelpCommand { get; }

        /// <summary>
        /// Creates the dialog window, gives it this view model (as its data context, and in its <c>ViewModel</c>
        /// property where the view has one), lets <see cref="BeforeOpeningDialog"/> adjust it and shows it modally.
        /// </summary>
        public bool? ShowDialog()
        {
            Dialog = new T { DataContext = this, Title = DialogTitle };
            var viewModelProperty = typeof(T).GetProperty("ViewModel");
            if (viewModelProperty != null && viewModelProperty.PropertyType.IsInstanceOfType(this))
            {
                viewModelProperty.SetValue(Dialog, this);
            }

            Dialog.Closed += (s, e) => closed = true;
            BeforeOpeningDialog();
            Dialog.ShowDialog();
            return DialogResult;
        }

        public virtual void BeforeOpeningDialog() { }

        protected virtual bool CanHitOkButton() => true;
        protected virtual bool CanHitHelpButton() => false;

        protected virtual void OnOkButtonClicked()
        {
            DialogResult = true;
            CloseDialog();
        }

        protected virtual void OnCancelButtonClicked() => DialogResult = false;
        protected virtual void OnHelpButtonClicked() { }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> property) =>
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);

        private void CloseDialog()
        {
            if (Dialog != null && !closed)
            {
                Dialog.Close();
            }
        }
    }
}
