// Stand-in for the vendor's licence and time server, for runs and tests on this machine.
// It is not the vendor's server: it listens on 127.0.0.1 and is reached through
// http_proxy=http://127.0.0.1:PORT, so each request line carries the full vendor URL.
// Licence answers always refuse: validatedemo.php and validatesub.php answer "exists",
// the verifylicense call answers "invalid". servervel.php answers this machine's date (M/d/yyyy).
// Usage: VendorServer [port]   (default 18080); every request is logged to stdout.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VendorServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("vendor stand-in listening on 127.0.0.1:" + port);

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => serve(client)) { IsBackground = true }.Start();
            }
        } // End of Main


        // Serves the requests of one connection, kept alive as an HTTP/1.1 server does
        static void serve(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    string request_line;
                    while ((request_line = read_line(stream)) != "")
                    {
                        int content_length = 0;
                        bool expect_continue = false;
                        string header;

                        while ((header = read_line(stream)) != "")
                        {
                            if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                content_length = int.Parse(header.Substring(15).Trim());
                            if (header.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase) && header.Contains("100-continue"))
                                expect_continue = true;
                        }

                        if (expect_continue)
                            write(stream, "HTTP/1.1 100 Continue\r\n\r\n");

                        byte[] body = new byte[content_length];
                        int read = 0;
                        while (read < content_length)
                        {
                            int n = stream.Read(body, read, content_length - read);
                            if (n == 0)
                                break;
                            read += n;
                        }

                        string post_data = Encoding.ASCII.GetString(body, 0, read);
                        string answer = answer_for(request_line, post_data);

                        Console.WriteLine(request_line + " | " + post_data + " -> " + (answer ?? "404"));

                        if (answer == null)
                            write(stream, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n\r\n");
                        else
                            write(stream, "HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: " + Encoding.ASCII.GetByteCount(answer) + "\r\n\r\n" + answer);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("request failed: " + e.Message);
            }
        } // End of serve


        static string answer_for(string request_line, string post_data)
        {
            string[] parts = request_line.Split(' ');
            if (parts.Length < 2)
                return null;

            string path = parts[1];
            int query = path.IndexOf('?');
            if (query >= 0)
                path = path.Substring(0, query);

            if (path.EndsWith("/validatedemo.php") || path.EndsWith("/validatesub.php"))
                return "exists";
            if (path.EndsWith("/servervel.php"))
                return DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
            if (post_data.Contains("execute=verifylicense"))
                return "invalid";

            return null;
        } // End of answer_for


        static string read_line(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '\n')
            {
                if (b != '\r')
                    line.Append((char)b);
            }
            return line.ToString();
        } // End of read_line


        static void write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        } // End of write
    }
}
