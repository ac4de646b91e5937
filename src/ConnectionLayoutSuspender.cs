using System;
using System.Collections.Generic;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Defines a disposable object that suspends the connection layout completely while a using-block is active.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// In the following example, the <see cref="ConnectionLayoutSuspender"/> instance is used to suspend layout within a using-block.
    /// </para>
    /// <para>
    /// Example:
    /// </para>
    /// <code><![CDATA[
    ///     // Suspend connection layout while moving blocks in diagram.
    ///     using (new ConnectionLayoutSuspender(node))
    ///     {
	///     }
    /// ]]></code>
    /// </remarks>
    /// 
    /// <remarks>Internal class.</remarks>
    internal class ConnectionLayoutSuspender : IDisposable
    {
        private IDiagramBaseNodeViewModel                           suspendedNodeViewModel;
        /// <summary>
        /// Shared by all instances, this holds a nesting count per view model. An entry exists only
        /// while its count is above zero.
        /// </summary>
        private static Dictionary<IDiagramBaseNodeViewModel, int>   suspendedSwcs = new();


        internal static bool ConnectionRelayoutSuspended(IDiagramBaseNodeViewModel suspendedViewModel)
        {
            // A missing key means no suspension is active.
            return suspendedSwcs.TryGetValue(suspendedViewModel, out int c) && c > 0;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConnectionLayoutSuspender(IDiagramBaseNodeViewModel suspendedNodeViewModel)
        {
            this.suspendedNodeViewModel = suspendedNodeViewModel;
            AddItem(this.suspendedNodeViewModel);
        }

        /// <summary>
        /// Ends the suspension and notifies the model.
        /// </summary>
        public void Dispose()
        {
            RemoveItem(suspendedNodeViewModel);
            // This fires on every Dispose, even when an outer suspender still holds the view
            // model, e.g. when the count drops from 2 to 1.
            FireUpdateEvent(suspendedNodeViewModel);
        }

        private static void AddItem(IDiagramBaseNodeViewModel viewModel)
        {
            if (!suspendedSwcs.ContainsKey(viewModel))
            {
                suspendedSwcs[viewModel] = 0;
            } 
            suspendedSwcs[viewModel]++;
        }

        private static void RemoveItem(IDiagramBaseNodeViewModel viewModel)
        {
            // Each instance must be disposed exactly once. After the entry is removed at zero,
            // another decrement throws KeyNotFoundException.
            suspendedSwcs[viewModel]--;
            if (suspendedSwcs[viewModel] == 0)
            {
                suspendedSwcs.Remove(viewModel);
            }
        }

        private static void FireUpdateEvent(IDiagramBaseNodeViewModel viewModel)
        {
            var model = viewModel.AbstractDiagramModel;
            // The model must implement IDiagramModel, or the cast throws InvalidCastException.
            ModelChangedEventArgs mce = new()
            {
                Model = (IDiagramModel)model,
                Change = ModelChange.EnabilityChanged,
                Data = viewModel,
            };
            model.RaiseChanged(mce);
        }
    }
}
