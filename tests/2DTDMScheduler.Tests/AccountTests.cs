/*
 * Two checks on library code: that CryptoEngine.KeyEncrypt gives the same output for the same text
 * and different output for other text, and that EmailNotifications drops a notice into a pickup
 * folder, where its headers and quoted-printable HTML body can be read back from disk.
 */
using System.IO;
using System.Linq;
using Emailing;
using TDMSLibrary2DSoC;
using Xunit;

namespace _2DTDMScheduler.Tests
{
    public class AccountTests
    {
        [Fact]
        public void PasswordEncryptionIsTheSameForTheSameText()
        {
            var crypto = new CryptoEngine();
            // Comparing against a second, fresh engine shows the output depends only on the text
            // and not on state kept in one instance.
            string stored = crypto.KeyEncrypt("s3cret!");
            Assert.Equal(stored, new CryptoEngine().KeyEncrypt("s3cret!"));
            Assert.NotEqual(stored, crypto.KeyEncrypt("s3cret?"));
            Assert.NotEqual("s3cret!", stored);
        }

        [Fact]
        public void NoticeGoesToTheConfiguredServerWithTheDesign()
        {
            string pickup = "/tmp/tdms-test-mail";
            // The folder is emptied first because Single() fails if a message from an earlier run
            // is still there.
            if (Directory.Exists(pickup)) Directory.Delete(pickup, true);
            Directory.CreateDirectory(pickup);
            // The arguments MainWindow passes when a schedule is ready.
            string[] values = { "/Resources/tdms.png", "TDM Scheduler", "ada", "TDM Scheduler", "chip", "/designs/chip" };
            new EmailNotifications("TDM Scheduler Notification", "").SendNotificationEmail("", "scheduler.notify@mail.example", "TDM Scheduler", "ada@example.org", "", "chip schedule ready", values);

            string mail = File.ReadAllText(Directory.GetFiles(pickup).Single());
            Assert.Contains("To: ada@example.org", mail);
            Assert.Contains("Subject: chip schedule ready", mail);
            // Removing the quoted-printable soft line breaks and decoding =3D back to '=' lets the
            // HTML fragments be matched as they were written.
            string body = mail.Replace("=\r\n", "").Replace("=\n", "").Replace("=3D", "=");
            Assert.Contains("Design: <b>chip</b>", body);
            Assert.Contains("/designs/chip", body);
        }
    }
}
