// Stand-in for DevExpress WPF editors (DevExpress.Xpf.Editors), not the real product: editors that keep their
// edit value, raise the change and validation events and keep the validation error; nothing is drawn.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Editors.Validation;

namespace DevExpress.Xpf.Editors
{
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public EditValueChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    public class ValidationEventArgs : RoutedEventArgs
    {
        public ValidationEventArgs(object value) { Value = value; }
        public object Value { get; }
        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; set; }
    }

    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);

    /// <summary>When the edit value is posted.</summary>
    public enum PostMode { Delayed, Immediate }

    /// <summary>Base editor: an edit value that raises EditValueChanging, EditValueChanged and Validate.</summary>
    public abstract class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged, OnEditValueChanging));

        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
        public PostMode EditValuePostMode { get; set; }
        public InvalidValueBehavior InvalidValueBehavior { get; set; }

        /// <summary>The error of the last validation, null when the value is valid.</summary>
        public BaseValidationError ValidationError { get; private set; }
        public bool HasValidationError => ValidationError != null;

        public event EditValueChangingEventHandler EditValueChanging;
        public event EditValueChangedEventHandler EditValueChanged;
        public event ValidationEventHandler Validate;

        /// <summary>Validates the edit value through <see cref="Validate"/>; returns whether it is valid.</summary>
        public bool DoValidate()
        {
            var e = new ValidationEventArgs(EditValue);
            Validate?.Invoke(this, e);
            ValidationError = e.IsValid ? null : new BaseValidationError(e.ErrorContent);
            return e.IsValid;
        }

        public void ClearError() => ValidationError = null;

        /// <summary>
        /// This runs as the coerce callback, so it also fires when a value is set again unchanged.
        /// The stub's arguments lack the IsCancel flag of DevExpress, so a handler cannot stop the
        /// change.
        /// </summary>
        private static object OnEditValueChanging(DependencyObject d, object value)
        {
            var edit = (BaseEdit)d;
            edit.EditValueChanging?.Invoke(edit, new EditValueChangingEventArgs(edit.EditValue, value));
            return value;
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (BaseEdit)d;
            // Validation runs on every change, before EditValueChanged, whatever EditValuePostMode
            // and InvalidValueBehavior hold. Both are only stored here, while DevExpress uses them
            // to delay posting and to hold the editor on an invalid value.
            edit.DoValidate();
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }
    }

    /// <summary>Editor with a text.</summary>
    public abstract class TextEditBase : BaseEdit
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(TextEditBase));
        /// <summary>
        /// Text is separate from EditValue in this stub, so setting one leaves the other unchanged,
        /// unlike DevExpress text editors, which keep them in step.
        /// </summary>
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }

    public enum GlyphKind { None, Search, Cancel }

    /// <summary>A button of a <see cref="ButtonEdit"/>.</summary>
    public abstract class ButtonInfoBase : FrameworkContentElement
    {
        public Visibility Visibility { get; set; }
    }

    public class ButtonInfo : ButtonInfoBase
    {
        public GlyphKind GlyphKind { get; set; }
        /// <summary>
        /// This stub never raises Click, unlike DevExpress, where clicking the button raises it.
        /// </summary>
        public event RoutedEventHandler Click;
    }

    public class ButtonEdit : TextEditBase
    {
        public ObservableCollection<ButtonInfoBase> Buttons { get; } = new ObservableCollection<ButtonInfoBase>();
        public bool AllowDefaultButton { get; set; } = true;
        public bool ShowEditorButtons { get; set; } = true;
    }

    /// <summary>Numeric editor; <see cref="Value"/> is the edit value as a decimal.</summary>
    public class SpinEdit : ButtonEdit
    {
        public decimal Value { get => Convert.ToDecimal(EditValue ?? 0m); set => EditValue = value; }
        /// <summary>
        /// MinValue is only stored, and Value and EditValue are not clamped to it as they are in
        /// DevExpress.
        /// </summary>
        public decimal? MinValue { get; set; }
        public bool IsFloatValue { get; set; } = true;
        public bool AllowSpinOnMouseWheel { get; set; } = true;
    }

    /// <summary>Color editor; <see cref="Color"/> is the edit value.</summary>
    public class PopupColorEdit : ButtonEdit
    {
        public Color Color { get => EditValue is Color c ? c : default; set => EditValue = value; }
    }

    public class ComboBoxEdit : ButtonEdit
    {
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(nameof(SelectedIndex), typeof(int), typeof(ComboBoxEdit), new FrameworkPropertyMetadata(-1));
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
        /// <summary>
        /// SelectedIndex is not tied to Items or EditValue here, whereas in DevExpress selecting an
        /// item sets the edit value.
        /// </summary>
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public bool IsTextEditable { get; set; } = true;
    }

    public class FontEdit : ComboBoxEdit
    {
        public FontFamily Font { get; set; }
    }

    /// <summary>Check box editor; <see cref="IsChecked"/> is the edit value.</summary>
    public class CheckEdit : BaseEdit
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(CheckEdit));
        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool? IsChecked { get => EditValue as bool?; set => EditValue = value; }
    }
}

namespace DevExpress.Xpf.Editors.Validation
{
    public enum InvalidValueBehavior { WaitForValidValue, AllowLeaveEditor }

    /// <summary>A validation error of an editor.</summary>
    public class BaseValidationError
    {
        public BaseValidationError(object errorContent) { ErrorContent = errorContent; }
        public object ErrorContent { get; }
    }
}
