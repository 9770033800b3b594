using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using EnCore.Presentation;
using System;

namespace Beacons.Droid.Views
{
    public abstract class BindableActivity<MODEL> : BaseActivity where MODEL : IPageVM
    {
        //GUID ключ для ViewModel activity. В onCreate ставится viewmodel
        //и на протяжении жизни этого activity(возможно, что его расинициализируют, но будет запущен/активен/с ним работают не один)
        //вся view binding
        private MODEL _viewModel;
        /// <summary>
        /// Key for this activity's view model in ViewModelTransactionManager. OnDestroy removes the
        /// entry under this key.
        /// </summary>
        private Guid _uniqueTransitionId;

        public abstract void BindControls();

        public virtual MODEL ViewModel
        {
            get
            {
                return _viewModel;
            }
        }

        /// <summary>
        /// Вызывается из родителя.Показывает activity
        /// </summary>
        /// <param name="activityType"></param>
        public void ShowActivity(Type activityType)
        {
            Intent transition = new Intent(this, activityType);
            StartActivity(transition);
        }

        /// <summary>
        /// Only the GUID string travels in the "transitionId" extra. The view model itself waits in
        /// ViewModelTransactionManager until the target reads it in UpdateViewModel. With a null
        /// view model, the activity starts without the extra.
        /// </summary>
        public void ShowActivity(Type activityType, IPageVM viewModel)
        {
            Intent transition = new Intent(this, activityType);
            if (viewModel != null)
            {
                var id = Guid.NewGuid();
                transition.PutExtra("transitionId", id.ToString());
                ViewModelTransactionManager.Add(id, activityType, viewModel);
            }
            StartActivity(transition);
        }

        public void ShowActivity<TActivity>(IPageVM viewModel)
        {
            ShowActivity(typeof(TActivity), viewModel);
        }

        /// <summary>
        /// Вызывается из родителя.Показывает activity
        /// </summary>
        /// <param name="activityType"></param>
        /// <param name="viewModel"></param>
        public void ShowActivity(Type activityType, IPageVM viewModel, Action<Intent> tuneIntent)
        {
            Intent transition = new Intent(this, activityType);
            if (viewModel != null)
            {
                var id = Guid.NewGuid();
                transition.PutExtra("transitionId", id.ToString());
                ViewModelTransactionManager.Add(id, activityType, viewModel);
            }
            if(tuneIntent != null)
            {
                tuneIntent(transition);
            }
            StartActivity(transition);
        }

        /// <summary>
        /// устанавливает содержимое(разметку) в этот  activity
        /// </summary>
        public virtual void InitializeControls()
        {
        }

        #region  activity method override
        //здесь устанавливает binding для всех контролов одной страницы
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Must come before the checks below, because ViewModel reads the field set here.
            UpdateViewModel();

            if (!FrameBinder.IsViewBinded(this))
            {

                // Without a view model, no controls are found or bound.
                if (ViewModel != null)
                {
                    // Finds the controls first, so BindControls can use them.
                    InitializeControls();

                    FrameBinder.Bind(this, ViewModel);
                    BindControls();

                    return;
                }
            }
        }

        private void UpdateViewModel()
        {
            // An incoming "transitionId" always wins. Guid.Parse throws if the extra is not a
            // GUID. Otherwise an existing view model is registered under a new GUID, so OnDestroy
            // has an entry to remove.
            if ((Intent?.Extras != null) && !Intent.Extras.IsEmpty && Intent.Extras.ContainsKey("transitionId"))
            {
                _uniqueTransitionId = Guid.Parse(Intent.Extras.GetString("transitionId"));
                _viewModel = ViewModelTransactionManager.Get<MODEL>(_uniqueTransitionId);
            }
            else if (ViewModel != null)
            {
                _uniqueTransitionId = Guid.NewGuid();
                ViewModelTransactionManager.Add(_uniqueTransitionId, GetType(), ViewModel);
            }
        }

        //сносит все binding страницы(ВСЕГО!)
        protected override void OnDestroy()
        {
            // Dropping the entry here means the registry no longer holds the view model once the
            // activity is gone.
            base.OnDestroy();
            FrameBinder.Unbind(this);
            ViewModelTransactionManager.Remove(_uniqueTransitionId);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // не делать ничего!!!!
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            //Do not call the base method to restore the fragment state, to avoid its automatic recreation
        }
        #endregion

    }
}
