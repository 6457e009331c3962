using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VSFBEditor
{
    /// <summary>
    /// A plain telnet session to a controller: it logs in and sends shell commands. Of the options
    /// the host asks about, only suppress-go-ahead is taken; all others are refused.
    /// </summary>
    public class TelnetConnection
    {
        private TcpClient _Socket;
        private int _TimeOutMs = 100;

        public TelnetConnection(string pHost, int pPort)
        {
            _Socket = new TcpClient(pHost, pPort);
        }

        public bool IsConnected
        {
            get { return _Socket.Connected; }
        }

        /// <summary>
        /// Answers the login and password prompts, each awaited up to pTimeOutMs, and gives back
        /// all the host printed. Throws when a prompt does not come.
        /// </summary>
        public string Login(string pUser, string pPass, int pTimeOutMs)
        {
            int OldTimeOut = _TimeOutMs;
            _TimeOutMs = pTimeOutMs;
            try
            {
                string Text = Read();
                if (!Text.TrimEnd().EndsWith(":"))
                    throw new Exception("Failed to connect: no login prompt");
                WriteLine(pUser);
                Text += Read();
                if (!Text.TrimEnd().EndsWith(":"))
                    throw new Exception("Failed to connect: no password prompt");
                WriteLine(pPass);
                return Text + Read();
            }
            finally
            {
                _TimeOutMs = OldTimeOut;
            }
        }

        public void WriteLine(string pCmd)
        {
            byte[] Buf = Encoding.UTF8.GetBytes(pCmd + "\n");
            _Socket.GetStream().Write(Buf, 0, Buf.Length);
        }

        /// <summary>
        /// What the host printed until it has been quiet for the time-out (100 ms, or the login's).
        /// </summary>
        public string Read()
        {
            StringBuilder Text = new StringBuilder();
            do
            {
                Parse(Text);
                Thread.Sleep(_TimeOutMs);
            }
            while (_Socket.Available > 0);
            return Text.ToString();
        }

        private void Parse(StringBuilder pText)
        {
            NetworkStream Stream = _Socket.GetStream();
            while (_Socket.Available > 0)
            {
                int Input = Stream.ReadByte();
                if (Input != (int)Verbs.IAC)
                {
                    pText.Append((char)Input);
                    continue;
                }
                int Verb = Stream.ReadByte();
                if (Verb == (int)Verbs.IAC)
                {
                    pText.Append((char)Verb);
                    continue;
                }
                if (Verb != (int)Verbs.DO && Verb != (int)Verbs.WILL && Verb != (int)Verbs.DONT && Verb != (int)Verbs.WONT)
                    continue;
                int Option = Stream.ReadByte();
                Verbs Answer;
                if (Verb == (int)Verbs.DO)
                    Answer = Option == (int)Options.SGA ? Verbs.WILL : Verbs.WONT;
                else if (Verb == (int)Verbs.WILL)
                    Answer = Option == (int)Options.SGA ? Verbs.DO : Verbs.DONT;
                else
                    continue;
                Stream.Write(new byte[] { (byte)Verbs.IAC, (byte)Answer, (byte)Option }, 0, 3);
            }
        }
    }
}
