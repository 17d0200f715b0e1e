/*
 * Fills Items page by page: LoadMore fetches the next page, Refresh fetches page 1 again and
 * replaces the items, and Clear resets. Each fetch calls the abstract GetItems through
 * ExecuteAsync with 20 items per page, and a shorter page marks the end so LoadMore stops.
 * IsLoading and IsRefreshing gate the CanExecute of all three commands. The selectable subclass
 * wraps each item in SelectableItemViewModel and keeps the selection as values and wrappers. It
 * re-marks newly loaded wrappers whose item equals a selected one, so a selection survives paging
 * and refresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace NorsaLix.ViewModels
{
    public abstract partial class CollectionLoaderViewModel<T> : BaseViewModel where T : class
    {
        /// <summary>
        /// Both flags re-query the commands' CanExecute, so controls such as the RefreshView stop
        /// offering a load while another runs.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(LoadMoreCommand), nameof(RefreshCommand), nameof(ClearCommand))]
        private bool isLoading;
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(LoadMoreCommand), nameof(RefreshCommand), nameof(ClearCommand))]
        private bool isRefreshing;
        /// <summary>
        /// True once a successful fetch returns fewer than PAGE_SIZE items; only Clear or a later
        /// full page resets it.
        /// </summary>
        private bool hasReachedEnd;
        /// <summary>
        /// Last page fetched successfully; 0 means nothing loaded yet, so the first LoadMore asks
        /// for page 1.
        /// </summary>
        private int currentPage = 0;
        private const int PAGE_SIZE = 20;
        public ObservableCollection<T> Items { get; set; } = new();
        protected abstract Task<IEnumerable<T>> GetItems(int pageNumber, int pageSize);
        /// <summary>
        /// Raised after every successful fetch of page 1, from a first LoadMore or any Refresh,
        /// even when it returned no items.
        /// </summary>
        public event FirstBatchItemLoadedDelegate FirstBatchItemLoaded;
        public delegate void FirstBatchItemLoadedDelegate();

        [RelayCommand(CanExecute = nameof(CanLoadMore))]
        public async Task LoadMore()
        {
            IsLoading = true;
            await AppendCollection();
            IsLoading = false;
        }
        private bool CanLoadMore()
        {
            return !hasReachedEnd && !IsLoading && !IsRefreshing;
        }

        [RelayCommand(CanExecute = nameof(CanRefresh))]
        public virtual async Task Refresh()
        {
            IsRefreshing = true;
            await AppendCollection(canClear: true);
            IsRefreshing = false;
        }
        private bool CanRefresh()
        {
            return !IsLoading && !IsRefreshing;
        }

        [RelayCommand(CanExecute = nameof(CanClear))]
        public void Clear()
        {
            Items.Clear();
            currentPage = 0;
            hasReachedEnd = false;
        }
        private bool CanClear()
        {
            return !IsLoading && !IsRefreshing;
        }

        private async Task AppendCollection(bool canClear = false)
        {
            var previousPage = currentPage;
            // Example: with pages 1 to 3 loaded, currentPage is 3; LoadMore asks for page 4, while
            // Refresh asks for page 1 and the next LoadMore then asks for page 2.
            currentPage = canClear ? 1 : currentPage + 1;
            var result = await ExecuteAsync(() => GetItems(currentPage, PAGE_SIZE));
            if (!result.IsSuccess)
            {
                IsLoading = false;
                // Undoes the advance, so a retry asks for the same page again and a failed
                // refresh leaves the next LoadMore after the items still shown.
                currentPage = previousPage;
                return;
            }
            // Items are cleared only after a successful fetch, so a failed refresh keeps the old
            // items on screen.
            if (canClear)
            {
                Items.Clear();
            }
            // Enumerated once so that the items added to Items are the same objects passed to
            // OnNewItemsLoaded; the subclass builds new wrappers on each enumeration.
            var resultItems = result.Result.ToList();
            foreach (var item in resultItems)
            {
                Items.Add(item);
            }
            if (resultItems.Any())
            {
                OnNewItemsLoaded(resultItems);
            }
            // Example: 20 items keeps paging open, while 7 or 0 items ends it; if the total is a
            // multiple of 20, one extra empty fetch is needed to reach the end.
            hasReachedEnd = resultItems.Count() < PAGE_SIZE;

            if (currentPage == 1)
            {
                FirstBatchItemLoaded?.Invoke();
            }
        }
        /// <summary>
        /// Called only when a page brought items, after they were added to Items.
        /// </summary>
        protected virtual void OnNewItemsLoaded(IEnumerable<T> newItems)
        {
        }
    }

    public abstract partial class SelectableCollectionLoaderViewModel<T> : CollectionLoaderViewModel<SelectableItemViewModel<T>>
        where T : IEquatable<T>
    {
        [ObservableProperty]
        private bool isSelectionMode;
        [ObservableProperty]
        private bool selectedFiltersChanged;
        [ObservableProperty]
        private ObservableCollection<T> selectedItems = new();
        /// <summary>
        /// Selected wrappers, matched to shown ones by item equality, since SetSelectedItems
        /// creates wrappers that are not in Items.
        /// </summary>
        protected readonly List<SelectableItemViewModel<T>> selectedItemsVM = new();
        [ObservableProperty]
        private int selectedItemsCount;

        protected override async Task<IEnumerable<SelectableItemViewModel<T>>> GetItems(int pageNumber, int pageSize)
        {
            var result = await GetSelectableItems(pageNumber, pageSize);
            // The deferred Select creates fresh wrappers each time the sequence is enumerated.
            return result.Select(t => new SelectableItemViewModel<T>(t));
        }
        protected abstract Task<IEnumerable<T>> GetSelectableItems(int pageNumber, int pageSize);

        [RelayCommand]
        public void UpdateIsSelected(SelectableItemViewModel<T> selectableVM)
        {
            SelectedFiltersChanged = true;
            // The wrapper's current flag decides whether this call selects or deselects.
            if (!selectableVM.IsSelected)
            {
                selectableVM.IsSelected = true;
                selectedItemsVM.Add(selectableVM);
                SelectedItems.Add(selectableVM.Item);
            }
            else
            {
                selectableVM.IsSelected = false;
                // Removed by item: a selection restored by value is tracked by another wrapper.
                selectedItemsVM.RemoveAll(vm => vm.Item.Equals(selectableVM.Item));
                // Removes only the first value equal to the item.
                SelectedItems.Remove(selectableVM.Item);
            }
            SelectedItemsCount = selectedItemsVM.Count;
            // Deselecting the last item leaves selection mode, which clears the selection state
            // again.
            if (selectedItemsVM.Count == 0)
            {
                ExitSelectionMode();
            }
        }

        /// <summary>
        /// Replaces the selection by value without touching IsSelectionMode; shown wrappers are
        /// marked only when OnNewItemsLoaded runs on a later fetch. The items sequence is
        /// enumerated twice.
        /// </summary>
        protected void SetSelectedItems(IEnumerable<T> items)
        {
            ClearSelectedItems();
            foreach (var item in items)
            {
                selectedItems.Add(item);
            }
            selectedItemsVM.AddRange(items.Select(i => new SelectableItemViewModel<T>(i)));
            SelectedItemsCount = selectedItemsVM.Count;
        }
        protected override void OnNewItemsLoaded(IEnumerable<SelectableItemViewModel<T>> newItems)
        {
            base.OnNewItemsLoaded(newItems);
            // With nothing selected, the new wrappers keep their default unselected state.
            if (!selectedItemsVM.Any())
            {
                return;
            }
            foreach (var item in newItems)
            {
                // Sets the flag both ways, so an equal value selected earlier is shown as
                // selected.
                item.IsSelected = IsCurrentlySelected(item.Item);
            }
        }
        private bool IsCurrentlySelected(T item)
        {
            return selectedItemsVM.Any(i => i.Item.Equals(item));
        }
        protected void ClearSelectedItems()
        {
            // The shown wrappers too: those restored by value are not the tracked ones.
            foreach (var vm in selectedItemsVM.Concat(Items))
            {
                vm.IsSelected = false;
            }
            selectedItemsVM.Clear();
            SelectedItems.Clear();
            SelectedItemsCount = 0;
        }

        [RelayCommand]
        public async Task EnterSelectionMode(SelectableItemViewModel<T> selectableVM)
        {
            IsSelectionMode = true;
            // This toggles, so a wrapper already selected is deselected instead, and if that
            // empties the selection, selection mode ends at once.
            UpdateIsSelected(selectableVM);
        }
        [RelayCommand]
        public void ExitSelectionMode()
        {
            ClearSelectedItems();
            IsSelectionMode = false;
        }
    }

    public partial class SelectableItemViewModel<T> : ObservableObject
    {
        [ObservableProperty]
        public T item;
        [ObservableProperty]
        private bool isSelected;
        public SelectableItemViewModel(T item)
        {
            Item = item;
        }
    }
}
