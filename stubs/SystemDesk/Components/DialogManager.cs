// Stand-in for the SystemDesk host framework (the dialog manager), not the real one. A dialog view model's own
// dialog is shown; the host's own dialogs (selection, files, element properties) have no user to ask here and end
// as if the user cancelled them, unless the host (a test or the example, playing the user) answers through
// UserAnswer. Queries for model elements search the active project for real.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

namespace torneTec.SystemDesk.Core
{
    public interface IDialogManager
    {
        bool? ShowDialog(object viewModelOrElement, object contextObject = null, object parameter = null);

        SelectionDialogResult ShowSelectionDialog(SelectionDialogConfiguration configuration);

        SelectionDialogResult ShowSelectionDialog(object viewModel, SelectionDialogConfiguration configuration);

        SaveFileDialogResult ShowSaveFileDialog(PersistentFileDialogCategories category, SaveFileDialogConfiguration configuration, object owner = null);

        OpenFileDialogResult ShowOpenFileDialog(PersistentFileDialogCategories category, OpenFileDialogConfiguration configuration);

        IEnumerable<T> QueryElements<T>();
    }

    public class DialogManager : IDialogManager
    {
        /// <summary>The user's answer to a dialog: what the dialog was shown for, and the answer (a bool, a file
        /// name or the selected elements); null cancels.</summary>
        public Func<object, object> UserAnswer { get; set; }

        /// <summary>
        /// Shows the dialog of a dialog view model (its own <c>ShowDialog</c>), as the host does; an element's property
        /// dialog is not here, so that ends as cancelled. A test that set <see cref="UserAnswer"/> answers instead.
        /// </summary>
        public bool? ShowDialog(object viewModelOrElement, object contextObject = null, object parameter = null)
        {
            if (UserAnswer != null)
            {
                return UserAnswer(viewModelOrElement) as bool? ?? false;
            }

            var showDialog = viewModelOrElement?.GetType().GetMethod("ShowDialog", Type.EmptyTypes);
            return showDialog != null ? (bool?)showDialog.Invoke(viewModelOrElement, null) : false;
        }

        public SelectionDialogResult ShowSelectionDialog(SelectionDialogConfiguration configuration) => ShowSelectionDialog(null, configuration);

        public SelectionDialogResult ShowSelectionDialog(object viewModel, SelectionDialogConfiguration configuration)
        {
            (viewModel as DomainDialogs.EntityFoundation.Dialogs.SelectionDialog.CustomSelectionViewModel)?.BuildTree(configuration.RootElement as IBaseElement);
            return UserAnswer?.Invoke(viewModel ?? configuration) is IEnumerable<object> selected
                ? new SelectionDialogResult(true, selected)
                : new SelectionDialogResult(false, null);
        }

        public SaveFileDialogResult ShowSaveFileDialog(PersistentFileDialogCategories category, SaveFileDialogConfiguration configuration, object owner = null) =>
            UserAnswer?.Invoke(configuration) is string fileName ? new SaveFileDialogResult(true, fileName) : new SaveFileDialogResult(false, null);

        public OpenFileDialogResult ShowOpenFileDialog(PersistentFileDialogCategories category, OpenFileDialogConfiguration configuration) =>
            UserAnswer?.Invoke(configuration) is string fileName ? new OpenFileDialogResult(true, fileName) : new OpenFileDialogResult(false, null);

        /// <summary>All elements of the active project of the given kind.</summary>
        public IEnumerable<T> QueryElements<T>() => Descendants(ProjectManagerComponentAccess.ProjectManager.ActiveProject as BaseElement).OfType<T>();

        private static IEnumerable<object> Descendants(BaseElement element) =>
            element == null ? Enumerable.Empty<object>() : element.Children.SelectMany(c => new[] { c }.Concat(Descendants(c as BaseElement)));
    }

    public static class DialogManagerComponentAccess
    {
        public static IDialogManager DialogManager { get; set; } = new DialogManager();
    }
}
