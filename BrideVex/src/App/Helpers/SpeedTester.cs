using System;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Helpers
{
    class SpeedTester
    {
        string status = "";
        private double lastProgressTicks = Environment.TickCount;
        Stopwatch stopwatch = new Stopwatch();
        WebClient webClient = new WebClient();
        public SpeedTester() { }

        public int RunSpeedTest()
        {
            using (WebClient client = webClient)
            {
                try
                {
                    string downloadAddress = Environment.GetEnvironmentVariable("ALNEVIA_SPEEDTEST_URL") ?? "https://www.speedtest-host.example/speedtest.ax";
                    client.DownloadFileCompleted += OnDownloadFileCompleted;
                    client.DownloadProgressChanged += OnDownloadProgressChanged;
                    Uri uri = downloadAddress.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                        ? new Uri(downloadAddress)
                        : new Uri("https://" + downloadAddress);
                    stopwatch.Start();
                    lastProgressTicks = Environment.TickCount;
                    client.DownloadFileAsync(uri, Path.GetTempPath() + "\\" + "speedtest.ax");
                    while (client.IsBusy)
                    {
                        Application.DoEvents();
                    }
                }
                catch (Exception ex)
                {
                    return 2;
                }

                if (status == "0")
                {
                    return 0;
                }
                else if (status == "1")
                {
                    return 1;
                }
                else { return 2; }
            }

        }

        private void OnDownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {


            var value = Environment.TickCount;
            var difference = Math.Floor(value - lastProgressTicks) / 1000;
            double secondsSinceProgress = System.Math.Round(difference, 0);

            lastProgressTicks = Environment.TickCount;

            status = "1";

            if (secondsSinceProgress >= 3)
            {
                webClient.CancelAsync();
            }

        }

        private void OnDownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            stopwatch.Reset();

            if (e.Cancelled)
            {
                File.Delete(Path.GetTempPath() + "\\" + "speedtest.ax");
                status = "0";
            }
            else
            {

                File.Delete(Path.GetTempPath() + "\\" + "speedtest.ax");
                status = "1";

            }
        }
    }
}
