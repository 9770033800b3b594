/*
 * Registers the Android front end with a composition batch and adjusts process-wide TLS checking.
 * RegisterServices hands the batch one factory lambda per service, controller or binder, and it
 * builds nothing itself. The Application given to the constructor is kept in a field, and only the
 * beacon and signalization factories read it, at the moment they run. Start swaps nothing out: it
 * adds one more handler to the static certificate validation callback of System.Net, so the effect
 * covers every later HTTPS request made through that stack in the process.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Beacons.Core;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels;
using Beacons.Core.ViewModels.ShopMonitoringPage;
using Beacons.Droid.Binders;
using Beacons.Droid.Controllers;
using Beacons.Droid.Services;
using Beacons.Droid.Services.Beacon;
using Beacons.Droid.Views.AppointmentsPage.Controllers;
using Beacons.Droid.Views.AvailableTime.Controllers;
using Beacons.Droid.Views.BeaconInfoPage.Controllers;
using Beacons.Droid.Views.BeaconListPage.Cells.Controllers;
using Beacons.Droid.Views.BeaconListPage.Controllers;
using Beacons.Droid.Views.ChooseMonitoringPage.Controllers;
using Beacons.Droid.Views.CheckInPage.Controllers;
using Beacons.Droid.Views.CheckpointManagement.Controllers;
using Beacons.Droid.Views.CheckpointMonitoringPage;
using Beacons.Droid.Views.CheckpointMonitoringPage.Controllers;
using Beacons.Droid.Views.CreateNewCustomerPage.Controllers;
using Beacons.Droid.Views.CreateNewVisitor.Controllers;
using Beacons.Droid.Views.EnterEmail.Controllers;
using Beacons.Droid.Views.EnterPhoneNumber.Controllers;
using Beacons.Droid.Views.EnterVisitorCodePage.Controllers;
using Beacons.Droid.Views.LineMonitoringPage.Controllers;
using Beacons.Droid.Views.LoginPage.Controllers;
using Beacons.Droid.Views.MainPage.Controllers;
using Beacons.Droid.Views.MultiVisitorsCheckpointPage.Controllers;
using Beacons.Droid.Views.NightClubCheckpoint.Controllers;
using Beacons.Droid.Views.ReportsPage.Controllers;
using Beacons.Droid.Views.SelectAppointmentCustomerPage.Controllers;
using Beacons.Droid.Views.SelectAppointmentDateTimePage.Controllers;
using Beacons.Droid.Views.ServicesChoice.Controllers;
using Beacons.Droid.Views.ShopListPage.Controllers;
using Beacons.Droid.Views.ShopMonitoringPage.Controllers;
using Beacons.Droid.Views.Settings.Controllers;
using Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage.Controllers;
using Beacons.Droid.Views.TerminalPage.Controllers;
using Beacons.Droid.Views.TerminalsManagementPage.Controllers;
using Beacons.Droid.Views.VisitorInfoPage.Controllers;
using ConnectionBase.Services;
using Controllers;
using EnCore;
using EnCore.Presentation;
using System;
using System.Net;

namespace Beacons.Droid
{
    /// <summary>
    /// Module subclass for the Droid project: its two overrides supply platform-specific
    /// registrations and a start-up hook, while all object creation is deferred to the lambdas
    /// passed to the batch.
    /// </summary>
    public class ViewsModule:Module
    {
        #region Properties

        /// <summary>
        /// Lower-cases the device build fingerprint and reports whether it contains the substring
        /// "vbox"; the check is re-evaluated on every read because it is an expression-bodied
        /// property, not a stored value.
        /// </summary>
        private bool IsSimulator =>
            Build.Fingerprint.ToLower().Contains("vbox");

        #endregion

        #region Fields

        /// <summary>
        /// Captured by the beacon and signalization factories through the implicit this, so the
        /// value in the field when a factory runs is the one those services receive.
        /// </summary>
        Android.App.Application _androidApp;

        #endregion

        #region Constructors

        /// <summary>
        /// The application passed here must be the one the beacon and signalization services should
        /// work against; a null would only surface later, when those factories construct their
        /// services.
        /// </summary>
        public ViewsModule(Android.App.Application androidApp)
        {
            _androidApp = androidApp;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Every registration below is a parameterless lambda that news up one object per
        /// invocation; nothing is created while this method runs, so constructor failures appear at
        /// resolve time, not here.
        /// </summary>
        public override void RegisterServices(ICompositionBatch batch)
        {
            // Binds IConnectionService to one concrete class; code resolving the interface gets
            // this implementation without knowing its type.
            batch.Register<IConnectionService>(() =>
            {
                return new ZalveLixMonitorConnectionService();
            });
            // The controller filter is registered through the generic Register, separately from
            // the RegisterController calls that follow, so it is resolved by its interface rather
            // than added to the controller set.
            batch.Register<IControllerFilter>(() =>
            {
                return  new ListFrameWithLinearLayoutControllerFilter();
            });

            // Several controllers share a simple class name across page namespaces, and because
            // all of those namespaces are imported by the using directives, an unqualified name
            // would be ambiguous; the Views.Page.Controllers prefix picks the page-specific class,
            // e.g. ShopListPage versus TerminalsManagementPage for EmptyViewController.
            batch.RegisterController(() =>
            {
                return new Views.ShopListPage.Controllers.EmptyViewController();
            });

            batch.RegisterController(() =>
            {
                return new Views.ShopListPage.Controllers.HintAnimationController();
            });

            batch.RegisterController(() =>
            {
                return new Views.BeaconInfoPage.Controllers.TitleController();
            });

            batch.RegisterController(() =>
            {
                return new Views.BeaconListPage.Controllers.TitleController();
            });

            batch.RegisterController(() =>
            {
                return new BeaconActiveController();
            });

            batch.RegisterController(() =>
            {
                return new LoadingIndicatorController();
            });

            batch.RegisterController(() =>
            {
                return new DataLoadingController();
            });
            // Binder classes go through RegisterController too, so within this batch the binders
            // and the view controllers are registered the same way.
            batch.RegisterController(() =>
            {
                return new VisitorLayoutWithVisitorPanelFrameBinder();
            });
            
            // The open generic LoadingController is registered twice, once closed over LineItemVM
            // and once over ItemVM; each closed type is a distinct class, and a view model type
            // with no matching registration here gets no LoadingController from this module.
            batch.RegisterController(() =>
            {
                return new LoadingController<LineItemVM>();
            });

            batch.RegisterController(() =>
            {
                return new LoadingController<ItemVM>();
            });

            batch.RegisterController(() =>
            {
                return new InteractionController();
            });

            batch.RegisterController(() =>
            {
                return new AnimationLoginPageController();
            });

            batch.RegisterController(() =>
            {
                return new EmptyViewVisiblityController();
            });

            batch.RegisterController(() =>
            {
                return new CustomerCellNearStateController();
            });

            batch.RegisterController(() =>
            {
                return new CustomerCellDividersController();
            });

            // CheckpointMonitoringPage and LineMonitoringPage each define a
            // CustomerCellIconController, and both namespaces are imported, so this one is
            // qualified to the checkpoint page and the other further down to the line page.
            batch.RegisterController(() =>
            {
                return new Views.CheckpointMonitoringPage.Controllers.CustomerCellIconController();
            });

            batch.RegisterController(() =>
            {
                return new HintTextController();
            });

            batch.RegisterController(() =>
            {
                return new CheckpointAvailabilityController();
            });

            batch.RegisterController(() =>
            {
                return new VisitorInfoController();
            });

            batch.RegisterController(() =>
            {
                return new SwitchCompatWithCheckBoxBinder();
            });

            batch.RegisterController(() =>
            {
                return new SpinnerWithLanguagesSelectorFrameBinder();
            });

            batch.RegisterController(() =>
            {
                return new ComboboxFrameWithEditTextBinder();
            });

            batch.RegisterController(() =>
            {
                return new DialogButtonWithButtonFrameBinder();
            });

            batch.RegisterController(() =>
            {
                return new TextViewWithMultiLanguageButtonBinder();
            });

            batch.RegisterController(() =>
            {
                return new StepperWithStepperFrameBinder();
            });

            batch.RegisterController(() =>
            {
                return new ImageViewWithValueLangaugeKeyBinder();
            });

            batch.RegisterController(() =>
            {
                return new RecyclerViewController();
            });

            batch.RegisterController(() =>
            {
                return new CodeTextViewsPositionsController();
            });

            batch.RegisterController(() =>
            {
                return new DividerColorController();
            });

            batch.RegisterController(() =>
            {
                return new NumericLayoutWithNumericFrameBinder();
            });

            batch.RegisterController(() =>
            {
                return new NumericLayoutWithNumericFrameWithTipsBinder();
            });

            // Same-named LoadingVisibilityController classes exist for the multi-visitor
            // checkpoint page and the visitor info page; both are registered, each qualified by
            // its own namespace.
            batch.RegisterController(() =>
            {
                return new Views.MultiVisitorsCheckpointPage.Controllers.LoadingVisibilityController();
            });

            batch.RegisterController(() =>
            {
                return new VisitorCellController();
            });

            batch.RegisterController(() =>
            {
                return new Views.MultiVisitorsCheckpointPage.Controllers.TimerColorController();
            });

            batch.RegisterController(() =>
            {
                return new Views.MultiVisitorsCheckpointPage.Controllers.EndServiceTextColorController();
            });

            batch.RegisterController(() =>
            {
                return new Views.VisitorInfoPage.Controllers.LoadingVisibilityController();
            });

            batch.RegisterController(() =>
            {
                return new BindingController();
            });

            batch.RegisterController(() =>
            {
                return new Views.TerminalsManagementPage.Controllers.EmptyViewController();
            });

            batch.RegisterController(() =>
            {
                return new StateColorController();
            });

            batch.RegisterController(() =>
            {
                return new Views.ChooseMonitoringPage.Controllers.ItemsController();
            });

            // The simple multi-visitor checkpoint page gets its own CheckIn, TimerColor and
            // EndServiceTextColor controllers, separate from the same-named timer and text-colour
            // controllers registered above for the full multi-visitor page.
            batch.RegisterController(() =>
            {
                return new Views.SimpleMultiVisitorsCheckpointPage.Controllers.CheckInController();
            });

            batch.RegisterController(() =>
            {
                return new Views.SimpleMultiVisitorsCheckpointPage.Controllers.TimerColorController();
            });

            batch.RegisterController(() =>
            {
                return new Views.SimpleMultiVisitorsCheckpointPage.Controllers.EndServiceTextColorController();
            });

            batch.RegisterController(() =>
            {
                return new Views.ReportsPage.Controllers.ItemsController();
            });

            batch.RegisterController(() =>
            {
                return new SpinnerWithLinesSelectorFrameBinder();
            });

            batch.RegisterController(() =>
            {
                return new Views.SelectAppointmentDateTimePage.Controllers.HintAnimationController();
            });

            batch.RegisterController(() =>
            {
                return new SpinnerWithTimesSelectorFrameBinder();
            });

            batch.RegisterController(() =>
            {
                return new SpinnerWithServiceDatesSelectorFrameBinder();
            });
            
            batch.RegisterController(() =>
            {
                return new Views.SelectAppointmentCustomerPage.Controllers.HintAnimationController();
            });

            batch.RegisterController(() =>
            {
                return new Views.CreateNewCustomerPage.Controllers.HintAnimationController();
            });

            batch.RegisterController(() =>
            {
                return new Views.CheckpointManagement.Controllers.HintAnimationController();
            });

            // Line monitoring registers three page-scoped controllers here;
            // MonitoringSwitchController also exists for the shop monitoring page and is
            // registered separately with its own namespace prefix.
            batch.RegisterController(() =>
            {
                return new Views.LineMonitoringPage.Controllers.CheckpointStateBindingController();
            });

            batch.RegisterController(() =>
            {
                return new Views.LineMonitoringPage.Controllers.MonitoringSwitchController();
            });

            batch.RegisterController(() =>
            {
                return new Views.LineMonitoringPage.Controllers.CustomerCellIconController();
            });

            batch.RegisterController(() =>
            {
                return new PositionItemController();
            });

            batch.RegisterController(() =>
            {
                return new Views.CreateNewVisitor.Controllers.HintAnimationController();
            });
            // The two CreateNewVisitor frame binders are qualified even though their names look
            // unique, keeping this page's registrations consistent with the other page-scoped
            // entries.
            batch.RegisterController(() =>
            {
                return new Views.CreateNewVisitor.Controllers.LinearLayoutWithLanguagesListFrameBinder();
            });
            batch.RegisterController(() =>
            {
                return new Views.CreateNewVisitor.Controllers.LinearLayoutWithNumberListFrameBinder();
            });

            batch.RegisterController(() =>
            {
                return new Views.EnterPhoneNumber.Controllers.HintAnimationController();
            });

            batch.RegisterController(() =>
            {
                return new Views.ShopMonitoringPage.Controllers.MonitoringSwitchController();
            });

            batch.RegisterController(() =>
            {
                return new Views.Settings.Controllers.TitleController();
            });

            batch.RegisterController(() =>
            {
                return new Views.Settings.Controllers.HintAnimationController();
            });

            batch.RegisterController(() =>
            {
                return new Views.EnterEmail.Controllers.HintAnimationController();
            });

            batch.RegisterController(() =>
            {
                return new MinutesListViewController();
            });

            batch.RegisterController(() =>
            {
                return new ViewPagerWithIntervalListFrameBinder();
            });

            batch.RegisterController(() =>
            {
                return new Views.ServicesChoice.Controllers.HintAnimationController();
            });

            batch.RegisterController(() =>
            {
                return new ServiceChoiceItemCellController();
            });
            
            // Receives the whole Application object, read from the field when the factory
            // executes, so the beacon service can use app-level context rather than a single
            // activity's.
            batch.Register<IBeaconsService>(() =>
            {
                return new BeaconsService(_androidApp);
            });

            // App version lookup takes no constructor arguments, so it is the one platform service
            // here that depends on nothing held by the module.
            batch.Register<IAppVersionService>(()=>
            {
                return new AppVersionService();
            });

            // Only the BaseContext of the stored application is passed on, so the signalization
            // service sees a Context, not the Application type itself.
            batch.Register<ISignalizationService>(() =>
            {
                return new SignalizationService(_androidApp.BaseContext);
            });
            
            // Device information is bound to IDeviceService with a parameterless constructor, so
            // nothing in this module ties its lifetime to the stored application.
            batch.Register<IDeviceService>(() =>
            {
                return new DeviceService();
            });
        }

        /// <summary>
        /// Runs no registration work; its only effect is on static System.Net state shared by the
        /// whole process.
        /// </summary>
        public override void Start()
        {
            // The handler returns true only when sslPolicyErrors equals None, so a name mismatch,
            // an unavailable certificate or a chain error yields false and the TLS handshake is
            // rejected. Because the callback is a multicast delegate with a return value, +=
            // appends rather than replaces, and when several handlers are attached the result of
            // the last one invoked is the value the runtime uses.
            System.Net.ServicePointManager.ServerCertificateValidationCallback +=
                (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        #endregion
    }
}
