/*
 * Starts the WinForms message loop with an empty ApplicationContext. On the first idle event it
 * configures tracing, data access and business services, then shows the main form. Unhandled
 * UI-thread exceptions are reported to the user and logged.
 */
using System;
using System.Windows.Forms;
using CyvaNo.SystemTracer;
using RoadBudget.BusinessServices;
using RoadBudget.DataAccess;

namespace RationExplorer
{
    public class AppLoader
    {
        private static ApplicationContext _context;
        private static MainForm           _mainForm;

        [STAThread]
        static void Main(string[] args)
        {
            Application.Idle +=new EventHandler(OnAppIdle);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            _context = new ApplicationContext();
            _mainForm = new MainForm();
            Application.Run(_context);
        }

        //在idle的时候初始化主框架
        private static void OnAppIdle(object sender, EventArgs e)
        {
            if (_context.MainForm == null)
            {
                // Unsubscribing first makes this setup run only once; setting MainForm also ends
                // the message loop when that form closes.
                Application.Idle -= new EventHandler(OnAppIdle);
                TracerConfiguration.Configure(Application.StartupPath);
                DataAccessConfiguration.Configure();
                BusinessServicesConfiguration.Configure();
                _context.MainForm = _mainForm;
                _context.MainForm.Show();
            }
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Handling ThreadException keeps the application running after the error instead of
            // ending it.
            _mainForm.GetMessenger().CallAssistant("系统运行错误", "很抱歉，系统发生未处理的异常.原因：" + e.Exception.Message, 300, 5000, 1000);
            TracerLog.WriteError("Error: " + e.Exception.Message + " Source:" + e.Exception.Source);
        }
    }
}
