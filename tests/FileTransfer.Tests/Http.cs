/*
 * Sends test requests to the program's web server and reads back the raw response. The request
 * text has its newlines turned into CRLF and an optional body is written after it. Reading
 * continues until the header block plus Content-Length bytes have arrived, or until the server
 * closes. Status, headers and body are kept in fields, Header looks one up by name, and the
 * TcpClient overload lets several requests share one open connection.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace FileTransfer.Tests
{
    /// <summary>
    /// A plain HTTP/1.1 client on 127.0.0.1, as a phone's browser talks to the web server.
    /// </summary>
    internal class Http
    {
        public string Status;
        public string Headers;
        public byte[] Body;

        public string Text { get { return Encoding.UTF8.GetString(Body); } }

        /// <summary>
        /// Header names are matched case-insensitively as a prefix ending in a colon. The first
        /// match wins and its value is trimmed; when no line matches, the result is null.
        /// </summary>
        public string Header(string name)
        {
            foreach (string line in Headers.Split(new[] { "\r\n" }, StringSplitOptions.None))
                if (line.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))
                    return line.Substring(name.Length + 1).Trim();
            return null;
        }

        public static Http Send(int port, string request, byte[] body = null)
        {
            // Each call opens a fresh connection and closes it after the one response.
            using (TcpClient client = new TcpClient("127.0.0.1", port))
                return Send(client, request, body);
        }

        /// <summary>A request on a connection that is already open, as a browser keeps it.</summary>
        public static Http Send(TcpClient client, string request, byte[] body = null)
        {
            client.ReceiveTimeout = 10000;
            NetworkStream stream = client.GetStream();
            byte[] head = Encoding.UTF8.GetBytes(request.Replace("\n", "\r\n") + "\r\n");
            stream.Write(head, 0, head.Length);
            if (body != null)
                stream.Write(body, 0, body.Length);
            MemoryStream received = new MemoryStream();
            byte[] buffer = new byte[65536];
            Http response = null;
            long length = -1;
            int headerEnd = -1;
            // Length stays -1 until the headers are complete, which keeps the loop reading. With
            // 100 header bytes and Content-Length 50, reading stops once 150 bytes are in. A read
            // of 0 means the server closed and ends the loop early.
            while (length < 0 || received.Length < headerEnd + length)
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                if (read == 0)
                    break;
                received.Write(buffer, 0, read);
                // The whole buffer is decoded again after every read, so a header end split across
                // two reads is still found.
                string text = Encoding.ASCII.GetString(received.ToArray());
                if (headerEnd < 0 && (headerEnd = text.IndexOf("\r\n\r\n")) >= 0)
                {
                    headerEnd += 4;
                    response = new Http { Headers = text.Substring(0, headerEnd) };
                    // Status is the first line after the 9 characters of HTTP/1.1 and its space,
                    // for example 200 OK.
                    response.Status = response.Headers.Substring(9, response.Headers.IndexOf("\r\n") - 9);
                    // A response without Content-Length is treated as having an empty body.
                    length = long.Parse(response.Header("Content-Length") ?? "0");
                }
            }
            byte[] all = received.ToArray();
            // Body takes every byte received after the headers.
            response.Body = new byte[all.Length - headerEnd];
            Array.Copy(all, headerEnd, response.Body, 0, response.Body.Length);
            return response;
        }

        public static Http Get(int port, string path, string extra = "")
        {
            // Extra goes straight after the Host line, so each extra header must end in its own
            // newline.
            return Send(port, "GET " + path + " HTTP/1.1\nHost: 127.0.0.1\n" + extra);
        }
    }
}
