/*
 * Exercises WaitForRecordingToEnd and UploadParameters through commands sent with Drive.Send. Each
 * test sets drive state first and then waits on the class's events with five-second limits. The
 * upload tests check the .par file written beside a .agf path and the message that reports its
 * end.
 */
using System;
using System.IO;
using System.Threading;
using FenreRelServoForUserTools;
using Xunit;

namespace OscilloscopeLibrary.Tests
{
    public class RecordingTests
    {
        [Fact]
        public void WaitForRecordingToEndReportsTheEndAfterARecStart()
        {
            Drive.Send("ARecLength=200");
            // The recording is started by command, and the waiter's end event is then expected
            // within five seconds.
            Drive.Send("ARecStart");

            WaitForRecordingToEnd waiter = new WaitForRecordingToEnd();
            using (ManualResetEventSlim ended = new ManualResetEventSlim())
            {
                waiter.RecordingEndedEvent += (sender, e) => ended.Set();
                waiter.Start();

                Assert.True(ended.Wait(5000));
            }
            waiter.Stop();
            // Once the end is reported, both the waiter's status field and the shared
            // m_RecStatString read 4.
            Assert.Equal(4, waiter.m_RecordingStatus);
            Assert.Equal("4", FenreRelCommunications.Parameter.m_RecStatString);
        }

        [Fact]
        public void PollingEndsWithTheRecording()
        {
            // Status 3 is set before starting, and the test waits for one polled count before
            // setting 4, so the end is expected only after that change.
            Drive.Send("ARecStat=3");

            WaitForRecordingToEnd waiter = new WaitForRecordingToEnd();
            int endings = 0;
            using (ManualResetEventSlim polled = new ManualResetEventSlim())
            using (ManualResetEventSlim ended = new ManualResetEventSlim())
            {
                waiter.NumberOfPointsSavedReceivedEvent += (sender, e) => polled.Set();
                waiter.RecordingEndedEvent += (sender, e) => { Interlocked.Increment(ref endings); ended.Set(); };
                waiter.Start();
                Assert.True(polled.Wait(5000));
                Drive.Send("ARecStat=4");

                Assert.True(ended.Wait(5000));
                // The extra second gives further polls time to run, so a repeated
                // RecordingEndedEvent would be counted before endings is compared with 1.
                Thread.Sleep(1000);
            }
            waiter.Stop();
            Assert.Equal(1, endings);
        }
    }

    public class UploadParametersTests
    {
        [Fact]
        public void StartWritesTheDriveValuesToAParFileBesideTheGraphFile()
        {
            Drive.Send("AKP=12");
            Drive.Send("AUA[2]=-7");
            string graphFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".agf");

            UploadParameters upload = new UploadParameters();
            string endMessage = null;
            using (ManualResetEventSlim ended = new ManualResetEventSlim())
            {
                upload.UploadParametersEndedEvent += (sender, e) => { endMessage = e.Message; ended.Set(); };
                upload.Start(graphFile, 1);
                Assert.True(ended.Wait(5000));
            }

            string parFile = Path.ChangeExtension(graphFile, ".par");
            string[] lines = File.ReadAllLines(parFile);
            File.Delete(parFile);
            // The message is the .par path, a semicolon and 6, which matches the six parameter
            // lines expected in the file.
            Assert.Equal(parFile + ";6", endMessage);
            // The expected file holds a text line, then the 1 passed to Start, then one
            // command=value line per parameter. UA is written for each index from 1 to 4, and
            // values never set read 0.
            Assert.Equal(new[] { "Stand-in drive", "1", "AKP=12", "AKV=0", "AUA[1]=0", "AUA[2]=-7", "AUA[3]=0", "AUA[4]=0" }, lines);
        }

        [Fact]
        public void StartRejectsAFileThatIsNotAGraphFile()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new UploadParameters().Start("recording.txt", 1));
        }
    }
}
