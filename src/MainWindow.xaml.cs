/*
 * Launches node on index.js with the text box contents as arguments, disabling the button until
 * the process exits, then restores the button and clears the text box.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace RunNode
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        Process process;
        bool isRunning;
        public MainWindow()
        {
            isRunning = false;
            InitializeComponent();
            process = new Process();
            process.StartInfo.FileName = "node";
            // Without this, Exited is never raised and the button would stay disabled.
            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) =>
            {
                processFinished();
            };
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Blocks a second start while a run is active.
            if (isRunning) return;
            // The text is appended unquoted, so spaces split it into separate arguments.
            process.StartInfo.Arguments = "index.js " + textBox.Text;
            process.Start();
            isRunning = true;
            button.Content = "正在下载";
            button.IsEnabled = false;
        }
        void processFinished()
        {
            isRunning = false;
            // Exited fires on a non-UI thread, so control updates go through the dispatcher.
            button.Dispatcher.BeginInvoke(new Action(() =>
            {
                button.IsEnabled = true;
                textBox.Text = "";
                button.Content = "开始下载";
            }));
        }
    }
}
