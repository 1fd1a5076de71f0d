/*
 * Tests the application context's services and e-mail delivery over SMTP. The context tests and
 * the queued-mail tests wrap their work between initializeClass and a terminate() in a finally
 * block. The e-mail tests start a SmtpListener, a server for one connection on a loopback port
 * that the system picks, and point the configured mail host at the loopback. They then either
 * queue mail on the context's thread pool or send it at once, and check the lines the listener
 * recorded. Waiting on the listener's quit event or a run flag keeps the test thread from reading
 * results before the background work is done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.renvonix.email;
using com.renvonix.email.mime;
using com.renvonix.email.smtp;
using com.renvonix.os;
using com.renvonix.utils;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The application context's services (log file, thread pool, clocks, auditor) and the e-mail
    /// queue that runs on its thread pool, against a small SMTP listener on the loopback.
    /// </summary>
    public class ApplicationContextTests
    {
        public ApplicationContextTests()
        {
            // Calling the empty Ensure runs CoreTestEnvironment's static constructor first, so the
            // temporary install and the redirected folders exist before the core is touched.
            CoreTestEnvironment.Ensure();
        }

        /// <summary>
        /// Signals a wait handle when the thread pool calls Run, so the test can wait for it with a
        /// timeout instead of sleeping a guessed time.
        /// </summary>
        private class Runnable : IThreadRunnable
        {
            internal readonly ManualResetEvent ran = new ManualResetEvent(false);

            public void Run()
            {
                ran.Set();
            }
        }

        [Fact]
        public void ContextLogsRunsThreadsTicksAndAudits()
        {
            string auditFile = Path.Combine(CoreTestEnvironment.Root, "audit.dat");
            // The reporter is given only the log file's name; the path built below shows that the
            // file lands in the roaming profile's product folder, which the test environment
            // points into its temporary root.
            ApplicationContext.initializeClass(new ProblemReporter("context-test.log"), false);
            string logFile = Path.Combine(ApplicationContext.RoamingProfileProductDataPath, "context-test.log");
            try
            {
                Runnable runnable = new Runnable();
                ApplicationContext.assignThreadTo(runnable);
                // Fails if the pool has not run the job within 5 seconds.
                Assert.True(runnable.ran.WaitOne(5000));

                Clock clock = ApplicationContext.Singleton.ClockPoint2;
                // Lets the clock run for 700 ms, by which time it must have counted at least two
                // tics.
                Thread.Sleep(700);
                Assert.True(clock.TicCount >= 2);

                ApplicationContext.Singleton.Auditor.start(auditFile);
                ApplicationContext.Singleton.Auditor.addDiscreteItem("Login", true, "from the test");
                // The audit file's exact byte length after start and one discrete item is pinned,
                // so any change to what these two calls write changes this number.
                Assert.Equal(445, new FileInfo(auditFile).Length);
                ApplicationContext.log("context test line");
            }
            finally
            {
                // terminate() runs even when an assertion fails, so the next test can initialize
                // the context again.
                ApplicationContext.terminate();
            }
            // The log is read only after terminate(), so it holds everything written during the
            // run, including the product version line that the test itself never wrote.
            string log = File.ReadAllText(logFile);
            Assert.StartsWith(CoreTestEnvironment.Root, logFile);
            Assert.Contains("Product version = V28", log);
            Assert.Contains("context test line", log);
        }

        [Fact]
        public void MonitorReportsThePhysicalMemory()
        {
            ApplicationContext.initializeClass(new ProblemReporter(), false);
            try
            {
                Assert.True(ApplicationMonitor.Singleton.querySystemInfo().memory > 0);
            }
            finally
            {
                ApplicationContext.terminate();
            }
        }

        /// <summary>
        /// A loopback SMTP server: answers every command, records the lines it gets, replies with
        /// rcptReply to RCPT (550 to nobody@) and 503 to MAIL inside an open transaction.
        /// </summary>
        private class SmtpListener
        {
            /// <summary>
            /// Every received line in order, body lines included; the listener thread appends while
            /// tests read, so access is guarded by locking the list.
            /// </summary>
            internal readonly List<string> lines = new List<string>();
            internal readonly ManualResetEvent quit = new ManualResetEvent(false);
            internal readonly int port;
            /// <summary>
            /// Counts accepted connections; the listener accepts only one, so this ends as 0 or 1.
            /// </summary>
            internal int connections;

            internal SmtpListener(string rcptReply)
            {
                // Port 0 lets the system choose a free port, which is read back into port for the
                // client to use.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                port = ((IPEndPoint) listener.LocalEndpoint).Port;
                Thread thread = new Thread(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        connections++;
                        StreamReader reader = new StreamReader(client.GetStream());
                        StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                        writer.WriteLine("220 test");
                        // data is true between DATA and the closing '.', where lines are message
                        // body and get no reply; open is true from a MAIL until its message ends
                        // or another ordinary command arrives.
                        bool data = false, open = false;
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            lock (lines)
                                lines.Add(line);
                            if (data)
                            {
                                // A lone '.' ends both the body and the transaction, so a
                                // following MAIL is accepted.
                                if (line == ".")
                                {
                                    data = open = false;
                                    writer.WriteLine("250 queued");
                                }
                            }
                            else if (line.StartsWith("MAIL") && open)
                                writer.WriteLine("503 nested MAIL");
                            else if (line.StartsWith("RCPT"))
                                writer.WriteLine(line.Contains("<nobody@") ? "550 no such user" : rcptReply);
                            else if (line == "DATA")
                            {
                                data = true;
                                writer.WriteLine("354 go on");
                            }
                            else if (line == "QUIT")
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            else
                            {
                                // Any other command (HELO, RSET and so on) gets 250, and only MAIL
                                // sets open, so MAIL, RSET, MAIL is accepted while MAIL, MAIL gets
                                // 503.
                                open = line.StartsWith("MAIL");
                                writer.WriteLine("250 ok");
                            }
                        }
                    }
                    // The server stops after QUIT or when the client closes, and only then signals
                    // quit, so a wait on quit means the whole session has been recorded.
                    listener.Stop();
                    quit.Set();
                });
                // A background thread, so an unfinished session cannot keep the test process
                // alive.
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Builds one message with an author, one recipient, a subject and a body, adding an
        /// attachment only when a path is given.
        /// </summary>
        private static MimeEmail newEmail(string attachment)
        {
            MimeEmail email = new MimeEmail();
            email.Author = new Entity(new EmailAddress("ann@example.org"), "Ann");
            email.addRecipient("bob@example.org");
            email.Subject = "Drawing";
            email.Body = "See the drawing.";
            if (attachment != null)
                email.addAttachment(new Attachment(new FileInfo(attachment)));
            return email;
        }

        [Fact]
        public void QueuedEmailGoesToTheConfiguredServerWithItsAttachment()
        {
            SmtpListener server = new SmtpListener("250 ok");
            string attachment = Path.Combine(CoreTestEnvironment.Root, "part.txt");
            File.WriteAllText(attachment, "attached part");
            // Sets the mail host that the connection below reads back, the loopback address where
            // the listener runs.
            Configurator.Singleton.addRuntimeProperty(ConfigurationProperties.EMAIL_SERVER_HOST, "127.0.0.1");
            ApplicationContext.initializeClass(new ProblemReporter(), false);
            try
            {
                // queueEmail hands the send to the context's thread pool, so the test then waits
                // up to 10 seconds for the listener to see the session end.
                new SmtpConnection(Configurator.Singleton.getProperty(ConfigurationProperties.EMAIL_SERVER_HOST), server.port).queueEmail(newEmail(attachment));
                Assert.True(server.quit.WaitOne(10000));
            }
            finally
            {
                ApplicationContext.terminate();
            }
            // The lines are joined so that substring checks can cover the SMTP commands and the
            // MIME headers and body together.
            string session = string.Join("\n", server.lines);
            Assert.Contains("MAIL FROM:<ann@example.org>", session);
            Assert.Contains("RCPT TO:<bob@example.org>", session);
            Assert.Contains("Subject: Drawing", session);
            Assert.Contains("Content-Disposition: attachment; filename=\"part.txt\"", session);
            // The attachment's 13 bytes encode to a 20-character base64 string, short enough to
            // stay on one body line, so the whole encoding can be matched.
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(attachment)), session);
        }

        [Fact]
        public void QueuedEmailAfterARefusedRecipientStillGoesOut()
        {
            SmtpListener server = new SmtpListener("250 ok");
            MimeEmail refused = newEmail(null);
            // The second recipient makes this message fail at RCPT with 550 after the first
            // recipient was accepted.
            refused.addRecipient("nobody@example.org");
            Configurator.Singleton.addRuntimeProperty(ConfigurationProperties.EMAIL_SERVER_HOST, "127.0.0.1");
            ApplicationContext.initializeClass(new ProblemReporter(), false);
            try
            {
                SmtpConnection connection = new SmtpConnection(Configurator.Singleton.getProperty(ConfigurationProperties.EMAIL_SERVER_HOST), server.port);
                connection.queueEmail(newEmail(null));
                connection.queueEmail(refused);
                // All three queued messages travel over the listener's single connection.
                connection.queueEmail(newEmail(null));
                Assert.True(server.quit.WaitOne(10000));
            }
            finally
            {
                ApplicationContext.terminate();
            }
            // Two bodies ended with '.': the first and third messages went through and the refused
            // one did not, so the refusal neither stopped the queue nor left a transaction open
            // that would have made the next MAIL get 503.
            Assert.Equal(2, server.lines.FindAll(line => line == ".").Count);
        }

        [Fact]
        public void ImmediateSendsKeepTheirConnectionOpen()
        {
            SmtpListener server = new SmtpListener("250 ok");
            // No context is initialized here; sendEmailImmediately runs on the test thread itself.
            SmtpConnection connection = new SmtpConnection("127.0.0.1", server.port);

            connection.sendEmailImmediately(newEmail(null));
            connection.sendEmailImmediately(newEmail(null));

            // The session is still open and the listener thread may still append, so the list is
            // locked while it is read.
            lock (server.lines)
            {
                // Two MAIL FROM lines with no QUIT, on the one connection the listener accepts,
                // show that both sends reused the same open connection.
                Assert.Equal(2, server.lines.FindAll(line => line.StartsWith("MAIL FROM:")).Count);
                Assert.DoesNotContain("QUIT", server.lines);
            }
            Assert.Equal(1, server.connections);
        }

        [Fact]
        public void ARefusedRecipientFailsTheSend()
        {
            SmtpListener server = new SmtpListener("550 no such user");
            SmtpConnection connection = new SmtpConnection("127.0.0.1", server.port);

            // Every RCPT gets 550 here; the send throws EmailException, which carries the SMTP
            // failure and its status code as the inner exception.
            EmailException failure = Assert.Throws<EmailException>(() => connection.sendEmailImmediately(newEmail(null)));
            SmtpException cause = Assert.IsType<SmtpException>(failure.getInnerException());
            Assert.Equal(550, cause.status);
        }
    }
}
