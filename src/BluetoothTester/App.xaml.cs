/*
 * Sets up the phone application and keeps the screen awake while it is in the foreground. The
 * constructor hooks the global exception handler, loads the XAML and creates the root frame, which
 * only becomes the visual root after the first navigation completes, so the splash screen stays up
 * until then. On launch and activation the current idle-detection mode is stored in OriginalMode
 * and then switched off. On deactivation or closing the stored mode is put back. The restore is
 * only meaningful after launch or activation has run and captured a value.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace BluetoothTester
{
    public partial class App : Application
    {
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }
        /// <summary>
        /// Holds the idle-detection mode seen just before the app disabled it, so deactivation and
        /// closing can put it back. Under the debugger the constructor has already set Disabled, so
        /// Launching captures Disabled here and the restore leaves detection off.
        /// </summary>
        public IdleDetectionMode OriginalMode { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {

            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();
            // Phone-specific initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Prevent the screen from turning off while under the debugger by disabling
                // the application's idle detection.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, Microsoft.Phone.Shell.LaunchingEventArgs e)
        {
           
                // The current mode must be read before it is overwritten on the next line, or the
                // restore would only ever bring back Disabled.
                OriginalMode = PhoneApplicationService.Current.UserIdleDetectionMode;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, Microsoft.Phone.Shell.ActivatedEventArgs e)
        {
      
                // Capturing again on activation records whatever mode the deactivation handler
                // restored, so the next restore returns to that mode.
                OriginalMode = PhoneApplicationService.Current.UserIdleDetectionMode;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
           
                // Puts back the mode captured by the last launch or activation, so the app stops
                // keeping the screen awake once it is in the background.
                PhoneApplicationService.Current.UserIdleDetectionMode = OriginalMode;
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            PhoneApplicationService.Current.UserIdleDetectionMode = OriginalMode;
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // A failed navigation only breaks into the debugger; it is not otherwise handled here.
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // The flag makes a second call return at once, so the frame and its event handlers are
            // created only once.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is set in this handler rather than here, so the splash screen stays
            // visible until the first page has navigated; the handler then unhooks itself so it
            // runs once.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
