/*
 * Keeps the items of an observable collection on the BindingContext of an owning BindableObject.
 * Added items get the owner's context as an inherited context, and removed items have
 * RemoveBinding called on their BindingContextProperty. Items that are not BindableObject are
 * skipped. The owner's context is read only when items change, so a later change to it is not
 * pushed to items already in the collection.
 */
namespace NorsaLix.Views.Custom
{
    public class ObservableBindableObjectCollection<T> :
        System.Collections.ObjectModel.ObservableCollection<T>
    {
        /// <summary>
        /// The change handler captures bindableObject, so the collection stays tied to that owner
        /// for as long as it lives.
        /// </summary>
        internal static ObservableBindableObjectCollection<T> DefaultItemsCreator(
            BindableObject bindableObject
        )
        {
            var collection = new ObservableBindableObjectCollection<T>();

            collection.CollectionChanged += (s, e) =>
            {
                // Old items are unbound before new ones are bound, so a Replace action leaves the
                // replaced item without the context.
                // The event's lists are untyped, so their items are cast back to T.
                if (e.OldItems is { } oldItems)
                    RemoveBindings(oldItems.Cast<T>().ToList());

                if (e.NewItems is { } newItems)
                    SetBindings(newItems.Cast<T>().ToList(), bindableObject.BindingContext);
            };

            return collection;
        }

        /// <summary>
        /// Handles replacing the whole collection: items in oldValue are unbound and items in
        /// newValue are bound. Values of any other type are ignored.
        /// </summary>
        internal static void OnItemsChanged(BindableObject bindableObject, object newValue, object oldValue)
        {
            if (oldValue is ObservableBindableObjectCollection<T> oldItems)
                RemoveBindings(oldItems);

            if (newValue is ObservableBindableObjectCollection<T> newItems)
                SetBindings(newItems, bindableObject.BindingContext);
        }

        internal static void RemoveBindings(IList<T> items)
        {
            // OfType skips items that are not BindableObject, including null entries.
            foreach (var item in items.OfType<BindableObject>())
            {
                item.RemoveBinding(BindableObject.BindingContextProperty);
            }
        }

        internal static void SetBindings(IList<T> items, object bindingContext)
        {
            foreach (var item in items.OfType<BindableObject>())
            {
                BindableObject.SetInheritedBindingContext(item, bindingContext);
            }
        }
    }
}
