using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// Notifies listeners that a new item has been added and allows the event handler to specify that the item 
    /// should not be added to the list.
    /// </summary>
    /// <param name="sender">The <see cref="BindingList{T}"/> object raising the event.</param>
    /// <param name="e">The event data.</param>
    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);

    /// <summary>
    /// Notifies clients that a property value is changing.
    /// </summary>
    public interface INotifyPropertyChanging
    {
        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        event PropertyChangingEventHandler PropertyChanging;
    }

    /// <summary>
    /// Provides an interface to notify clients that a collection item, or the entire collection, has changed.
    /// </summary>
    public interface INotifyCollectionChanged
    {
        /// <summary>
        /// Occurs when a collection changes.
        /// </summary>
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }

    /// <summary>
    /// Action to perform on a collection.
    /// </summary>
    public enum NotifyCollectionChangedAction
    {
        /// <summary>
        /// An item is added
        /// </summary>
        Add = 0,

        /// <summary>
        /// An item is removed.
        /// </summary>
        Remove = 1,

        /// <summary>
        /// An item is replaced.
        /// </summary>
        Replace = 2,

        /// <summary>
        /// An item is moved.
        /// </summary>
        Move = 3,

        /// <summary>
        /// The contents of the collection should be considered invalid.
        /// </summary>
        Reset = 4,
    }

    /// <summary>
    /// Notifies collections that changes have occured to the collection.
    /// </summary>
    /// <param name="sender">The <see cref="BindingList{T}"/> object raising the event.</param>
    /// <param name="e">The event data.</param>
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);

    /// <summary>
    /// Notifies listeners that a property value is changing.
    /// </summary>
    /// <param name="sender">The <see cref="BindingList{T}"/> object raising the event.</param>
    /// <param name="e">The event data.</param>
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
