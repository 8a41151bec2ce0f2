/*
 * Runs a small HTTP server inside a WPF control and hands each submitted form to the host as a
 * bubbling routed event. StartServerConnection starts the background worker and shows the
 * addresses that clients can browse to. The worker serves one fixed HTML page to every request and
 * parses any POST body into name/value pairs. It reports those pairs through ProgressChanged,
 * which raises the event on the thread that started the worker. DisconnectServer cancels the
 * worker and closes the listener to end its blocking wait, and the completed handler then shows
 * the stopped state.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using System.Net.Sockets;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
namespace PROG2120_Project
{
    public partial class Server : UserControl
    {
        // Create a custom Event that is triggered when client info is received
        public static readonly RoutedEvent ServerControlEvent = EventManager.RegisterRoutedEvent("PROG2120_Project", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControl));

        // Create a class that extends RoutedEventArgs - for custom info being sent from the server
        public class RemoteControlEventArgs : RoutedEventArgs
        {
            /// <summary>
            /// Decoded form fields of one POST, keyed by field name.
            /// </summary>
            public Dictionary<string, string> parameters;

            public RemoteControlEventArgs(Dictionary<string, string> parameters) :
                base()
            {
                // Tying the args to ServerControlEvent lets RaiseEvent route them to handlers of
                // PROG2120_Project.
                this.RoutedEvent = Server.ServerControlEvent;
                this.parameters = parameters;
            }
        }

        // Define a custom event handler (e.g. "PROG2120_Project") that lets the host
        // receive the client parameters sent to the server
        public event RoutedEventHandler PROG2120_Project
        {
            // Handlers go through the routed event system, so elements above this control can also
            // catch the event as it bubbles.
            add { AddHandler(ServerControlEvent, value); }
            remove { RemoveHandler(ServerControlEvent, value); }
        }

        // A Backgroundworker Used to Send/Receive Client Browser Information
        private readonly BackgroundWorker backgroundWorker;

        /// <summary>
        /// Replaced with a new instance on each POST instead of cleared, so a dictionary already
        /// reported to the UI is not changed by the next parse.
        /// </summary>
        static Dictionary<string, string> parameters = new Dictionary<string, string>();
        public string _Information = "";
        /// <summary>
        /// Set before the listener is closed so the exception that close causes in the worker is
        /// not shown as a failure.
        /// </summary>
        bool processCancel = false;
        private int port = 7777;
        private HttpListener listener = null;

        public Server()
        {
            this.InitializeComponent();
            // FindResource throws if the resources hold no "backgroundWorker" entry.
            backgroundWorker = this.FindResource("backgroundWorker") as BackgroundWorker;
        }

        public void StartServerConnection()
        {
            backgroundWorker.RunWorkerAsync();
            RemoteServer.Inlines.Clear();
            string location = "";
            // Port 80 is the HTTP default, so it is left out of the URL; port 7777 gives ":7777".
            if (port != 80)
                location = ":" + port;
            IPAddress[] localIP = Dns.GetHostAddresses(Dns.GetHostName());
            string _localIP = null;
            foreach (IPAddress addr in localIP)
            {
                // test for IPv4
                if (addr.AddressFamily == AddressFamily.InterNetwork)
                    _localIP = addr.ToString();
            }
            RemoteServer.Inlines.Add("http://" + _localIP + location + " OR http://" + Dns.GetHostName() + location);
            _Information = "http://" + _localIP + location + "   OR http://" + Dns.GetHostName() + location; // populate public Property for silent browser button click
            if (port == 7777)
            {
                _Information = "http://" + _localIP + ":" + port + "   OR http://" + Dns.GetHostName() + ":" + port;
            }
            RemoteServer.Background = new SolidColorBrush(Colors.DarkGray);
        }
        public void DisconnectServer()
        {
            backgroundWorker.CancelAsync();
            processCancel = true;
            listener.Close();
        }

        // https://msdn.microsoft.com/en-us/library/aa970862(v=vs.85).aspx
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // prepare a HttpListener object to listen for socket connections
            listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            try
            {
                listener.Start();
                // The page is read once, relative to the working directory, and the same bytes
                // answer every request, whether GET or POST.
                using (TextReader textReader = new StreamReader("client.htm"))
                {
                    string content = textReader.ReadToEnd();
                    // GetContext blocks, so this flag is only seen between requests; closing the
                    // listener is what ends the wait, with an exception.
                    while (!this.backgroundWorker.CancellationPending)
                    {
                        var context = listener.GetContext();
                        if (context.Request.HttpMethod == "POST")
                        {
                            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                            ParseClientPostParameters(body);
                            // ReportProgress throws InvalidOperationException unless
                            // WorkerReportsProgress is set on the worker.
                            this.backgroundWorker.ReportProgress(1, parameters);
                        }
                        var buffer = Encoding.UTF8.GetBytes(content);
                        context.Response.ContentLength64 = buffer.Length;
                        context.Response.OutputStream.Write(buffer, 0, buffer.Length);
                        context.Response.Close();
                    }
                    listener.Stop();
                }
            }
            catch (Exception ex)
            {
                // An exception here after DisconnectServer is expected, so only other failures are
                // shown.
                if (!processCancel)
                    MessageBox.Show("Remote Listener Failed. " + ex.Message);
            }
        }

        // parse the HTTP POST
        static void ParseClientPostParameters(string clientBody)
        {
            // For example, "name=John+Doe&msg=a%26b" yields name "John Doe" and msg "a&b". Pairs
            // without '=' are skipped, a repeated name keeps its last value, and names are not
            // unescaped.
            string[] pairs = clientBody.Split('&');
            parameters = new Dictionary<string, string>();
            foreach (string parameter in pairs)
            {
                int index = parameter.IndexOf('=');
                if (index > -1)
                {
                    string name = parameter.Substring(0, index);
                    string value = parameter.Substring(index + 1);
                    // '+' is turned into a space before unescaping, so an encoded %2B still comes
                    // out as '+'.
                    value = Uri.UnescapeDataString(value.Replace('+', ' '));
                    parameters[name] = value;
                }
            }
        }

        // https://msdn.microsoft.com/en-us/library/system.componentmodel.backgroundworker.runworkercompleted(v=vs.110).aspx
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared so that failures in the next session are reported again.
            processCancel = false;
            RemoteServer.Inlines.Clear();
            RemoteServer.Inlines.Add("Remote Server Stopped");
            RemoteServer.Background = new SolidColorBrush(Colors.Red);
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RemoteControlEventArgs((Dictionary<string, string>)e.UserState); // bubble the client feedback for host
            RaiseEvent(newEventArgs);
            System.Media.SystemSounds.Asterisk.Play();
        }
    }
}
