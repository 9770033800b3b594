/*
 * Holds view models while they pass between screens. A caller stores a page view model under a new
 * Guid together with the target view type and sends the Guid along; the receiver fetches the model
 * by that id. One instance, made in the static constructor, backs the static facade. The store is
 * a plain Dictionary, so Add throws on a duplicate id, and entries stay until Remove is called.
 */
using System;
using System.Collections.Generic;
using EnCore.Presentation;

namespace Beacons.Droid.Views
{
    internal static class ViewModelTransactionManager
    {
        private static readonly ViewModelTransactionManagerInstance _instance;

        internal static ViewModelTransactionManagerInstance Instance { get { return _instance; } }

        static ViewModelTransactionManager()
        {
            _instance = new ViewModelTransactionManagerInstance();
        }

        public static MODEL Get<MODEL>(Guid transitionId)
        {
            return Instance.Get<MODEL>(transitionId);
        }

        public static void Add(Guid transitionId, Type viewType, IPageVM viewModel)
        {
            Instance.Add(transitionId, viewType, viewModel);
        }
        public static void Remove(Guid transitionId)
        {
            Instance.Remove(transitionId);
        }
    }

    public class ViewModelTransactionManagerInstance : Dictionary<Guid, TransitionObject>
    {
        /// <summary>
        /// Reading does not remove the entry; ViewType is stored but plays no part in the lookup.
        /// </summary>
        public MODEL Get<MODEL>(Guid transitionId)
        {
            // An empty id returns default (null for reference types) without a lookup.
            if (transitionId == Guid.Empty)
            {
                return default(MODEL);
            }

            TransitionObject transitionObject = null;
            this.TryGetValue(transitionId, out transitionObject);

            if (transitionObject == null)
            {
                return default(MODEL);
            }

            // The cast throws if the stored view model is not a MODEL.
            return (MODEL)transitionObject.PageVM;
        }

        public void Add(Guid transitionId, Type viewType, IPageVM viewModel)
        {
            Add(transitionId, new TransitionObject()
            {
                ViewType = viewType,
                PageVM = viewModel
            });
        }
    }

    public class TransitionObject
    {
        public Type ViewType { get; set; }
        public IPageVM PageVM { get; set; }
    }
}
