/*
 * Runs a tray-resident scheduler that prints a test image on chosen printers at a set weekday and
 * time, once each printer has passed a demo or paid subscription check against a web server. State
 * lives in binary files under LocalApplicationData\Printer Guard: marker bytes in PFvap.dll,
 * encrypted machine identifiers in Machiva.dll, encrypted licences in three fixed slots of
 * Pvalk.dll and plain-text schedules in three fixed slots of Chavel.dll. Each record is a
 * '@'-prefixed, '$'-terminated token at a fixed byte offset. PGMainForm_Load runs startup checks,
 * fills the combo boxes and schedule fields, then starts a one-minute timer; validation runs on
 * worker threads and reaches controls through Invoke helpers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Linq;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Globalization;
using System.Management;
using System.Collections.Generic;


namespace PrinterGuard
{
    public partial class PGMainForm : Form
    {
        /// <summary>
        /// Key and IV buffers sized for a 256-bit Rijndael key and a 128-bit block; this _file pair
        /// and the valkhichi pair below encrypt the MAC address and machine ID stored in
        /// Machiva.dll, so changing them makes previously stored identifiers undecryptable.
        /// </summary>
        private byte[] macachi_chavi_file = new byte[32];
        private byte[] macachi_iv_file = new byte[16];
        private byte[] valkhichi_chavi_file = new byte[32];
        private byte[] valkhichi_iv_file = new byte[16];

        /// <summary>
        /// Web key/IV pairs used only to re-encrypt the MAC address, machine ID and
        /// printer-plus-MAC string before they are posted to the validation URLs; the server side
        /// must use the same values to read them.
        /// </summary>
        private byte[] macachi_chavi_web = new byte[32];
        private byte[] macachi_iv_web = new byte[16];
        private byte[] valkhichi_chavi_web = new byte[32];
        private byte[] valkhichi_iv_web = new byte[16];
        private byte[] pvsn_chavi_web = new byte[32];
        private byte[] pvsn_iv_web = new byte[16];



        /// <summary>
        /// Key/IV pair for every field stored in Pvalk.dll (printer name, server printer value,
        /// expiry date, subscription key); add_printer encrypts with it and
        /// list_printers_for_scheduling and check_expiry decrypt with it.
        /// </summary>
        private byte[] chappachi_chavi = new byte[32];
        private byte[] chappachi_iv = new byte[16];

        /// <summary>
        /// Key/IV buffers for the subscription key; the web pair encrypts the key inside
        /// validate_paid_sub.
        /// </summary>
        private byte[] subkey_chavi_web = new byte[32];
        private byte[] subkey_iv_web = new byte[16];

        private byte[] subkey_chavi_file = new byte[32];
        private byte[] subkey_iv_file = new byte[16];

        /// <summary>
        /// Validation printer name with spaces turned into underscores; set on the UI thread by
        /// validation_printer_combobox_read and read by the validation worker thread, which also
        /// passes it to add_printer.
        /// </summary>
        private string printer_name = string.Empty;
        /// <summary>
        /// Subscription key text copied from subkey_textbox by subkey_textbox_read so the worker
        /// thread can use it without touching the control.
        /// </summary>
        private string subkey_global= string.Empty;

        /// <summary>
        /// Endpoints for, in order, demo validation, paid validation, licence verification and the
        /// server-date check; all four are contacted with form-encoded POST requests.
        /// </summary>
        private string url_demo = "http://vendor.example/webapp/validatedemo.php";
        private string url_paid = "http://vendor.example/webapp/validatesub.php";
        private string url_wpdm = "http://vendor.example";
        private string url_timecheck = "http://vendor.example/webapp/servervel.php";

        /// <summary>
        /// Twelve schedule fields, one printer/day/hours/minutes set per Chavel.dll slot, filled by
        /// update_printer_schedule and compared against the clock by print_scheduler_timer_Tick; an
        /// empty printer field means that slot is skipped.
        /// </summary>
        private string printer1 = string.Empty;
        private string printer2 = string.Empty;
        private string printer3 = string.Empty;

        private string day1 = string.Empty;
        private string day2 = string.Empty;
        private string day3 = string.Empty;

        private string hours1 = string.Empty;
        private string hours2 = string.Empty;
        private string hours3 = string.Empty;

        private string minutes1 = string.Empty;
        private string minutes2 = string.Empty;
        private string minutes3 = string.Empty;

        public PGMainForm()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Called from the validation worker through add_printer; Invoke re-enters this method on
        /// the UI thread and blocks the worker until the item is added, converting the stored
        /// underscore form back to spaces so it matches the names the timer and
        /// is_printer_scheduled use.
        /// </summary>
        private void add_printer_to_combobox()
        {
            if (schedule_printer_combobox.InvokeRequired)
            {
                add_printer_to_combobox_Callback d = new add_printer_to_combobox_Callback(add_printer_to_combobox);
                this.Invoke(d, new object[] {  });
            }
            else
            {
                schedule_printer_combobox.Items.Add(printer_name.Replace('_', ' '));
            }
        }

        /// <summary>
        /// Runs on the UI thread after every validation attempt; re-enabling first and then calling
        /// check_max_printers matters, because with three printers listed the check disables the
        /// button again and shows the limit label.
        /// </summary>
        private void validate_buttonEnable()
        {
            if (validate_button.InvokeRequired)
            {
                validate_buttonEnable_Callback d = new validate_buttonEnable_Callback(validate_buttonEnable);
                this.Invoke(d, new object[] {  });
            }
            else
            {
                validate_button.Enabled = true;
                validate_button.Text = "Validate";
                check_max_printers();
            }
        }


        /// <summary>
        /// Invoke is synchronous, so when this returns on the worker thread the printer_name field
        /// already holds the selected text; the underscore form is what gets stored and sent to the
        /// server.
        /// </summary>
        private void validation_printer_combobox_read()
        {
            if (printer_validation_combobox.InvokeRequired)
            {
                validation_printer_combobox_read_Callback d = new validation_printer_combobox_read_Callback(validation_printer_combobox_read);
                this.Invoke(d, new object[] {  });
            }
            else
            {
                printer_name = printer_validation_combobox.Text.Replace(' ', '_');
            }
        }

     
        /// <summary>
        /// Same synchronous Invoke pattern as the printer read; add_printer also calls this after
        /// storing a record, which refreshes subkey_global from the text box.
        /// </summary>
        private void subkey_textbox_read()
        {
            if (subkey_textbox.InvokeRequired)
            {
                subkey_textbox_read_Callback d = new subkey_textbox_read_Callback(subkey_textbox_read);
                this.Invoke(d, new object[] {  });
            }
            else
            {
                subkey_global = subkey_textbox.Text;
            }
        }


        /// <summary>
        /// Removes the "Demo" option once a demo has been granted, so the subscription type list
        /// only offers paid subscriptions for the rest of the session; removing an absent item does
        /// nothing.
        /// </summary>
        private void remove_demo()
        {
            if (subkeytype_combobox.InvokeRequired)
            {
                remove_demo_Callback d = new remove_demo_Callback(remove_demo);
                this.Invoke(d, new object[] {  });
            }
            else
            {
                subkeytype_combobox.Items.Remove("Demo");
            }
        }

  
        /// <summary>
        /// Startup guard run before any record file is opened: every later method seeks to fixed
        /// offsets in these files, so missing or undersized files end the process here with a
        /// numbered error instead of failing later.
        /// </summary>
        private void check_application_integrity()
        {
            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

                // A single missing file out of the five is enough to show error 1250 and exit.
                if (!File.Exists(local_app_data + "\\Chavel.dll") || !File.Exists(local_app_data + "\\Machiva.dll") || !File.Exists(local_app_data + "\\PFvap.dll") || !File.Exists(local_app_data + "\\Pvalk.dll") || !File.Exists(local_app_data + "\\11-channel-printer-can.jpg"))
            {
                    MessageBox.Show("ERROR: 1250 Could not check application integrity. Please contact customer support.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
               
                long chavel_size = new FileInfo(local_app_data + "\\Chavel.dll").Length;
            long machiva_size = new FileInfo(local_app_data + "\\Machiva.dll").Length;
            long pfvap_size = new FileInfo(local_app_data + "\\PFvap.dll").Length;
            long pvalk_size = new FileInfo(local_app_data + "\\Pvalk.dll").Length;
            long photo_size = new FileInfo(local_app_data + "\\11-channel-printer-can.jpg").Length;

            // Each minimum size is larger than the highest offset this class reads or writes in
            // that file, for example Chavel.dll's last schedule field ends near byte 15100 and
            // Pvalk.dll's near byte 10100.
            if (chavel_size < 124000 || machiva_size < 35000 || pfvap_size < 58000 || pvalk_size < 151000 || photo_size < 27000)
            {
                    MessageBox.Show("ERROR: 1260 Printer Guard files corrupt. Please contact customer support.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            
        }

        private string read_from_file_tokenized(string file_name, int start_index, int offset, char start_char, char stop_char)
        {
            BinaryReader in_data = null;
            string ret = null;

            try
            {
                in_data = new BinaryReader(File.Open(file_name, FileMode.Open));

                in_data.BaseStream.Seek(start_index, SeekOrigin.Begin);

                byte[] read_data = in_data.ReadBytes(offset);

                // Holds at most offset - 1 payload bytes, one less than the window because the
                // start marker is skipped; bytes after the stop character stay zero.
                byte[] dataBuffer = new byte[offset - 1];

                if (read_data[0] == (byte)start_char)
                {
                    for (int i = 1; i < offset; i++)
                    {
                        if (read_data[i] == (byte)stop_char)
                            break;

                        dataBuffer[i - 1] = read_data[i];
                    }

                    string result = System.Text.Encoding.UTF8.GetString(dataBuffer);

                    // Zero bytes left in the buffer after an early stop character decode as '\0'
                    // characters, so they are trimmed; a 200-byte window with a 24-character
                    // payload would otherwise return 175 trailing nulls.
                    ret = result.Trim('\0');
                }

                in_data.Close();
            }
            catch (Exception e)
            {
                // Any I/O failure, including a seek past the end of the file, is reported as a
                // null result rather than an exception.
                if (in_data != null)
                    in_data.Close();
            }

            return ret;


        } // End of read_from_file_tokenized


        /// <summary>
        /// Returns true when the byte at loc is anything but '@', meaning no record starts there;
        /// returns false when the file cannot be opened or loc is past the end, because ReadByte
        /// then throws and the catch leaves ret false.
        /// </summary>
        private bool vacant_loc_in_file(string filename, int loc, char c)
        {
            BinaryReader in_data = null;
            bool ret = false;

            try
            {
                in_data = new BinaryReader(File.Open(filename, FileMode.Open));

                in_data.BaseStream.Seek(loc, SeekOrigin.Begin);

                if (in_data.ReadByte() != '@')
                    ret = true;

                in_data.Close();
            }
            catch (Exception e)
            {
                if (in_data != null)
                    in_data.Close();
            }

            return ret;


        } // End of vacant_loc_in_file


        /// <summary>
        /// Opposite test of vacant_loc_in_file: true only when the byte at loc is '@'; errors also
        /// give false, so an unreadable file looks both not vacant and not occupied.
        /// </summary>
        private bool printer_present_at_loc(string filename, int loc, char c)
        {
            BinaryReader in_data = null;
            bool ret = false;

            try
            {
                in_data = new BinaryReader(File.Open(filename, FileMode.Open));

                in_data.BaseStream.Seek(loc, SeekOrigin.Begin);

                if (in_data.ReadByte() == '@')
                    ret = true;

                in_data.Close();
            }
            catch (Exception e)
            {
                if (in_data != null)
                    in_data.Close();
            }

            return ret;


        } // End of printer_present_at_loc


        /// <summary>
        /// Overwrites bytes in place starting at start_index; FileMode.Open keeps the file length,
        /// so older, longer content after the new stop character stays in the file and only the
        /// stop character keeps readers from picking it up.
        /// </summary>
        private void write_to_file_tokenized(string file_name, int start_index, string str_data, char start_char, char stop_char)
        {
            BinaryWriter out_data = null;


            try
            {
                out_data = new BinaryWriter(File.Open(file_name, FileMode.Open));

                // The markers are concatenated before UTF-8 encoding, so a token takes the
                // payload's byte count plus two; payloads here are base64 or short ASCII strings,
                // one byte per character.
                string tmp_str = start_char + str_data + stop_char;


                out_data.Seek(start_index, SeekOrigin.Begin);

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(tmp_str);

                out_data.Write(bytes);

                out_data.Close();
            }

            catch (Exception e)
            {
                if (out_data != null)
                    out_data.Close();
                // Unlike the readers, failures are rethrown so callers such as add_printer can
                // roll back a partly written record.
                throw;
            }

        } // End of write_to_file_tokenized


        /// <summary>
        /// On first run, encrypts the MAC address and machine ID and stores them in Machiva.dll at
        /// offsets 800 and 10000; the marker at offset 1050 of PFvap.dll then keeps this from
        /// running again. Both validation methods depend on these two tokens being present.
        /// </summary>
        private void check_first_time_use()
        {
            BinaryReader in_data = null;
            BinaryWriter out_data = null;

            bool is_first_time_use = false;

            string mac_id = string.Empty;
            string unique_pc_id = string.Empty;

            string enc_mac_id = string.Empty;
            string enc_unique_pc_id = string.Empty;

            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

            try
            {

                in_data = new BinaryReader(File.Open(local_app_data + "\\PFvap.dll", FileMode.Open));
                in_data.BaseStream.Seek(1050, SeekOrigin.Begin);

                // Any byte other than 150 at offset 1050 means the identifiers have not been
                // stored yet.
                if (in_data.ReadByte() != 150)
                    is_first_time_use = true;

                in_data.Close();

                if (is_first_time_use)
                {
                    mac_id = get_mac_address();

                    if (mac_id == "")
                    {
                        MessageBox.Show("ERROR: 1270 Environment error. Please contact customer support.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }

                    unique_pc_id = get_unique_pc_id();

                    // Identifiers are encrypted with the file key pairs, then base64-encoded so
                    // the stored token contains no '@' or '$' bytes that would confuse the
                    // tokenized reader.
                    enc_mac_id = Convert.ToBase64String(EncryptStringToBytes(mac_id, macachi_chavi_file, macachi_iv_file));
                    enc_unique_pc_id = Convert.ToBase64String(EncryptStringToBytes(unique_pc_id, valkhichi_chavi_file, valkhichi_iv_file));

                    // The two tokens sit 9200 bytes apart; each validation method reads them back
                    // with a 100-byte window.
                    write_to_file_tokenized(local_app_data + "\\Machiva.dll", 800, enc_mac_id, '@', '$');
                    write_to_file_tokenized(local_app_data + "\\Machiva.dll", 10000, enc_unique_pc_id, '@', '$');

                    try
                    {
                        out_data = new BinaryWriter(File.Open(local_app_data + "\\PFvap.dll", FileMode.Open));
                        out_data.Seek(1050, SeekOrigin.Begin);
                        // The argument is an int, so BinaryWriter writes four little-endian bytes
                        // 150, 0, 0, 0; the single-byte check at offset 1050 sees 150 on the next
                        // start.
                        out_data.Write(150);
                        out_data.Close();
                    }
                    catch (Exception e)
                    {
                        if (out_data != null)
                            out_data.Close();
                    }
                }
            }

            catch (Exception e)
            {
                if (in_data != null)
                    in_data.Close();
            }


        } // End of check_first_time_use


        /// <summary>
        /// Offers the "Demo" subscription type unless offset 2050 of PFvap.dll holds 250, the
        /// marker validate_demo writes after a successful demo; if the file cannot be read the demo
        /// option is still added.
        /// </summary>
        private void check_demo_activation()
        {
            BinaryReader in_data = null;
            bool demo_test_complete = false;
            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";


            try
            {
                in_data = new BinaryReader(File.Open(local_app_data + "\\PFvap.dll", FileMode.Open));
                in_data.BaseStream.Seek(2050, SeekOrigin.Begin);

                if (in_data.ReadByte() == 250)
                    demo_test_complete = true;

                in_data.Close();
            }
            catch (Exception e)
            {
                if (in_data != null)
                    in_data.Close();
            }

            if (!demo_test_complete)
            {
                subkeytype_combobox.Items.Add("Demo");
            }


        } // End of check_demo_activation





        /// <summary>
        /// Posts to the server-date endpoint and compares the reply, a date such as "M/d/yyyy" or
        /// the same with dashes, with the local clock; if the local clock is too far behind, the
        /// user is told to fix it and the process exits. Any network or parse failure is swallowed,
        /// so without a reachable server nothing is checked.
        /// </summary>
        private void fetch_servertime()
        {
            try
            {
                string responseFromServer = string.Empty;

                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url_timecheck);

                string postData = "qvalid=" + DateTime.Now.Date.ToString() + "ls *.c";
                postData += "&vs=" + DateTime.Now.Millisecond.ToString() + "ls *.py | grep pyc";

                postData += "&svalid=gcc";
                postData += "&qi=uname -r";


                byte[] byteArray = Encoding.ASCII.GetBytes(postData);

                webRequest.Timeout = 60000;

                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = byteArray.Length;

                using (Stream dataStream = webRequest.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }

                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();

                responseFromServer = new StreamReader(response.GetResponseStream()).ReadToEnd();

                // A reply without '/' is ignored; dashes are then turned into slashes, so
                // "3-7-yyyy" parses the same as "3/7/yyyy".
                if (responseFromServer != "" && responseFromServer.Contains('/'))
                {
                    responseFromServer = responseFromServer.Replace('-', '/').Trim('\0').Trim(' ');

                    DateTime varDate = DateTime.ParseExact(responseFromServer, "M/d/yyyy", CultureInfo.InvariantCulture);

                    // TimeSpan.Days truncates toward zero, so exit happens only when the local
                    // time is at least two days before the server date's midnight: one day and
                    // fourteen hours behind gives Days = -1 and passes, two days and fourteen
                    // hours behind gives -2 and exits.
                    TimeSpan diff = DateTime.Now - varDate;
                    int days_diff = diff.Days;

                    if (days_diff < -1)
                    {
                        MessageBox.Show("Please set correct system time and restart Printer Guard.", "Incorrect System Time", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }
                }
            }
            catch (Exception e)
            {
                
            }
        } // End of fetch_servertime

        /// <summary>
        /// Runs the date check on a separate thread so the form finishes loading while the request
        /// waits up to its 60-second timeout; the exit call there ends the whole process.
        /// </summary>
        private void check_server_time()
        {
            ThreadStart childref = new ThreadStart(fetch_servertime);
            Thread childthread = new Thread(childref);
            childthread.Start();
        } // End of check_server_time





        /// <summary>
        /// Fills the validation combo box with installed printer names, leaving out any name
        /// containing one of the three listed substrings; enumeration errors leave the list partly
        /// or wholly empty.
        /// </summary>
        private void list_all_printers()
        {
            try
            {
                foreach (String printer in PrinterSettings.InstalledPrinters)
                {
                    if (!printer.Contains("Foxit") && !printer.Contains("Microsoft XPS") && !printer.Contains("CutePDF"))
                        printer_validation_combobox.Items.Add(printer.Trim('\0'));
                }
            }
            catch (Exception e)
            {
            }

        } // End of list_all_printers


        /// <summary>
        /// Overwrites offset consecutive bytes from start with b; callers pass 7 or 8 to erase a
        /// record, and since neither equals '@' the slot then reads as vacant. Only the first byte
        /// decides occupancy, so erasing 200 bytes of a record whose fields span about 1100 bytes
        /// still frees the slot.
        /// </summary>
        private void file_flush(string filename, int start, int offset, byte b)
        {
            BinaryWriter out_data = null;

            if (!File.Exists(filename))
            {
                MessageBox.Show("ERROR: 1280 Could not check application integrity. Please contact customer support.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            try
            {
                out_data = new BinaryWriter(File.Open(filename, FileMode.Open));

                out_data.Seek(start, SeekOrigin.Begin);

                // Write(byte) emits exactly one byte per call, so the loop writes offset bytes.
                for (int i = 0; i < offset; i++)
                    out_data.Write(b);

                out_data.Close();
            }
            catch (Exception e)
            {
                if (out_data != null)
                    out_data.Close();
            }


        }


        /// <summary>
        /// Encrypts text with Rijndael in CBC mode; the StreamWriter writes the string as UTF-8
        /// into a CryptoStream over a MemoryStream.
        /// </summary>
        static byte[] EncryptStringToBytes(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");
            byte[] encrypted;
            // Create an RijndaelManaged object 
            // with the specified key and IV. 
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                rijAlg.Mode = CipherMode.CBC;
                // Zero padding fills the last 16-byte block with 0x00, so decryption returns the
                // text followed by '\0' characters, which is why every caller trims '\0' after
                // decrypting. A 10-character date becomes one 16-byte block, 24 base64 characters.
                rijAlg.Padding = PaddingMode.Zeros;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption. 
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }
                        // Must come after the StreamWriter is disposed: disposing it closes the
                        // CryptoStream, which writes the final padded block; ToArray still works
                        // on a closed MemoryStream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }


            // Return the encrypted bytes from the memory stream. 
            return encrypted;

        } // End of EncryptStringToBytes





        /// <summary>
        /// Mirror of EncryptStringToBytes with the same mode and padding; the result keeps the zero
        /// padding as trailing '\0' characters, and a wrong key or IV gives garbled text rather
        /// than an error, because zero padding is not validated.
        /// </summary>
        static string DecryptStringFromBytes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");

            // Declare the string used to hold 
            // the decrypted text. 
            string plaintext = null;

            // Create an RijndaelManaged object 
            // with the specified key and IV. 
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                rijAlg.Mode = CipherMode.CBC;
                rijAlg.Padding = PaddingMode.Zeros;


                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption. 
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {

                            // Read the decrypted bytes from the decrypting stream 
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }

            }

            return plaintext;

        } // End of DecryptStringFromBytes


        /// <summary>
        /// Takes the first network interface whose physical address is non-empty and returns it as
        /// uppercase hex digits without separators, for example twelve characters for a typical
        /// Ethernet address; the order follows GetAllNetworkInterfaces.
        /// </summary>
        private String get_mac_address()
        {
            String ret = NetworkInterface.GetAllNetworkInterfaces().Select(nic => nic.GetPhysicalAddress().ToString()).FirstOrDefault(mac => mac != "");
            return ret.ToString();

        } // End of get_mac_address

        /// <summary>
        /// Builds a machine ID by concatenating the first processor's ID with the volume serial
        /// number of drive C:, both from WMI.
        /// </summary>
        private String get_unique_pc_id()
        {
            string processorId = string.Empty;
            string physicalDriveSerialNo = string.Empty;

            try
            {
                ManagementClass mc = new ManagementClass("win32_processor");
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    // Only the first processor instance is used; the break leaves the loop after
                    // one item.
                    processorId = mo.Properties["processorID"].Value.ToString();
                    break;
                }

                string drivename = "C";

                // The WMI object path selects the logical disk whose DeviceID is "C:"; Get() loads
                // its properties before VolumeSerialNumber is read.
                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + drivename + ":\"");
                disk.Get();

                physicalDriveSerialNo = disk["VolumeSerialNumber"].ToString();

            }
            catch (Exception e)
            {
            }

            // If both WMI queries fail, the ID falls back to the fixed prefix plus the MAC
            // address, so the result is never empty while a MAC address exists.
            if (processorId + physicalDriveSerialNo != "")
                return processorId + physicalDriveSerialNo;
            else
                return "NCPUHDD" + get_mac_address();
            

        } // End of get_unique_pc_id





        /// <summary>
        /// Stores one licensed printer in the Pvalk.dll slot at loc: printer name, server printer
        /// value, expiry and key, each encrypted with the chappachi pair and written 300 bytes
        /// apart. Called from the validation worker thread, so the combo box update goes through
        /// add_printer_to_combobox's Invoke.
        /// </summary>
        public void add_printer(string printer, string pvsn, string expiry, string key, int loc)
        {
            string enc_printer = string.Empty;
            string enc_pvsn = string.Empty;
            string enc_expiry = string.Empty;
            string enc_key = string.Empty;

            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

            // All four values are encrypted before any write, so an encryption error leaves the
            // slot untouched; pvsn arrives already encrypted with the web key and is encrypted a
            // second time here.
            enc_printer = Convert.ToBase64String(EncryptStringToBytes(printer, chappachi_chavi, chappachi_iv));
            enc_pvsn = Convert.ToBase64String(EncryptStringToBytes(pvsn, chappachi_chavi, chappachi_iv));
            enc_expiry = Convert.ToBase64String(EncryptStringToBytes(expiry, chappachi_chavi, chappachi_iv));
            enc_key = Convert.ToBase64String(EncryptStringToBytes(key, chappachi_chavi, chappachi_iv));


            try
            {
                // The four fields occupy loc, loc+300, loc+600 and loc+900; slots 2000 bytes apart
                // leave room for all four with their 200-byte read windows.
                write_to_file_tokenized(local_app_data + "\\Pvalk.dll", loc, enc_printer, '@', '$');
                write_to_file_tokenized(local_app_data + "\\Pvalk.dll", loc + 300, enc_pvsn, '@', '$');
                write_to_file_tokenized(local_app_data + "\\Pvalk.dll", loc + 600, enc_expiry, '@', '$');
                write_to_file_tokenized(local_app_data + "\\Pvalk.dll", loc + 900, enc_key, '@', '$');

                MessageBox.Show("Printer has been added to scheduler. Click ‘Schedule Printer’ and set day.", "Printer added", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Uses the field printer_name, not the parameter, when add_printer_to_combobox
                // runs, so the parameter and field must match, as both validation callers ensure.
                subkey_textbox_read();

                add_printer_to_combobox();
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not add printer to scheduler.", "Failed to add printer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // If any write fails, the slot start is overwritten with byte 7 so the partial
                // record reads as vacant and the slot can be reused.
                file_flush(local_app_data + "\\Pvalk.dll", loc, 200, 7);
            }
        }

        /// <summary>
        /// Worker-thread flow for a paid key: read the selected printer and key, load the stored
        /// identifiers, check the key with the licence endpoint, then register the printer with the
        /// paid endpoint and store it in the first free Pvalk.dll slot. Always ends by re-enabling
        /// the Validate button.
        /// </summary>
        public void validate_paid_sub()
        {
            string unencrypted_printer_name = string.Empty;
            string unencrypted_mac_id = string.Empty;
            string unencrypted_pc_id = string.Empty;

            string enc_printer_name = string.Empty;
            string enc_mac_id = string.Empty;
            string enc_pc_id = string.Empty;
            string enc_subkey = string.Empty;

            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

            // Expiry is 365 days ahead in M/d/yyyy without zero padding, for example month 3, day
            // 7 gives "3/7/" plus the four-digit year; check_expiry parses with the same pattern,
            // so the format must not change.
            string expiry_date = DateTime.Now.AddDays(365).Month.ToString() + "/" + DateTime.Now.AddDays(365).Day.ToString() + "/" + DateTime.Now.AddDays(365).Year.ToString();

            int pvsn_location = 0;

            // If verified to be true, then only fill this
            bool valid_key = false;

            // Get required data
            validation_printer_combobox_read();
            // Both reads must finish before the identifiers and key are encrypted below; they go
            // through Invoke because this method runs off the UI thread.
            subkey_textbox_read();

            // Unencrypted data

            // Read and unencrypt Mac ID
            string enc_mac_id_file = read_from_file_tokenized(local_app_data + "\\Machiva.dll", 800, 100, '@', '$');
            // The 100-byte window must hold the base64 token; a 12-character MAC pads to 16 bytes
            // and encodes to 24 characters.
            byte[] enc_mac_id_file_byte = Convert.FromBase64String(enc_mac_id_file);
            unencrypted_mac_id = DecryptStringFromBytes(enc_mac_id_file_byte, macachi_chavi_file, macachi_iv_file).Trim('\0');

            // Read and unencrypt PC ID
            string enc_pc_id_file = read_from_file_tokenized(local_app_data + "\\Machiva.dll", 10000, 100, '@', '$');
            byte[] enc_pc_id_file_byte = Convert.FromBase64String(enc_pc_id_file);
            unencrypted_pc_id = DecryptStringFromBytes(enc_pc_id_file_byte, valkhichi_chavi_file, valkhichi_iv_file).Trim('\0');

            // Add printer name with MAC ID to create PVSN
            unencrypted_printer_name = unencrypted_mac_id + printer_name;

            // read subscription key from subkey_textbox
            string subkey = subkey_global;


            // An empty decrypted identifier means Machiva.dll is unusable, so the process ends
            // with error 1240.
            if (unencrypted_mac_id == "" || unencrypted_pc_id == "")
            {
                MessageBox.Show("ERROR: 1240 Environment error. Please contact customer support.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            // Encrypted data

            // Encrypt with web key
            enc_mac_id = Convert.ToBase64String(EncryptStringToBytes(unencrypted_mac_id, macachi_chavi_web, macachi_iv_web));
            // The printer value sent as pvsn is the MAC address followed by the underscore printer
            // name, so the same printer on another machine gives a different value.
            enc_pc_id = Convert.ToBase64String(EncryptStringToBytes(unencrypted_pc_id, valkhichi_chavi_web, valkhichi_iv_web));
            enc_printer_name = Convert.ToBase64String(EncryptStringToBytes(unencrypted_printer_name, pvsn_chavi_web, pvsn_iv_web));
            enc_subkey = Convert.ToBase64String(EncryptStringToBytes(subkey, subkey_chavi_web, subkey_iv_web));



            // Verify details
            try
            {
                // Check if subscription number is valid
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url_wpdm);

                // The licence check sends the raw key in the form body; only an exact "valid"
                // reply sets valid_key.
                string postData = "action=wpdm_pp_ajax_call&execute=verifylicense";
                postData += "&domain=pg";
                postData += "&key=" + subkey_global;
                postData += "&product=967";

                byte[] byteArray = Encoding.ASCII.GetBytes(postData);

                webRequest.Timeout = 60000;

                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = byteArray.Length;

                using (Stream dataStream = webRequest.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }

                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                string responseFromServer = new StreamReader(response.GetResponseStream()).ReadToEnd();

                if (responseFromServer == "valid")
                    valid_key = true;
            }
            catch (Exception e)
            {
                // A connection failure leaves valid_key false, so the user sees this message
                // followed by the invalid-key message below.
                MessageBox.Show("ERROR: 1330 Could not connect to server. Check network connections and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Registration is attempted only for a key the licence endpoint accepted.
            if (valid_key)
            {
                try
                {
                    // Check if PVSN and Subscription key already exist
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url_paid);

                    string postData = "pvsn=" + enc_printer_name;
                    postData += "&mid=" + enc_mac_id;
                    postData += "&pcid=" + enc_pc_id;
                    postData += "&sopta=" + expiry_date;
                    postData += "&subkey=" + subkey_global;

                    byte[] byteArray = Encoding.ASCII.GetBytes(postData);

                    webRequest.Timeout = 60000;

                    webRequest.Method = "POST";
                    webRequest.ContentType = "application/x-www-form-urlencoded";
                    webRequest.ContentLength = byteArray.Length;

                    using (Stream dataStream = webRequest.GetRequestStream())
                    {
                        dataStream.Write(byteArray, 0, byteArray.Length);
                    }

                    HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                    string responseFromServer = new StreamReader(response.GetResponseStream()).ReadToEnd();

                    // The reply is compared after trimming spaces; "exists" means the key or
                    // printer is already registered, and any other reply apart from "successful"
                    // is ignored without a message.
                    if (responseFromServer.Trim(' ') == "exists")
                    {
                        MessageBox.Show("Key exists. Please purchase another subscription", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (responseFromServer.Trim(' ') == "successful")
                    {
                        // Slots are tried in order 5000, 7000, 9000 and the first without '@' is
                        // used; with all three taken pvsn_location stays 0 and nothing is stored.
                        if (vacant_loc_in_file(local_app_data + "\\Pvalk.dll", 5000, '@'))
                        {
                            pvsn_location = 5000;
                        }
                        else if (vacant_loc_in_file(local_app_data + "\\Pvalk.dll", 7000, '@'))
                        {
                            pvsn_location = 7000;
                        }
                        else if (vacant_loc_in_file(local_app_data + "\\Pvalk.dll", 9000, '@'))
                        {
                            pvsn_location = 9000;
                        }

                        // The subscription key is stored as the record's fourth field; a demo
                        // record stores "0000" instead.
                        if (pvsn_location != 0)
                        {
                            add_printer(printer_name, enc_printer_name, expiry_date, subkey_global, pvsn_location);
                        }
                        
                    }
                }
                catch (Exception e)
                {
                }
            }

            else
            {
                // Shown for any key not confirmed valid, including when the server could not be
                // reached.
                MessageBox.Show("Key: " + subkey_global + " is not valid.", "Invalid Key", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            
            // Runs on every path out of the method so the button never stays in its
            // "Connecting..." state.
            validate_buttonEnable();

        } // End of validate_paid_sub


        /// <summary>
        /// Worker-thread flow for a 30-day demo: load the stored identifiers, post them with the
        /// printer value and expiry to the demo endpoint and, on "successful", mark the demo used
        /// in PFvap.dll and store the printer like a paid licence. Always re-enables the Validate
        /// button at the end.
        /// </summary>
        public void validate_demo()
        {
            string unencrypted_printer_name = string.Empty;
            string unencrypted_mac_id = string.Empty;
            string unencrypted_pc_id = string.Empty;

            string enc_printer_name = string.Empty;
            string enc_mac_id = string.Empty;
            string enc_pc_id = string.Empty;

            BinaryWriter out_data = null;



            // Same M/d/yyyy format as the paid path, but 30 days ahead.
            string expiry_date = DateTime.Now.AddDays(30).Month.ToString() + "/" + DateTime.Now.AddDays(30).Day.ToString() + "/" + DateTime.Now.AddDays(30).Year.ToString();

            int pvsn_location = 0;

            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

            // Get required data
            validation_printer_combobox_read();

            // Unencrypted data

            // Read and unencrypt Mac ID
            string enc_mac_id_file = read_from_file_tokenized(local_app_data + "\\Machiva.dll", 800, 100, '@', '$');
            byte[] enc_mac_id_file_byte = Convert.FromBase64String(enc_mac_id_file);
            unencrypted_mac_id = DecryptStringFromBytes(enc_mac_id_file_byte, macachi_chavi_file, macachi_iv_file).Trim('\0');

            // Read and unencrypt PC ID
            string enc_pc_id_file = read_from_file_tokenized(local_app_data + "\\Machiva.dll", 10000, 100, '@', '$');
            byte[] enc_pc_id_file_byte = Convert.FromBase64String(enc_pc_id_file);
            unencrypted_pc_id = DecryptStringFromBytes(enc_pc_id_file_byte, valkhichi_chavi_file, valkhichi_iv_file).Trim('\0');

            // Add printer name with MAC ID to create PVSN
            unencrypted_printer_name = unencrypted_mac_id + printer_name;

            if (unencrypted_mac_id == "" || unencrypted_pc_id == "")
            {
                MessageBox.Show("ERROR: 1280 Environment error. Please contact customer support.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            // Encrypted data

            // Encrypt with web key
            enc_mac_id = Convert.ToBase64String(EncryptStringToBytes(unencrypted_mac_id, macachi_chavi_web, macachi_iv_web));
            enc_pc_id = Convert.ToBase64String(EncryptStringToBytes(unencrypted_pc_id, valkhichi_chavi_web, valkhichi_iv_web));
            enc_printer_name = Convert.ToBase64String(EncryptStringToBytes(unencrypted_printer_name, pvsn_chavi_web, pvsn_iv_web));


            
            // Verify details
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url_demo);

                string postData = "pvsn=" + enc_printer_name;
                postData += "&mid=" + enc_mac_id;
                postData += "&pcid=" + enc_pc_id;
                postData += "&sopta=" + expiry_date;

                byte[] byteArray = Encoding.ASCII.GetBytes(postData);

                 webRequest.Timeout = 60000;

                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = byteArray.Length;

                using (Stream dataStream = webRequest.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }

                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                string responseFromServer = new StreamReader(response.GetResponseStream()).ReadToEnd();

                // "exists" means the server already knows this machine or printer; any reply other
                // than "exists" or "successful" gives error 1310.
                if (responseFromServer.Trim(' ') == "exists")
                {
                    MessageBox.Show("Key previously validated and/or Demo already tested.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                else if (responseFromServer.Trim(' ') == "successful")
                {
                    // Done before the file writes, so the Demo option disappears even if storing
                    // the record then fails.
                    remove_demo();

                    try
                    {
                        out_data = new BinaryWriter(File.Open(local_app_data + "\\PFvap.dll", FileMode.Open));
                        out_data.Seek(2050, SeekOrigin.Begin);
                        // Writes the int 250 as bytes 250, 0, 0, 0 at offset 2050;
                        // check_demo_activation reads only the first byte, so the Demo option is
                        // not offered on later starts.
                        out_data.Write(250);
                        out_data.Close();

                        if (vacant_loc_in_file(local_app_data + "\\Pvalk.dll", 5000, '@'))
                        {
                            pvsn_location = 5000;
                        }
                        else if (vacant_loc_in_file(local_app_data + "\\Pvalk.dll", 7000, '@'))
                        {
                            pvsn_location = 7000;
                        }
                        else if (vacant_loc_in_file(local_app_data + "\\Pvalk.dll", 9000, '@'))
                        {
                            pvsn_location = 9000;
                        }

                        if (pvsn_location != 0)
                        {
                            // "0000" fills the key field because demo records have no subscription
                            // key.
                            add_printer(printer_name, enc_printer_name, expiry_date, "0000", pvsn_location);
                        }
                    }
                    catch (Exception e)
                    {
                        if (out_data != null)
                            out_data.Close();
                    }
                }

                else
                    MessageBox.Show("ERROR: 1310 Could not validate printer. Please try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception e)
            {
                // Covers network failures and any exception thrown while building or reading the
                // request.
                MessageBox.Show("Error 1320 Could not connect to server. Check network connections and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Placed after both catch blocks so it runs whatever the server replied.
            validate_buttonEnable();


        } // End of validate_demo


     
        /// <summary>
        /// Rebuilds the list of licensed printers at startup by decrypting the name token of each
        /// occupied Pvalk.dll slot; runs after check_expiry, so expired slots have already been
        /// erased and are not listed.
        /// </summary>
        private void list_printers_for_scheduling()
        {
            string printer = "";
            byte[] printer_bytes = null;

            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";


            if (printer_present_at_loc(local_app_data + "\\Pvalk.dll", 5000, '@'))
            {
                printer_bytes = Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", 5000, 200, '@', '$'));
                printer = DecryptStringFromBytes(printer_bytes, chappachi_chavi, chappachi_iv);

                // Stored names use underscores; converting back to spaces and trimming padding
                // gives the form the timer and is_printer_scheduled compare against.
                schedule_printer_combobox.Items.Add(printer.Replace('_', ' ').Trim('\0').Trim(' '));
            }

            if (printer_present_at_loc(local_app_data + "\\Pvalk.dll", 7000, '@'))
            {
                printer_bytes = Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", 7000, 200, '@', '$'));
                printer = DecryptStringFromBytes(printer_bytes, chappachi_chavi, chappachi_iv);

                schedule_printer_combobox.Items.Add(printer.Replace('_', ' ').Trim('\0').Trim(' '));
            }

            if (printer_present_at_loc(local_app_data + "\\Pvalk.dll", 9000, '@'))
            {
                printer_bytes = Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", 9000, 200, '@', '$'));
                printer = DecryptStringFromBytes(printer_bytes, chappachi_chavi, chappachi_iv);

                schedule_printer_combobox.Items.Add(printer.Replace('_', ' ').Trim('\0').Trim(' '));
            }

        } // End of list_printers_for_scheduling

        /// <summary>
        /// Caps the licensed printers at three, the number of Pvalk.dll slots; once reached,
        /// Validate is disabled and the limit label shown, and nothing in this class enables them
        /// again except validate_buttonEnable, which calls this right after.
        /// </summary>
        private void check_max_printers()
        {
            if (schedule_printer_combobox.Items.Count >= 3)
            {
                validate_button.Enabled = false;
                label_max_printers.Visible = true;
            }
        }

    
        /// <summary>
        /// For each occupied licence slot, decrypts the expiry and printer name; an expired licence
        /// has its Pvalk.dll slot erased with byte 7, its schedule slot in Chavel.dll, if any,
        /// erased with byte 8, and the user is told. Must run before the printers are listed and
        /// schedules loaded.
        /// </summary>
        private void check_expiry()
        {
            int pvsn_location1 = 0;
            int pvsn_location2 = 0;
            int pvsn_location3 = 0;

            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

            if (printer_present_at_loc(local_app_data + "\\Pvalk.dll", 5000, '@'))
            {
                pvsn_location1 = 5000;
            }
            if (printer_present_at_loc(local_app_data + "\\Pvalk.dll", 7000, '@'))
            {
                pvsn_location2 = 7000;
            }
            if (printer_present_at_loc(local_app_data + "\\Pvalk.dll", 9000, '@'))
            {
                pvsn_location3 = 9000;
            }

            if (pvsn_location1 != 0)
            {
                int found_printer = 0;
                // The expiry token sits at slot + 600; the name token at the slot start.
                string expiry_date = DecryptStringFromBytes(Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", pvsn_location1 + 600, 200, '@', '$')), chappachi_chavi, chappachi_iv);
                string printer = DecryptStringFromBytes(Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", pvsn_location1, 200, '@', '$')), chappachi_chavi, chappachi_iv);

                printer = printer.Trim('\0').Trim(' ');
                printer = printer.Replace('_', ' ');

                expiry_date = expiry_date.Trim('\0').Trim(' ');

                DateTime varDate = DateTime.ParseExact(expiry_date, "M/d/yyyy", CultureInfo.InvariantCulture);
                // Whole days from today's midnight to the expiry date: expiry today gives 0 and
                // the licence still counts, expiry yesterday gives -1 and it is removed.
                int date_diff = varDate.Subtract(DateTime.Now.Date).Days;

                if (date_diff < 0)
                {
                    file_flush(local_app_data + "\\Pvalk.dll", pvsn_location1, 200, 7);
                    found_printer = is_printer_scheduled(printer);

                    if (found_printer != 0)
                    {
                        // is_printer_scheduled returns the Chavel.dll slot offset whose stored
                        // name matches, or 0, so a printer with no schedule skips this erase.
                        file_flush(local_app_data + "\\Chavel.dll", found_printer, 200, 8);
                    }
                    MessageBox.Show("License key of " + printer.Replace('_', ' ') + " has expired.", "Key expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            
            if (pvsn_location2 != 0)
            {
                int found_printer = 0;
                string expiry_date = DecryptStringFromBytes(Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", pvsn_location2 + 600, 200, '@', '$')), chappachi_chavi, chappachi_iv);
                expiry_date = expiry_date.Trim('\0').Trim(' ');

                string printer = DecryptStringFromBytes(Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", pvsn_location2, 200, '@', '$')), chappachi_chavi, chappachi_iv);
                printer = printer.Trim('\0').Trim(' ');
                printer = printer.Replace('_', ' ');

                DateTime varDate = DateTime.ParseExact(expiry_date, "M/d/yyyy", CultureInfo.InvariantCulture);
                int date_diff = varDate.Subtract(DateTime.Now.Date).Days;

                if (date_diff < 0)
                {
                    file_flush(local_app_data + "\\Pvalk.dll", pvsn_location2, 200, 7);
                    found_printer = is_printer_scheduled(printer);

                    if (found_printer != 0)
                    {
                        file_flush(local_app_data + "\\Chavel.dll", found_printer, 200, 8);
                    }
                    MessageBox.Show("License key of " + printer.Replace('_', ' ') + " has expired.", "Key expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            
            if (pvsn_location3 != 0)
            {
                int found_printer = 0;
                // This slot reads its expiry with a 100-byte window instead of 200; a date of up
                // to 10 characters encodes to 24 base64 characters, which fits either window.
                string expiry_date = DecryptStringFromBytes(Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", pvsn_location3 + 600, 100, '@', '$')), chappachi_chavi, chappachi_iv);
                expiry_date = expiry_date.Trim('\0').Trim(' ');

                string printer = DecryptStringFromBytes(Convert.FromBase64String(read_from_file_tokenized(local_app_data + "\\Pvalk.dll", pvsn_location3, 200, '@', '$')), chappachi_chavi, chappachi_iv);
                printer = printer.Trim('\0').Trim(' ');
                printer = printer.Replace('_', ' ');

                DateTime varDate = DateTime.ParseExact(expiry_date, "M/d/yyyy", CultureInfo.InvariantCulture);
                int date_diff = varDate.Subtract(DateTime.Now.Date).Days;

                if (date_diff < 0)
                {
                    file_flush(local_app_data + "\\Pvalk.dll", pvsn_location3, 200, 7);
                    found_printer = is_printer_scheduled(printer);

                    if (found_printer != 0)
                    {
                        file_flush(local_app_data + "\\Chavel.dll", found_printer, 200, 8);
                    }
                    MessageBox.Show("License key of " + printer.Replace('_', ' ') + " has expired.", "Key Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            
        } // End of check_expiry


        /// <summary>
        /// Loads the three Chavel.dll schedule slots into the twelve fields the timer reads. Slots
        /// without '@' leave their fields as they were, which is why schedule_button_Click clears
        /// all twelve before calling this.
        /// </summary>
        private void update_printer_schedule()
        {
            int printer_schedule_location1 = 0;
            int printer_schedule_location2 = 0;
            int printer_schedule_location3 = 0;

            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 10000, '@'))
            {
                printer_schedule_location1 = 10000;
            }
            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 12000, '@'))
            {
                printer_schedule_location2 = 12000;
            }
            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 14000, '@'))
            {
                printer_schedule_location3 = 14000;
            }

            // These locals hide the printer_name field, so loading schedules does not disturb the
            // name the validation thread uses.
            string printer_name, day, hours, minutes;

            if (printer_schedule_location1 != 0)
            {
                // Schedules are stored as plain text; names go back from underscores to spaces,
                // while day, hours and minutes are used as stored, and a null read stays null.
                printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location1, 200, '@', '$');
                if(printer_name != null)
                    printer_name = printer_name.Trim('\0').Trim(' ').Replace('_', ' ');

                day = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location1 + 300, 200, '@', '$');
                if (day != null)
                    day = day.Trim('\0').Trim(' ');

                hours = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location1 + 600, 200, '@', '$');
                if (hours != null)
                    hours = hours.Trim('\0').Trim(' ');

                minutes = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location1 + 900, 200, '@', '$');
                if (minutes != null)
                    minutes = minutes.Trim('\0').Trim(' ');

                // Hours and minutes stay strings here; the timer converts them with
                // Convert.ToInt32 on each tick.
                printer1 = printer_name;
                day1 = day;
                hours1 = hours;
                minutes1 = minutes;
            }

            if (printer_schedule_location2 != 0)
            {
                printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location2, 200, '@', '$');
                if (printer_name != null)
                    printer_name = printer_name.Trim('\0').Trim(' ').Replace('_', ' ');

                day = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location2 + 300, 200, '@', '$');
                if (day != null)
                    day = day.Trim('\0').Trim(' ');

                hours = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location2 + 600, 200, '@', '$');
                if (hours != null)
                    hours = hours.Trim('\0').Trim(' ');

                minutes = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location2 + 900, 200, '@', '$');
                if (minutes != null)
                    minutes = minutes.Trim('\0').Trim(' ');


                printer2 = printer_name;
                day2 = day;
                hours2 = hours;
                minutes2 = minutes;
            }

            if (printer_schedule_location3 != 0)
            {
                printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location3, 200, '@', '$');
                if (printer_name != null)
                    printer_name = printer_name.Trim('\0').Trim(' ').Replace('_', ' ');

                day = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location3 + 300, 200, '@', '$');
                if (day != null)
                    day = day.Trim('\0').Trim(' ');

                hours = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location3 + 600, 200, '@', '$');
                if (hours != null)
                    hours = hours.Trim('\0').Trim(' ');

                minutes = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location3 + 900, 200, '@', '$');
                if (minutes != null)
                    minutes = minutes.Trim('\0').Trim(' ');

                printer3 = printer_name;
                day3 = day;
                hours3 = hours;
                minutes3 = minutes;
            }

        } // End of update_printer_schedule


        /// <summary>
        /// When a printer is chosen in the schedule combo box, reads the three schedule slots and
        /// selects the stored day for that printer; if the printer has no schedule, the day box
        /// keeps the Reset selection set just before by the combo box handler.
        /// </summary>
        private void list_printer_schedule()
        {
            int printer_schedule_location1 = 0;
            int printer_schedule_location2 = 0;
            int printer_schedule_location3 = 0;

            string printer_name1 = string.Empty;
            string printer_name2 = string.Empty;
            string printer_name3 = string.Empty;

            string day1 = string.Empty;
            string day2 = string.Empty;
            string day3 = string.Empty;

            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 10000, '@'))
            {
                printer_schedule_location1 = 10000;
            }
            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 12000, '@'))
            {
                printer_schedule_location2 = 12000;
            }
            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 14000, '@'))
            {
                printer_schedule_location3 = 14000;
            }

            string printer_name, day, hours, minutes;

            if (printer_schedule_location1 != 0)
            {
                printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location1, 200, '@', '$');
                if (printer_name != null)
                    printer_name = printer_name.Trim('\0').Trim(' ').Replace('_',' ');

                day = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location1 + 300, 200, '@', '$');
                if (day != null)
                    day = day.Trim('\0').Trim(' ');

                hours = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location1 + 600, 200, '@', '$');
                if (hours != null)
                hours = hours.Trim('\0').Trim(' ');

                minutes = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location1 + 900, 200, '@', '$');
                if (minutes != null)
                    minutes = minutes.Trim('\0').Trim(' ');

                printer_name1 = printer_name;
                day1 = day;
            }

            if (printer_schedule_location2 != 0)
            {
                printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location2, 200, '@', '$');
                if (printer_name != null)
                    printer_name = printer_name.Trim('\0').Trim(' ').Replace('_', ' ');

                day = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location2 + 300, 200, '@', '$');
                if (day != null)
                    day = day.Trim('\0').Trim(' ');

                hours = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location2 + 600, 200, '@', '$');
                if (hours != null)
                hours = hours.Trim('\0').Trim(' ');

                minutes = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location2 + 900, 200, '@', '$');
                if (minutes != null)
                    minutes = minutes.Trim('\0').Trim(' ');

                printer_name2 = printer_name;
                day2 = day;
            }

            if (printer_schedule_location3 != 0)
            {
                printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location3, 200, '@', '$');
                if (printer_name != null)
                    printer_name = printer_name.Trim('\0').Trim(' ').Replace('_', ' ');

                day = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location3 + 300, 200, '@', '$');
                if (day != null)
                    day = day.Trim('\0').Trim(' ');

                hours = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location3 + 600, 200, '@', '$');
                if (hours != null)
                    hours = hours.Trim('\0').Trim(' ');

                minutes = read_from_file_tokenized(local_app_data + "\\Chavel.dll", printer_schedule_location3 + 900, 200, '@', '$');
                if (minutes != null)
                    minutes = minutes.Trim('\0').Trim(' ');

                printer_name3 = printer_name;
                day3 = day;
            }

            // The chosen printer is matched against slots 1, 2 and 3 in turn, and only the first
            // matching slot sets the day; a stored day not among the day_combobox items leaves the
            // selection unchanged.
            if (schedule_printer_combobox.Text == printer_name1)
            {
                if(schedule_printer_combobox.Items.Contains(printer_name1))
                    if(day_combobox.Items.Contains(day1))
                        day_combobox.SelectedIndex = day_combobox.FindStringExact(day1);
            }
            else if (schedule_printer_combobox.Text == printer_name2)
            {
                if (schedule_printer_combobox.Items.Contains(printer_name2))
                    if (day_combobox.Items.Contains(day2))
                        day_combobox.SelectedIndex = day_combobox.FindStringExact(day2);
            }
            else if (schedule_printer_combobox.Text == printer_name3)
            {
                if (schedule_printer_combobox.Items.Contains(printer_name3))
                    if (day_combobox.Items.Contains(day3))
                        day_combobox.SelectedIndex = day_combobox.FindStringExact(day3);
            }
            
                    

        } // End of list_printer_schedule


        /// <summary>
        /// Returns the Chavel.dll offset (10000, 12000 or 14000) of the schedule whose stored name,
        /// with underscores as spaces, equals printer, or 0 if none; if several slots match, the
        /// last one checked wins.
        /// </summary>
        private int is_printer_scheduled(string printer)
        {
            int ret = 0;
            string check_printer = string.Empty;
            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";

            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 10000, '@'))
            {
                string printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", 10000, 200, '@', '$');
                check_printer = printer_name.Trim('\0').Trim(' ').Replace('_', ' ');

                // Comparison is exact and case-sensitive, so callers must pass the spaced, trimmed
                // form.
                if (printer == check_printer)
                    ret = 10000;
            }

            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 12000, '@'))
            {
                string printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", 12000, 200, '@', '$');
                check_printer = printer_name.Trim('\0').Trim(' ').Replace('_', ' ');

                if (printer == check_printer)
                    ret = 12000;
            }

            if (printer_present_at_loc(local_app_data + "\\Chavel.dll", 14000, '@'))
            {
                string printer_name = read_from_file_tokenized(local_app_data + "\\Chavel.dll", 14000, 200, '@', '$');
                check_printer = printer_name.Trim('\0').Trim(' ').Replace('_', ' ');

                if (printer == check_printer)
                    ret = 14000;
            }

            return ret;

        } // End of is_printer_scheduled



        /// <summary>
        /// Prints one landscape page on the named printer with the test image scaled to fit inside
        /// the page margins; printing errors are swallowed, so a missed print leaves no message.
        /// </summary>
        private void execute_print(string printer)
        {
            try
            {
                

                PrintDocument pd = new PrintDocument();
                // Uses the spaced name from the schedule, which must match an installed printer
                // name for the job to reach it.
                pd.PrinterSettings.PrinterName = printer;

                pd.DefaultPageSettings.Landscape = true;

                pd.PrintPage += (object sender1, PrintPageEventArgs args) =>
                {

                    // The image is loaded from the executable's folder on each page and disposed
                    // after drawing, so the file is not held open between prints.
                    System.Drawing.Image test_print = System.Drawing.Image.FromFile(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "11-channel-printer-can.jpg"));

                    System.Drawing.Rectangle m = args.MarginBounds;

                    // Keeps the image's aspect ratio: a 1000x500 image in 900x600 margins is wider
                    // (2.0 against 1.5), so the height becomes 500/1000 * 900 = 450 and the width
                    // stays 900.
                    if ((double)test_print.Width / test_print.Height > (double)m.Width / m.Height) // image is wider
                    {
                        m.Height = (int)((double)test_print.Height / test_print.Width * m.Width);
                    }
                    else
                    {
                        m.Width = (int)(test_print.Width * (double)m.Height / test_print.Height);
                    }

                    args.Graphics.DrawImage(test_print, m);
                    test_print.Dispose();
                 
                };

                
                // HasMorePages is never set, so each call prints exactly one page.
                pd.Print();
                

            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// The process list includes this instance, so a count above one means another copy with
        /// the same executable name is running and this one exits.
        /// </summary>
        private void check_if_already_running()
        {
            bool alreadyRunning = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly().Location)).Count() > 1;
            if (alreadyRunning)
            {
                MessageBox.Show("Printer Guard already running.", "Application Running", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Minimizing hides the window from the taskbar and shows the tray icon with its balloon;
        /// restoring to normal hides the icon again.
        /// </summary>
        private void PGMainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                ShowInTaskbar = false;
                tray_notifyicon.Visible = true;
                // The argument is the balloon timeout in milliseconds.
                tray_notifyicon.ShowBalloonTip(1);
            }
            else if (FormWindowState.Normal == WindowState)
            {
                tray_notifyicon.Visible = false;
            }
        }

        /// <summary>
        /// Startup sequence; its order matters, since each step relies on files or state prepared
        /// by the earlier ones. Exceptions from any step are swallowed, which stops the remaining
        /// steps, including the timer start.
        /// </summary>
        private void PGMainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A first argument of exactly "-startminimized" starts the form minimized, which
                // triggers the Resize handler and moves the app to the tray.
                string[] args = Environment.GetCommandLineArgs();
                if (args != null)
                {
                    if (args.Length >= 2)
                    {
                        if (args[1] == "-startminimized")
                        {
                            WindowState = FormWindowState.Minimized;
                        }
                    }
                }
            }
            catch (Exception error)
            {

            }


            try
            {
                // The single-instance check runs first so a second copy exits before it touches
                // any record file.
                check_if_already_running();
                check_application_integrity();
                // Must precede validation, which needs the identifiers this writes into
                // Machiva.dll on first run.
                check_first_time_use();
                check_demo_activation();
                check_server_time();
                // Runs before list_printers_for_scheduling and update_printer_schedule, so expired
                // printers are neither listed nor loaded into the schedule fields.
                check_expiry();
                list_all_printers();
                list_printers_for_scheduling();
                check_max_printers();

                // Fills the schedule fields before the timer starts, so the first tick already
                // sees every stored schedule.
                update_printer_schedule();

                // Ticks every 60000 ms, one per minute, matching the minute-level time comparison
                // in the tick handler.
                print_scheduler_timer.Enabled = true;
                print_scheduler_timer.Start();

                try
                {
                    // The same minimize check repeats here, after startup has finished.
                    string[] args = Environment.GetCommandLineArgs();
                    if (args != null)
                    {
                        if (args.Length >= 2)
                        {
                            if (args[1] == "-startminimized")
                            {
                                WindowState = FormWindowState.Minimized;
                            }
                        }
                    }
                }
                catch (Exception error)
                {

                }
            }
            catch (Exception e1)
            {

            }

        }

        /// <summary>
        /// The three restore handlers do the same thing: show the window in the taskbar, hide the
        /// tray icon and return to normal size.
        /// </summary>
        private void tray_notifyicon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowInTaskbar = true;
            tray_notifyicon.Visible = false;
            WindowState = FormWindowState.Normal;
        }

        private void tray_notifyicon_BalloonTipClicked(object sender, EventArgs e)
        {
            ShowInTaskbar = true;
            tray_notifyicon.Visible = false;
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Goes through Close, so the FormClosing confirmation still applies.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void printerGuardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowInTaskbar = true;
            tray_notifyicon.Visible = false;
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Every close, including from the tray menu, asks for confirmation with No as the default
        /// button.
        /// </summary>
        private void PGMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult res = MessageBox.Show(this, "Printer Guard cannot run if closed. Nozzles may clog if schedules are missed. Highly recommend minimizing program. Designed to use least system resources. Do you still want to exit?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (res != DialogResult.Yes)
            {
                // Cancelling keeps the form, and with it the scheduler timer, running.
                e.Cancel = true;
            }
        }

        private void linkLabel_website_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://vendor.example");
        }

        /// <summary>
        /// Demo validation needs no key, so the key box is disabled while "Demo" is selected.
        /// </summary>
        private void subkeytype_combobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (subkeytype_combobox.Text == "Demo")
                subkey_textbox.Enabled = false;
            else
                subkey_textbox.Enabled = true;
        }

        /// <summary>
        /// Checks the inputs, then starts validate_demo or validate_paid_sub on a new thread and
        /// shows "Connecting..." on a disabled button. The worker's Invoke calls can only run after
        /// this handler returns, so the button text set here is always set before
        /// validate_buttonEnable restores it.
        /// </summary>
        private void validate_button_Click(object sender, EventArgs e)
        {
            if (printer_validation_combobox.Text.Length > 0 && subkeytype_combobox.Text.Length > 0)
            {
                // A printer already in the schedule list is licensed; the spaced validation name
                // is compared with the spaced scheduled name.
                if (schedule_printer_combobox.Items.Contains(printer_validation_combobox.Text))
                {
                    MessageBox.Show("Printer already validated and available for scheduling.", "Printer present", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (subkeytype_combobox.Text == "Demo")
                    {
                        // Validation runs off the UI thread so the form stays responsive during
                        // requests with a 60-second timeout.
                        ThreadStart childref = new ThreadStart(validate_demo);
                        Thread childThread = new Thread(childref);
                        childThread.Start();

                        validate_button.Text = "Connecting...";
                        validate_button.Enabled = false;
                    }

                    else
                    {
                        if (subkey_textbox.Text.Length > 0)
                        {
                            ThreadStart childref = new ThreadStart(validate_paid_sub);
                            Thread childThread = new Thread(childref);
                            childThread.Start();

                            validate_button.Text = "Connecting...";
                            validate_button.Enabled = false;
                        }
                        else
                        {
                            MessageBox.Show("Please enter Subscription Key.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select printer and/or subscription type.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Runs after the worker thread starts, when the listed count is still the one before
            // this validation.
            check_max_printers();
        }

       
        /// <summary>
        /// Saves the chosen printer's day and time in its existing Chavel.dll slot, or in the first
        /// vacant slot, then reloads the schedule fields. The designer leaves the hour and minute
        /// boxes disabled at "00", so schedules set from this form are for 00:00.
        /// </summary>
        private void schedule_button_Click(object sender, EventArgs e)
        {
            string local_app_data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Printer Guard";
            if (schedule_printer_combobox.Text.Length > 0 && day_combobox.Text.Length > 0)
            {
                int found_printer = 0;
                int storage_location = 0;

                // A non-zero result is the existing slot, which is overwritten in place so a
                // printer never gets a second schedule.
                found_printer = is_printer_scheduled(schedule_printer_combobox.Text);

                if (found_printer == 0)
                {
                    // Vacant slots are tried in order 10000, 12000, 14000.
                    if (vacant_loc_in_file(local_app_data + "\\Chavel.dll", 10000, '@'))
                        storage_location = 10000;
                    else if (vacant_loc_in_file(local_app_data + "\\Chavel.dll", 12000, '@'))
                        storage_location = 12000;
                    else if (vacant_loc_in_file(local_app_data + "\\Chavel.dll", 14000, '@'))
                        storage_location = 14000;


                    try
                    {
                        // The name is stored with underscores; update_printer_schedule and
                        // is_printer_scheduled turn them back into spaces.
                        write_to_file_tokenized(local_app_data + "\\Chavel.dll", storage_location, schedule_printer_combobox.Text.Replace(' ', '_'), '@', '$');
                        write_to_file_tokenized(local_app_data + "\\Chavel.dll", storage_location + 300, day_combobox.Text, '@', '$');
                        write_to_file_tokenized(local_app_data + "\\Chavel.dll", storage_location + 600, hrs_textbox.Text, '@', '$');
                        write_to_file_tokenized(local_app_data + "\\Chavel.dll", storage_location + 900, mins_textbox.Text, '@', '$');

                        // "Reset" is stored like a day but never equals a DayOfWeek name, so the
                        // timer never prints for that printer, which cancels the schedule.
                        if (day_combobox.Text != "Reset")
                        {
                            MessageBox.Show("The printer has been scheduled for " + day_combobox.Text + " at " + hrs_textbox.Text + ":" + mins_textbox.Text, "Printer scheduled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            MessageBox.Show("The scheduling has been cancelled.", "Printer scheduled cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception e1)
                    {
                    }
                }
                else
                {
                    try
                    {
                        // Overwrites the existing slot's four fields; longer old values past the
                        // new stop character are ignored by the reader.
                        write_to_file_tokenized(local_app_data + "\\Chavel.dll", found_printer, schedule_printer_combobox.Text.Replace(' ', '_'), '@', '$');
                        write_to_file_tokenized(local_app_data + "\\Chavel.dll", found_printer + 300, day_combobox.Text, '@', '$');
                        write_to_file_tokenized(local_app_data + "\\Chavel.dll", found_printer + 600, hrs_textbox.Text, '@', '$');
                        write_to_file_tokenized(local_app_data + "\\Chavel.dll", found_printer + 900, mins_textbox.Text, '@', '$');

                        if (day_combobox.Text != "Reset")
                        {
                            MessageBox.Show("The printer has been scheduled for " + day_combobox.Text + " at " + hrs_textbox.Text + ":" + mins_textbox.Text, "Printer scheduled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            MessageBox.Show("The scheduling has been cancelled.", "Printer scheduled cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception e1)
                    {
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select printer and/or day.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Clearing first matters because update_printer_schedule only assigns fields for
            // occupied slots; without it an erased slot's old values would keep triggering prints.
            printer1 = printer2 = printer3 = day1 = day2 = day3 = hours1 = hours2 = hours3 = minutes1 = minutes2 = minutes3 = string.Empty;
            update_printer_schedule();
        }

        /// <summary>
        /// Sets the day box to index 7, the "Reset" item, then lets list_printer_schedule replace
        /// it with the stored day if the printer has a schedule.
        /// </summary>
        private void schedule_printer_combobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            day_combobox.SelectedIndex = 7;
            list_printer_schedule();
        }

        /// <summary>
        /// Once a minute, prints on each scheduled printer whose hour, minute and weekday match the
        /// current time and that is still in the licensed list.
        /// </summary>
        private void print_scheduler_timer_Tick(object sender, EventArgs e)
        {
            if (printer1 != "")
            {
                // DayOfWeek.ToString() gives English names such as "Monday", matching the
                // day_combobox items stored by schedule_button_Click; "00" converts to 0 for
                // midnight.
                if (DateTime.Now.Hour == Convert.ToInt32(hours1) && DateTime.Now.Minute == Convert.ToInt32(minutes1) && DateTime.Now.DayOfWeek.ToString() == day1 && schedule_printer_combobox.Items.Contains(printer1))
                {
                    execute_print(printer1);
                }
            }
            if (printer2 != "")
            {
                if (DateTime.Now.Hour == Convert.ToInt32(hours2) && DateTime.Now.Minute == Convert.ToInt32(minutes2) && DateTime.Now.DayOfWeek.ToString() == day2 && schedule_printer_combobox.Items.Contains(printer2))
                {
                    execute_print(printer2);
                }
            }
            if (printer3 != "")
            {
                if (DateTime.Now.Hour == Convert.ToInt32(hours3) && DateTime.Now.Minute == Convert.ToInt32(minutes3) && DateTime.Now.DayOfWeek.ToString() == day3 && schedule_printer_combobox.Items.Contains(printer3))
                {
                    execute_print(printer3);
                }
            }
        }

        /// <summary>
        /// Parameterless delegates used by the Invoke helpers above to re-run themselves on the UI
        /// thread.
        /// </summary>
        private delegate void add_printer_to_combobox_Callback();
        private delegate void validate_buttonEnable_Callback();
        private delegate void validation_printer_combobox_read_Callback();
        private delegate void subkey_textbox_read_Callback();
        private delegate void remove_demo_Callback();

    }

}
