// Stands in for the outside programs that the screens start and that can't be had here:
//   ftp.exe       the HIS client downloader (frmGetHisOrder, frmGetHisNurseOrder run it in zyys\ or bqxt\)
//   zyys.exe      the HIS order entry for doctors (started with "userId^indexNumber")
//   bqgl.exe      the HIS order entry for nurses (started with the user id)
//   orderin.exe   the HIS order entry that UCOrderIn starts from HIS\ ("userId,wardCode,bedLabel")
//   IEXPLORE.EXE  Internet Explorer, which UCExamApplyList opens on the image-report address
//   cmd.exe       Windows' command shell, which frmFollowAppointment types "net use" lines into
//   net.exe       Windows' net command, which frmSingleDiseaseReport runs to map the report share
// stubs/his/kit.sh copies this one program under each of those names; it acts on the name it runs
// as. Every run appends a record to the log named by HIS_STANDIN_LOG (else his-standin.log in the
// temp folder), one line each:
//   run: <its own path>
//   dir: <the folder it ran in>
//   arg: <one line per argument>
//   in: <one line per line read from standard input>
// and a blank line after the record.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace HisStandIn
{
    static class Program
    {
        static readonly List<string> linesRead = new List<string>();

        static int Main(string[] args)
        {
            string self = Assembly.GetEntryAssembly().Location;
            int code = 0;
            switch (Path.GetFileNameWithoutExtension(self.Replace('\\', '/')).ToLowerInvariant())
            {
                case "ftp": code = Ftp(); break;
                case "cmd": code = Cmd(); break;
                case "net": code = Net(args, Console.Out); break;
            }
            Record(self, args);
            return code;
        }

        static void Record(string self, string[] args)
        {
            string log = Environment.GetEnvironmentVariable("HIS_STANDIN_LOG");
            if (string.IsNullOrEmpty(log))
                log = Path.Combine(Path.GetTempPath(), "his-standin.log");
            StringBuilder sb = new StringBuilder();
            sb.Append("run: ").Append(self).Append('\n');
            sb.Append("dir: ").Append(Environment.CurrentDirectory).Append('\n');
            foreach (string a in args)
                sb.Append("arg: ").Append(a).Append('\n');
            foreach (string l in linesRead)
                sb.Append("in: ").Append(l).Append('\n');
            sb.Append('\n');
            File.AppendAllText(log, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// The downloader: ftp.ini in the current folder holds "dir=&lt;folder&gt;" and
        /// "file=&lt;name&gt;" lines; each file line copies that file from the folder last named into
        /// the current folder.
        /// </summary>
        static int Ftp()
        {
            if (!File.Exists("ftp.ini"))
            {
                Console.Error.WriteLine("ftp: ftp.ini not found in " + Environment.CurrentDirectory);
                return 1;
            }
            string dir = "";
            foreach (string line in File.ReadAllLines("ftp.ini"))
            {
                int eq = line.IndexOf('=');
                if (eq < 0)
                    continue;
                string key = line.Substring(0, eq).Trim().ToLowerInvariant();
                string value = line.Substring(eq + 1).Trim();
                if (key == "dir")
                    dir = value;
                else if (key == "file")
                {
                    string from = Path.Combine(dir, value);
                    if (!File.Exists(from))
                    {
                        Console.Error.WriteLine("ftp: " + from + " not found");
                        return 1;
                    }
                    File.Copy(from, Path.GetFileName(value), true);
                }
            }
            return 0;
        }

        /// <summary>
        /// The shell: carries out the lines read from standard input until "exit" or the end of
        /// input. It knows "net" and one "&gt;target" redirection of standard output (NUL drops it).
        /// </summary>
        static int Cmd()
        {
            int level = 0;
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                linesRead.Add(line);
                string command = line;
                TextWriter output = Console.Out;
                int gt = IndexOutsideQuotes(line, '>');
                if (gt >= 0)
                {
                    command = line.Substring(0, gt);
                    List<string> target = Split(line.Substring(gt + 1));
                    if (target.Count > 0)
                        output = target[0].Equals("NUL", StringComparison.OrdinalIgnoreCase)
                            ? TextWriter.Null : new StreamWriter(target[0], false);
                }
                List<string> words = Split(command);
                if (words.Count == 0)
                    continue;
                string verb = words[0].ToLowerInvariant();
                if (verb == "exit")
                    break;
                if (verb == "net" || verb == "net.exe")
                    level = Net(words.GetRange(1, words.Count - 1).ToArray(), output);
                else
                {
                    Console.Error.WriteLine("'" + words[0] + "' is not recognized as an internal or external command,");
                    Console.Error.WriteLine("operable program or batch file.");
                    level = 9009;
                }
                output.Flush();
                if (output != Console.Out)
                    output.Dispose();
            }
            return level;
        }

        /// <summary>
        /// "net use \\host[\share] [password] /user:account" maps the share and
        /// "net use \\host /delete" removes it. A mapping needs a host and an account; without
        /// them, and for anything else, a message goes to standard error and the exit code is
        /// not 0, as net.exe does.
        /// </summary>
        static int Net(string[] args, TextWriter output)
        {
            // Mono hands "\\host" on as "\host" when it splits an argument string, so any number
            // of leading backslashes is taken.
            if (args.Length < 2 || !args[0].Equals("use", StringComparison.OrdinalIgnoreCase) || !args[1].StartsWith(@"\"))
            {
                Console.Error.WriteLine("The syntax of this command is:");
                Console.Error.WriteLine();
                Console.Error.WriteLine(@"NET USE \\computername\sharename [password] [/USER:username] | \\computername /DELETE");
                return 1;
            }
            string host = args[1].TrimStart('\\').Split('\\')[0];
            string account = null;
            bool delete = false;
            for (int i = 2; i < args.Length; i++)
            {
                if (args[i].StartsWith("/user:", StringComparison.OrdinalIgnoreCase))
                    account = args[i].Substring("/user:".Length);
                else if (args[i].Equals("/delete", StringComparison.OrdinalIgnoreCase))
                    delete = true;
            }
            if (host.Length == 0)
            {
                Console.Error.WriteLine("System error 53 has occurred.");
                Console.Error.WriteLine();
                Console.Error.WriteLine("The network path was not found.");
                return 2;
            }
            if (!delete && string.IsNullOrEmpty(account))
            {
                Console.Error.WriteLine("System error 1326 has occurred.");
                Console.Error.WriteLine();
                Console.Error.WriteLine("The user name or password is incorrect.");
                return 2;
            }
            if (delete)
                output.WriteLine(@"\\" + host + " was deleted successfully.");
            else
                output.WriteLine("The command completed successfully.");
            return 0;
        }

        static int IndexOutsideQuotes(string text, char c)
        {
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '"')
                    quoted = !quoted;
                else if (text[i] == c && !quoted)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Splits a command line into words as Windows does: blanks part words, double quotes
        /// group and are dropped, so "" is an empty word.
        /// </summary>
        static List<string> Split(string text)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    if (word == null)
                        word = new StringBuilder();
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (word != null)
                        words.Add(word.ToString());
                    word = null;
                }
                else
                {
                    if (word == null)
                        word = new StringBuilder();
                    word.Append(c);
                }
            }
            if (word != null)
                words.Add(word.ToString());
            return words;
        }
    }
}
