/*
 * Builds Google Analytics Measurement Protocol v1 hits and posts them to the collect endpoint. The
 * constructor builds a prefix shared by every hit: protocol version, tracking id, the client id
 * kept in settings, UI language, app name, app id and version. It also reads the user's opt-out
 * flag and the Windows product name from the registry. Each public method appends hit-type
 * parameters to that prefix and passes the string to F_send_request. F_send_request drops the hit
 * when collection is off and otherwise posts it on a background task, ignoring every failure.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using FileTransfer.Properties;
using System.Web;

namespace FileTransfer
{
    //+++++++++++++++++++++++++++++++++++++++++++++++
    //  https://developers.google.com/analytics/devguides/collection/protocol/v1/devguide

    public class GoogleAnalytics
    {
        //PRIVADAS
        bool collect_analytics_data = true;

        string str_lang;
        string anonymously_id;
        int app_version;
        /// <summary>
        /// Stays empty if the registry read fails, so session hits then send an empty page path.
        /// </summary>
        public string str_os = "";
        string str_core_comand;

        //string
        string str_url = "https://www.google-analytics.com/collect";

        /// <summary>
        /// The version parameter becomes the app-version field of every hit.
        /// </summary>
        public GoogleAnalytics(int version)
        {
            //PEGAR DADOS
            CultureInfo currentPCLoc = System.Globalization.CultureInfo.CurrentUICulture;
            // A two-letter code such as "en", URL-encoded into the language field.
            this.str_lang = currentPCLoc.TwoLetterISOLanguageName;
            this.app_version = version;

            //PEGAR DADOS DO SISTEMA
            RegistryKey rkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");

            //PEGAR OU CRIAR O ID DESTE PC
            anonymously_id = Settings.Default.anonymously_id;
            // A GUID string is 36 characters, so a missing value or one under 35 characters, such
            // as a 10-character string, is replaced and saved before use.
            if (anonymously_id == null)
            {
                anonymously_id = Guid.NewGuid().ToString();
                Settings.Default.anonymously_id = anonymously_id;
                Settings.Default.Save();
            }
            else if (anonymously_id.Length < 35)
            {
                anonymously_id = Guid.NewGuid().ToString();
                Settings.Default.anonymously_id = anonymously_id;
                Settings.Default.Save();
            }

            //GERAR A LINHA
            try
            {
                this.str_core_comand = "v=1&tid=UA-XXXXXXXX-X&cid=" + anonymously_id + "&ul=" + HttpUtility.UrlEncode(this.str_lang) + "&an=" + HttpUtility.UrlEncode("evrilio") + "&aid=" + HttpUtility.UrlEncode("evrilio_file_transfer") + "&av=" + this.app_version ;
                // The opt-out flag is read before the registry value, so if the registry key is
                // missing and GetValue throws, the prefix and opt-out flag are already set and
                // only str_os stays empty.
                this.collect_analytics_data = Settings.Default.collect_analytics_data;

                this.str_os = (string)rkey.GetValue("ProductName");
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// ex.ToString() includes the message and stack trace, sent as the event label.
        /// </summary>
        public void F_send_exception(string here, Exception ex)
        {
            F_Track_event("exception", here, ex.ToString());
        }

        public void F_start_session()
        {
            // sc=start and sc=end mark session boundaries; the OS name is sent as the page path.
            string comand = this.str_core_comand + "&t=pageview&sc=start&dp=" + HttpUtility.UrlEncode(this.str_os);
            F_send_request(comand);
        }

        public void F_end_session()
        {
            string comand = this.str_core_comand + "&t=pageview&sc=end&dp=" + HttpUtility.UrlEncode(this.str_os);
            F_send_request(comand);
        }

        public void F_send_screen_view(string screen)
        {
            // Screen hits carry the screen name in the cd parameter.
            string comand = this.str_core_comand + "&t=screenview&cd=" + HttpUtility.UrlEncode(screen);
            F_send_request(comand);
        }

        public void F_Track_event(string category, string action, string label, long? value = null)
        {
            string comand = this.str_core_comand + "&t=event&ec=" + HttpUtility.UrlEncode(category) + "&ea=" + HttpUtility.UrlEncode(action);
            // An empty label is left out, and the value parameter is added only when one is given.
            if (label != "") { comand = comand + "&el=" + HttpUtility.UrlEncode(label); }
            if (value != null) { comand = comand + "&ev=" + HttpUtility.UrlEncode(value.ToString()); }
            F_send_request(comand);
        }

        //+++++++++++++++++++++++++++++++++++++++++++++++
        private void F_send_request(string data)
        {
            //VERIFICAÇÃO DE PERMISSÃO PARA ENVIAR DADOS
            if (!this.collect_analytics_data)
                return;

            //CREATE TASK
            Task.Factory.StartNew(() =>
            {
                //CREATE POST
                var httpWReq = (HttpWebRequest)WebRequest.Create(this.str_url);
                httpWReq.Method = "POST";
                // Content length must equal the UTF-8 bytes written below; StreamWriter's default
                // encoding is UTF-8 without a byte-order mark, so the two counts match.
                httpWReq.ContentLength = Encoding.UTF8.GetByteCount(data);
                httpWReq.ContentType = "application/x-www-form-urlencoded";

                try
                {
                    // The post runs on a task and its response is closed unread, so the
                    // connection goes back to the pool; any failure is discarded.
                    using (StreamWriter streamWriter = new StreamWriter(httpWReq.GetRequestStream()))
                    {
                        streamWriter.Write(data);
                    }
                    httpWReq.GetResponse().Close();
                }
                catch (WebException) { }
                catch (Exception) { }
            });
        }

    }
}
