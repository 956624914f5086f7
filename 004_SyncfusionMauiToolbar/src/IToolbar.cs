#nullable disable

using System.Collections.ObjectModel;

namespace Syncfusion.Maui.Toolbar
{
    internal interface IToolbar
    {
        /// <summary>
        /// Gets the value of toolbar orientation.
        /// </summary>
        ToolbarOrientation Orientation { get; }

        /// <summary>
        /// Gets the value of ToolTipSettings.
        /// </summary>
        ToolbarToolTipSettings ToolTipSettings { get; }

        /// <summary>
        /// Gets the value of ItemSpacing.
        /// </summary>
        double ItemSpacing { get; }

        /// <summary>
        /// Gets the value of DefaultPadding.
        /// </summary>
        double DefaultPadding { get; }

        /// <summary>
        /// Gets the value of ToolbarItems.
        /// </summary>
        IList<BaseToolbarItem> ToolbarItems { get; }

        /// <summary>
        /// Gets the value of SelectedItems.
        /// </summary>
        List<SfToolbarItem> SelectedItems { get; }

        /// <summary>
        /// Gets the start items of Toolbar.
        /// </summary>
        ObservableCollection<BaseToolbarItem> LeadingItems { get; set; }

        /// <summary>
        /// Gets the end items of Toolbar.
        /// </summary>
        ObservableCollection<BaseToolbarItem> TrailingItems { get; set; }

        /// <summary>
        /// Gets the center items of Toolbar;
        /// </summary>
        ObservableCollection<BaseToolbarItem> CenterItems { get; set; }

        /// <summary>
        /// Gets the more items to be displayed in more button item.
        /// </summary>
        List<BaseToolbarItem> MoreItems { get; }

        /// <summary>
        /// Gets the instance of InteractiveScrollView.
        /// </summary>
        Core.Internals.SfInteractiveScrollView ScrollView { get; }

        /// <summary>
        /// Gets the selection mode for the toolbar.
        /// </summary>
        ToolbarSelectionMode SelectionMode { get; }

        /// <summary>
        /// Gets the value of SfToolbarLayout.
        /// </summary>
        SfToolbarLayout ToolbarLayout { get; }

        /// <summary>
        /// Gets the value of IsRTL.
        /// </summary>
        bool IsRTL { get; }

        /// <summary>
        /// Invokes Tap event.
        /// </summary>
        /// <param name="currentItem">Current Tapped item.</param>
        /// <param name="prevItem">Previous Selected item.</param>
        void InvokeTappedEvent(SfToolbarItem currentItem, SfToolbarItem prevItem);

        /// <summary>
        /// Invokes Touch event.
        /// </summary>
        /// <param name="sender">Current Action Item.</param>
        /// <param name="actionType">ActionType.</param>
        void InvokeTouchEvent(SfToolbarItem sender, ToolbarItemPointerActions actionType);

        /// <summary>
        /// Invokes LongPress event.
        /// </summary>
        /// <param name="sender">Current item.</param>
        void InvokeLongPressEvent(SfToolbarItem sender);

        /// <summary>
        /// Invokes SelectionChanged event.
        /// </summary>
        /// <param name="addedItems">Added items.</param>
        /// <param name="removedItems">Removed items.</param>
        void InvokeSelectionChangedEvent(List<SfToolbarItem> addedItems, List<SfToolbarItem> removedItems);

        /// <summary>
        /// Returns boolean whether Tapped command should be initiated or not based on the IsEnabled and Command implementation.
        /// </summary>
        /// <returns></returns>
        bool CanRaiseTapCommand();

        /// <summary>
        /// Returns boolean whether Touch command should be initiated or not based on the IsEnabled and Command implementation.
        /// </summary>
        /// <returns></returns>
        bool CanRaiseTouchCommand();

        /// <summary>
        /// Returns boolean whether LongPress command should be initiated or not based on the IsEnabled and Command implementation.
        /// </summary>
        /// <returns></returns>
        bool CanRaiseLongPressCommand();

        /// <summary>
        /// Returns boolean whether MoreItemChange command should be initiated or not based on the Command implementation.
        /// </summary>
        /// <returns></returns>
        bool CanRaiseMoreItemChangeCommand();

        /// <summary>
        /// Returns boolean whether MoreItemTap command should be initiated or not based on the Command implementation.
        /// </summary>
        /// <returns></returns>
        bool CanRaiseMoreItemTapCommand();

        /// <summary>
        /// Returns boolean whether SelectionChanged command should be initiated or not based on the Command implementation.
        /// </summary>
        /// <returns></returns>
        bool CanRaiseSelectionChangedCommand();

        /// <summary>
        /// Executes Tap command.
        /// </summary>
        /// <param name="parameter">Specifies the parameter.</param>
        void TriggerTapCommand(ToolbarTappedEventArgs parameter);

        /// <summary>
        /// Executes Touch command.
        /// </summary>
        /// <param name="parameter">Specifies the parameter.</param>
        void TriggerTouchCommand(ToolbarItemTouchInteractionEventArgs parameter);

        /// <summary>
        /// Executes LongPress command.
        /// </summary>
        /// <param name="parameter">Specifies the parameter.</param>
        void TriggerLongPressCommand(ToolbarItemLongPressedEventArgs parameter);

        /// <summary>
        /// Executes MoreItemChanged command.
        /// </summary>
        /// <param name="parameter">Specifies the parameter.</param>
        void TriggerMoreItemChangedCommand(ToolbarMoreItemsChangedEventArgs parameter);

        /// <summary>
        /// Executes MoreItemTapped command.
        /// </summary>
        /// <param name="parameter">Specifies the parameter.</param>
        void TriggerMoreItemTappedCommand(ToolbarMoreButtonTappedEventArgs parameter);

        /// <summary>
        /// Executes SelectionChanged command.
        /// </summary>
        /// <param name="parameter">Specifies the parameter.</param>
        void TriggerSelectionChangedCommand(ToolbarSelectionChangedEventArgs parameter);

        /// <summary>
        /// Performs hide operation of more item popup.
        /// </summary>
        void HideMoreItemPopup();

        /// <summary>
        /// Executes when a more item Enter key is pressed.
        /// </summary>
        void MoreButtonOnEnterClick();

        /// <summary>
        /// Executes when a forward Enter key is pressed.
        /// </summary>
        void ForwardButtonOnEnterClick();

        /// <summary>
        /// Executes when a backward Enter key is pressed.
        /// </summary>
        void BackwardButtonOnEnterClick();

        /// <summary>
        /// Executes when a overlay Enter key is pressed.
        /// </summary>
        void OverlayButtonOnEnterClick();

        /// <summary>
        /// Get the previous selected item.
        /// </summary>
        SfToolbarItem? GetPreviousSelectedItem();

        /// <summary>
        /// Update the previous selected item.
        /// </summary>
        void UpdatePreviousSelectedItem(SfToolbarItem? previousSelectedItem);

        /// <summary>
        /// Update the more item in the view.
        /// </summary>
        void UpdateMoreItemView(SfToolbarItem? previousSelectedItem, SfToolbarItem? currentSelectedItem);
    }
}
